/*
 * Declares a handler signature taking a Windows message by reference.
 */
using System.Windows.Forms;

namespace CommonExt
{
    public delegate void function(ref Message msg);
}
