/*
 * Drives one download session. Action signs the user in through Call_Signin_Dlg and
 * Check_Credentials, expands the account's tools in GlobeVar, shows the tool-selection dialog,
 * asks for a target folder, and queues one base URL per chosen tool. Get_Tool_Version_Folder_XML
 * is a separate step that fetches AutoUpdater.xml through the main form to learn the latest
 * version. Results pass through GlobeVar's static fields (m_login_customer, m_sTargetPath,
 * m_ToolBaseUrl, m_UpdateInfo), so the calls depend on that shared state and on their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ThirdPartyTools;

namespace Windows_Download_ITS.Fun
{
    class DownloadTools
    {
        /// <summary>
        /// The sign-in dialog is created once and shown again on each retry, so it keeps its last
        /// entries between attempts.
        /// </summary>
        fm_UserPassword m_UserDlg;
        public fm_ToolSelection m_toolSelDlg;
        MainFrom m_form = null;
        /// <summary>
        /// Number of URLs in the queue after Action succeeds, counting any that were already queued
        /// before the call.
        /// </summary>
        public int m_Tools_cnt = 0;

        public DownloadTools(String str, MainFrom form)
        {
            m_UserDlg = new fm_UserPassword(str);
            m_toolSelDlg = new fm_ToolSelection(str);
            m_form = form;
        }

        /// <summary>
        /// Shows the sign-in dialog until one of three outcomes: the user cancels (Cancel), the
        /// credentials pass (Pass), or the name "Admin" is entered (Retry, returned at once without
        /// a password check). A failed check shows the reason and loops.
        /// </summary>
        public PWCheck Call_Signin_Dlg()
        {
            PWCheck result = PWCheck.Fail;

            while (true)
            {
                GlobeVar.WriteLog(string.Format("[Info]     goto Call_Signin_Dlg()"));
                m_UserDlg.StartPosition = FormStartPosition.CenterParent;
                m_UserDlg.ShowDialog();
                if (m_UserDlg.m_signin == false)
                {
                    result = PWCheck.Cancel;
                    break;
                }

                // Check_Credentials and Set_Login_Customer_Tools read the entered name and
                // password from this global.
                GlobeVar.m_login_customer = m_UserDlg.Get_SignIn_Customer_Info();
                if (GlobeVar.m_login_customer.Name == "Admin")
                {
                    GlobeVar.WriteLog(string.Format("[Warning]     Login using Admin"));
                    return PWCheck.Retry;
                }

                string reason = "";
                if (Check_Credentials(ref reason))
                {
                    result = PWCheck.Pass;
                    break;
                }
                else
                {
                    fm_CustomMessageBox dlg = new fm_CustomMessageBox("Sign in error - " + reason, MessageBox_Status.Warning);
                    dlg.ShowDialog();
                }
            }

            return result;
        }

        /// <summary>
        /// Searches m_Customer_List first and m_Ixbenix_List only when the name is absent there;
        /// the second list has no expiry check. On success the matched entry's Tools string is
        /// copied onto m_login_customer. A wrong password for a listed customer falls through to
        /// the generic message, so reason is set on every false return.
        /// </summary>
        private bool Check_Credentials(ref string reason)
        {
            GlobeVar.WriteLog(string.Format("[Info]     goto Check_Credentials()"));
            int idx = GlobeVar.m_Customer_List.FindIndex(x => x.Name == GlobeVar.m_login_customer.Name);
            if (idx != -1)
            {
                if (GlobeVar.m_Customer_List[idx].Password == GlobeVar.m_login_customer.Password)
                {
                    if (Check_expiration_date(GlobeVar.m_Customer_List[idx]) == true)
                    {
                        GlobeVar.m_login_customer.Tools = GlobeVar.m_Customer_List[idx].Tools;
                        return true;
                    }
                    else
                    {
                        reason = "Account has expired. " + GlobeVar.m_Customer_List[idx].ExpirationDate;
                        GlobeVar.WriteLog(string.Format("[Error]     {0}", reason));
                        return false;
                    }
                }
            }
            else
            {   // find name and password in IXBENIX_list.
                idx = GlobeVar.m_Ixbenix_List.FindIndex(x => x.Name == GlobeVar.m_login_customer.Name);
                if (idx != -1)
                {
                    if (GlobeVar.m_Ixbenix_List[idx].Password == GlobeVar.m_login_customer.Password)
                    {
                        GlobeVar.m_login_customer.Tools = GlobeVar.m_Ixbenix_List[idx].Tools;
                        return true;
                    }
                }
            }

            GlobeVar.WriteLog(string.Format("[Error]     User name or password is not correct."));
            reason = "User name or password is not correct.";
            return false;
        }

        /// <summary>
        /// ExpirationDate must hold two parts split by '~', and only the second, in yyyy-MM-dd
        /// form, is parsed. Dates are compared without time of day, so an account ending today
        /// still passes and fails only from the next day.
        /// </summary>
        private bool Check_expiration_date(Customer_CV customer)
        {
            DateTime expDate = DateTime.ParseExact(customer.ExpirationDate.Split('~')[1], "yyyy-MM-dd", null);
            DateTime localDate = DateTime.Now;
            int cmp = expDate.Date.CompareTo(localDate.Date);
            if (cmp < 0)
                return false;

            return true;
        }

        /// <summary>
        /// Uses an OpenFileDialog as a folder picker: with a fixed file name and the existence and
        /// name checks off, the user can confirm any folder, and the folder of the returned path is
        /// kept. Cancel yields an empty string, which Action treats as failure.
        /// </summary>
        private void SelectFolder(out string folderPath)
        {
            OpenFileDialog folderBrowserDialog1 = new OpenFileDialog();
            folderBrowserDialog1.FileName = "Filename will be ignored";
            folderBrowserDialog1.CheckPathExists = true;
            folderBrowserDialog1.ShowReadOnly = false;
            folderBrowserDialog1.ReadOnlyChecked = true;
            folderBrowserDialog1.CheckFileExists = false;
            folderBrowserDialog1.ValidateNames = false;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                folderPath = System.IO.Path.GetDirectoryName(folderBrowserDialog1.FileName);
            }
            else
            {
                folderPath = "";
            }
        }

        /// <summary>
        /// First fetches AutoUpdater.xml from entry_url to learn sLatestVersion, then fetches it
        /// again from entry_url + version + "/" and parses it into m_UpdateInfo. Both parses pass
        /// false, so no sizes are requested. GetUpdaterInformation deletes the file after parsing,
        /// which lets the second download reuse the name.
        /// </summary>
        public bool Get_Tool_Version_Folder_XML(string entry_url)
        {
            if (m_form.DownloadFromWeb(entry_url, GlobeVar.m_AutoUpdater_xml, GlobeVar.m_sTargetPath, true, false) == false)
            {
                fm_CustomMessageBox dlg = new fm_CustomMessageBox("Failed to download the version information", MessageBox_Status.Warning);
                dlg.ShowDialog();
                return false;
            }
            if (GlobeVar.GetUpdaterInformation(GlobeVar.m_sTargetPath + System.IO.Path.DirectorySeparatorChar + GlobeVar.m_AutoUpdater_xml, false) == false)
            {
                MessageBox.Show("Failed to get updater information", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (m_form.DownloadFromWeb(entry_url + GlobeVar.m_UpdateInfo.sLatestVersion + "/", GlobeVar.m_AutoUpdater_xml, GlobeVar.m_sTargetPath, true, false) == false)
            {
                MessageBox.Show(string.Format("Failed to download {0} {1}", GlobeVar.m_UpdateInfo.sMainFileName.name, GlobeVar.m_UpdateInfo.sLatestVersion), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (GlobeVar.GetUpdaterInformation(GlobeVar.m_sTargetPath + System.IO.Path.DirectorySeparatorChar + GlobeVar.m_AutoUpdater_xml, false) == false)
            {
                MessageBox.Show("Failed to get updater information", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any cancel or empty choice returns false. tabIdx is set to 0 once a folder has been
        /// chosen, even when the later checks fail.
        /// </summary>
        public bool Action(ref int tabIdx, ref Queue<string> queue)
        {
            if (Call_Signin_Dlg() != PWCheck.Pass)
                return false;

            // Replaces the raw index list copied by Check_Credentials with the "idx_name;" entries
            // that the selection dialog shows.
            GlobeVar.Set_Login_Customer_Tools();

            m_toolSelDlg.Add_Item_to_Datagridview(GlobeVar.m_login_customer.Tools);
            m_toolSelDlg.StartPosition = FormStartPosition.CenterScreen;
            m_toolSelDlg.ShowDialog();
            if (m_toolSelDlg.Result == DialogResult.Cancel)
                return false;

            SelectFolder(out GlobeVar.m_sTargetPath);
            tabIdx = 0;

            if (m_toolSelDlg.ToolFolderName == "" || GlobeVar.m_sTargetPath == "")
            {
                GlobeVar.WriteLog(string.Format("[Error]     Action()-ToolFolderName ={0}, m_sTargetPath={1}", m_toolSelDlg.ToolFolderName, GlobeVar.m_sTargetPath));
                return false;
            }

            Properties.Settings.Default.remider = 0;
            // Trimming the trailing ';' avoids an empty last entry: "A;B;" gives "A" and "B", each
            // turned into a base URL and queued in that order.
            var strs = m_toolSelDlg.ToolFolderName.TrimEnd(';').Split(';');

            foreach (var s in strs)
            {
                GlobeVar.Get_ToolBase_URL(s);
                queue.Enqueue(GlobeVar.m_ToolBaseUrl);
            }

            if (queue.Count() == 0)
            {
                GlobeVar.WriteLog(string.Format("[Error]     Action()-queue.Count() = 0"));
                return false;
            }

            m_Tools_cnt = queue.Count();
            return true;
        }
    }
}
