/*
 * Declares a three-state status numbered 0 to 2, visible only inside its assembly.
 */
using GlobeVariable;
using System.Windows.Forms;

namespace LogAnalysis_Tool.Forms
{
    enum status
    {
        _STANDBY = 0,
        _CANCEL = 1,
        _OK = 2,
    }

}
