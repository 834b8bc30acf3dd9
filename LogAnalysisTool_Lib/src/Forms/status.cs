/*
 * Internal three-value enum; a field of this type that is never set reads as _STANDBY.
 */
using System.Windows.Forms;

namespace LogAnalysisTool_Lib.Forms
{
    internal enum status
    {
        _STANDBY = 0,
        _CANCEL = 1,
        _OK = 2,
    }
}
