/*
 * Drops left-button double-click messages so the base tree view never handles them, and passes
 * every other message on unchanged.
 */
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public class TestTreeView : TreeView
    {
        protected override void WndProc(ref Message m)
        {
            //Ignore left-button double-clicks
            if (m.Msg == 0x0203)
            {
                // Returning here skips base.WndProc, so the TreeView never processes the
                // double-click.
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
