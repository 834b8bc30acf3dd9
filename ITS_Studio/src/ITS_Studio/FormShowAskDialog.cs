using System.Windows.Forms;
using Sunny.UI;

namespace ITS_Studio
{
    /// <summary>
    /// Question box owned by the calling form: OK or Cancel.
    /// </summary>
    public static class FormShowAskDialog
    {
        public static DialogResult ShowAskDialog(IWin32Window owner, string strTitle, string strMsg, UIStyle style, bool bShowMask)
        {
            return MessageBox.Show(owner, strMsg, strTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
