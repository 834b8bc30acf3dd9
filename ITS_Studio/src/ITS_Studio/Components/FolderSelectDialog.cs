using System.Windows.Forms;

namespace ITS_Studio.Components
{
    /// <summary>
    /// Folder picker: starts in DirectoryPath and hands back the chosen folder there.
    /// </summary>
    public class FolderSelectDialog
    {
        public string DirectoryPath = "";

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = DirectoryPath;
                DialogResult result = dlg.ShowDialog(owner);
                if (result == DialogResult.OK)
                    DirectoryPath = dlg.SelectedPath;
                return result;
            }
        }
    }
}
