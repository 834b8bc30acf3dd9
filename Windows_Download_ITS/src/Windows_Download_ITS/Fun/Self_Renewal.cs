/*
 * Keeps the tool in step with a version published on a server and replaces itself when it differs.
 * Update_orNot downloads Version.txt, Parse_Txt fills m_download_tool_info from it, and on a
 * mismatch Download_New fetches and extracts the zip, writes path.txt with this executable's path
 * and starts the extracted copy with the argument "update". That copy enters Run_Update, which
 * reads path.txt, moves the new files over the old ones and restarts the original path without
 * arguments. cmd.txt carries the original command-line arguments across that restart, and
 * Parse_Txt must always run after a fresh Version.txt download.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WaitWnd;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Windows_Download_ITS.Fun
{
    class Self_Renewal
    {

        /// <summary>
        /// Wait window shown only while Download_New fetches and extracts the zip.
        /// </summary>
        private WaitWndFun m_waitForm = new WaitWndFun();
        //命令行参数文件
        string cmd_file = System.AppDomain.CurrentDomain.BaseDirectory + "cmd.txt";
        /// <summary>
        /// Filled only by Parse_Txt; version, zip_name and Subversion hold nothing useful until it
        /// has run in this process.
        /// </summary>
        private DownloadTool_Info m_download_tool_info;
        /// <summary>
        /// Per-user folder that receives the zip and its extracted contents; Run_Update rebuilds
        /// the same path for path.txt by hand, so both must change together.
        /// </summary>
        public string backup_folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + "23123_update_tmp";
        /// <summary>
        /// Files moved from the extracted folder into the original executable's folder; each must
        /// exist in the zip's top folder, or Run_Update stops at the first missing one.
        /// </summary>
        private string[] m_new_files = { "DotNetZip.dll", "ThirdPartyTool.dll", "WaitWnd.dll", "Windows_Download_ITS.exe" };

        //update
        public bool Update_orNot(ref string[] args)
        {
            // With no arguments, this may be the restart after an update (Run_Update starts the
            // exe with none), so the arguments saved in cmd.txt are restored; e.g. a first run
            // with "a b" saves "a b", and the restart gets {"a","b"}.
            if (args.Count() == 0)
            {
                if (File.Exists(cmd_file))
                {
                    string cmd_string = File.ReadAllText(cmd_file);
                    // Splits on single spaces, so an argument that contained spaces comes back as
                    // several arguments.
                    args = cmd_string.Split(' ');
                    // Deleted at once so a later plain start does not reuse them.
                    File.Delete(cmd_file);
                }
                else
                {
                    // The relative path is resolved against the current working directory, not the
                    // executable's folder; the refusal happens only when there are no arguments
                    // and no cmd.txt.
                    if (File.Exists(".." + Path.DirectorySeparatorChar + "Windows_Studio_ITS.exe"))
                    {
                        fm_CustomMessageBox fw = new fm_CustomMessageBox("This tool cannot be run alone.", MessageBox_Status.Warning);
                        fw.ShowDialog();
                        return false;
                    }
                }

            }
            else
            {
                // "update" is the argument Download_New gives the extracted copy, which routes
                // that process into Run_Update instead of a normal start.
                if (args[0] == "update")
                {
                   
                    Run_Update(backup_folder);
                   
                    return false;
                }
                // Joins the arguments with spaces and trims the trailing one, e.g. {"x","y"} gives
                // "x y ", then "x y", and saves it so the arguments survive the update restart.
                string cmd_backup = "";
                foreach (string arg_tmp in args)
                    cmd_backup += arg_tmp + " ";
                cmd_backup = cmd_backup.TrimEnd();
                File.WriteAllText(cmd_file, cmd_backup);
                GlobeVar.WriteLog("[Info]    args:" + cmd_backup);
              
            
            }

            GlobeVar.WriteLog("[Info]     goto Judge_DownloadTool_Version_is_New()");
            // When outdated, cmd.txt is left in place so the restarted instance can restore the
            // arguments.
            if (!Judge_DownloadTool_Version_is_New())
            {

                GlobeVar.WriteLog("[Info]    goto Download_New()");
                Download_New(backup_folder);

                return false;
            }
            else
            {
                // Up to date: the saved arguments are no longer needed, and removing them stops a
                // later run without arguments from picking them up.
                if (File.Exists(cmd_file))
                {
                    GlobeVar.WriteLog("[Info]    File Delete:"+ cmd_file);
                    File.Delete(cmd_file);
                }

            }

            return true;
        }

        /// <summary>
        /// Saves URL + file as targetFolder/file and returns true only when the saved file is
        /// non-empty.
        /// </summary>
        private bool DownloadFromWeb_ext(string URL, string file, string targetFolder)
        {

            try
            {
               
                WebClient Client = new WebClient();
                Uri urd = new Uri(URL + file);
                // Only the text written to the log has the root URL replaced; the real URI is used
                // for the download.
                string urd_log = urd.ToString().Replace(GlobeVar.m_RootUrl, "http://xxx/");
                Client.DownloadFile(urd, targetFolder + Path.DirectorySeparatorChar + file);
                //for judge isbusy
                while (Client.IsBusy == true) ;

                //confirm download is ok
                FileInfo file_tmp = new FileInfo(targetFolder + Path.DirectorySeparatorChar + file);
                // A zero-length file counts as a failed download even when no exception was
                // raised.
                if (file_tmp.Length == 0)
                {
                    GlobeVar.WriteLog("[Error]     Failed to download " + urd_log);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, network or disk, returns false without logging.
                return false;

            }
        }
        //判断服务器文件版本和本地版本，发现不一致则下载.
     
    
        private bool Judge_DownloadTool_Version_is_New()
        {

            //Download Version.txt file
            if (!DownloadFromWeb_ext(GlobeVar.m_RootUrl + "00_Windows_Download_ITS/", "Version.txt", AppDomain.CurrentDomain.BaseDirectory))
            {
                // Environment.Exit ends the whole process here, so callers never see the false
                // result.
                MessageBox.Show("Failed to download Version.txt", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
                return false;
            }
            //Parse Version.txt
            if (!Parse_Txt())
            {
                Environment.Exit(0);
                return false;
            }

            if (m_download_tool_info.version != Application.ProductVersion)
            {               
                fm_CustomMessageBox fsd = new fm_CustomMessageBox(String.Format("Windows_Download_ITS.exe needs to be updated to " + m_download_tool_info.version), MessageBox_Status.Warning);
                fsd.ShowDialog();
                return false;
            }
            else
            {
                // Subversion is checked only when the server gives one; Parse_Txt resets it to ""
                // so a missing line skips this check, and a mismatch here returns false without a
                // message.
                if (m_download_tool_info.Subversion != "" && m_download_tool_info.Subversion != GlobeVar.m_Subversion)
                {
                    return false;

                }
            }
            return true;

        }
      
        private void Download_New(string backup_folder)
        {
            try
            {
                // The folder must exist before the zip is saved into it.
                if (!Directory.Exists(backup_folder))
                {
                    Directory.CreateDirectory(backup_folder);
                }

                m_waitForm.Show();
                if (DownloadFromWeb_ext(GlobeVar.m_RootUrl + "00_Windows_Download_ITS/", m_download_tool_info.zip_name, backup_folder))
                {
                    // path.txt passes this executable's full path to the extracted copy, which has
                    // no other way to find the files to replace.
                    File.WriteAllText(backup_folder + Path.DirectorySeparatorChar + "path.txt", Application.ExecutablePath);

                    if (GlobeVar.UnZip(backup_folder + Path.DirectorySeparatorChar + m_download_tool_info.zip_name, backup_folder))
                    {

                        Process tools = new Process();
                        ProcessStartInfo processStart = new ProcessStartInfo();
                        processStart.CreateNoWindow = false;
                        processStart.UseShellExecute = false;
                        // The extracted copy is expected in a folder named after the zip without
                        // its extension, e.g. "Tool_1.2.zip" gives
                        // backup_folder\Tool_1.2\Windows_Download_ITS.exe.
                        processStart.FileName = backup_folder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(m_download_tool_info.zip_name) + Path.DirectorySeparatorChar + "Windows_Download_ITS.exe";
                        processStart.WindowStyle = ProcessWindowStyle.Hidden;
                        processStart.Arguments = "update";
                        // The using block only releases the process handle; it does not wait for
                        // the new process.
                        using (Process.Start(processStart))
                        {
                        }
                        
                       
                      
                       
                    }
                    else
                    {
                        MessageBox.Show("Failed to UnZip " + m_download_tool_info.zip_name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // The wait window is closed on every path, including the exception handler.
                    m_waitForm.Close();
                }
                else
                {                 
                    MessageBox.Show("Failed to download " + m_download_tool_info.zip_name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_waitForm.Close();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_waitForm.Close();
            }
        }
   


        /// <summary>
        /// Clears attributes first so read-only files can be deleted, removes subfolders
        /// recursively, then deletes the now-empty folder; returns true only when the folder did
        /// not exist, and false after deleting it.
        /// </summary>
        public bool DeleteDirectory(string target_dir)
        {
            if (!Directory.Exists(target_dir))
            {
                return true;
            }
            bool result = false;

            string[] files = Directory.GetFiles(target_dir);
            string[] dirs = Directory.GetDirectories(target_dir);

            foreach (string file in files)
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }

            Directory.Delete(target_dir, false);
            return result;
        }

        /// <summary>
        /// Bit flags for MoveFileEx; values can be combined with bitwise OR.
        /// </summary>
        internal enum MoveFileFlags
        {
            MOVEFILE_REPLACE_EXISTING = 0x00000001,
            MOVEFILE_COPY_ALLOWED = 0x00000002,
            MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
            MOVEFILE_WRITE_THROUGH = 0x00000008
        }

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a false result happened;
        /// CharSet.Unicode binds the wide-character version.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);
      
        /// <summary>
        /// Runs inside the extracted copy started with "update"; afterwards Update_orNot returns
        /// false, so this process stops after restarting the original.
        /// </summary>
        private void Run_Update(string backup_folder)
        {
            try
            {
                // Pauses before touching the original executable, which belongs to the process
                // that started this one.
                Thread.Sleep(1000);
                 
                GlobeVar.WriteLog("[Info]     Run_Update()");
                
                // The dialog blocks until the user dismisses it, so nothing is replaced before
                // then.
                fm_CustomMessageBox fsd = new fm_CustomMessageBox("Run backup exe", MessageBox_Status.Warning);
                fsd.ShowDialog();
                
               
                // Reads the path written by Download_New; it is built from LocalApplicationData,
                // not from the backup_folder argument.
                string exe_path = System.IO.File.ReadAllText(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + "23123_update_tmp" + Path.DirectorySeparatorChar + "path.txt");
                
                //Delete Windows_Download_ITS.exe
                if (File.Exists(exe_path))
                {
                    GlobeVar.WriteLog("[Info]    Delete " + exe_path);
                    File.Delete(exe_path);
                }
                else
                {
                    GlobeVar.WriteLog("[Error]    Failed to delete " + exe_path);
                    MessageBox.Show(null, "Failed to delete " + exe_path, "download.exe");
                }

                //Download Version.txt file
                if (!DownloadFromWeb_ext(GlobeVar.m_RootUrl + "00_Windows_Download_ITS/", "Version.txt", AppDomain.CurrentDomain.BaseDirectory))
                {
                    GlobeVar.WriteLog("[Error]    Failed to download Version.txt");
                    MessageBox.Show("Failed to download Version.txt", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
                //Parse Version.txt
                if (!Parse_Txt())
                {
                    Environment.Exit(0);
                }

               
                for (int i = 0; i < m_new_files.Count(); i++)
                {
                    string backup_exe_path = backup_folder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(m_download_tool_info.zip_name) + Path.DirectorySeparatorChar + m_new_files[i];
                   
                    string decrect_exe_path = Path.GetDirectoryName(exe_path) + Path.DirectorySeparatorChar + m_new_files[i];
                   
                    //move file
                    
                   if (File.Exists(decrect_exe_path))
                       File.Delete(decrect_exe_path);
                    // Without MOVEFILE_REPLACE_EXISTING the move fails if the destination exists,
                    // hence the delete above; MOVEFILE_COPY_ALLOWED lets the move cross volumes by
                    // copying and deleting.
                    if (!MoveFileEx(backup_exe_path, decrect_exe_path, MoveFileFlags.MOVEFILE_COPY_ALLOWED))
                    {
                        GlobeVar.WriteLog("[Error]    Failed to move files. lpExistingFileName:" + backup_exe_path + " lpNewFileName:" + decrect_exe_path);
                        MessageBox.Show(null, "Failed to move files." + " Failed to move files. lpExistingFileName:" + backup_exe_path + " lpNewFileName:" + decrect_exe_path, "download.exe");
                        // Exiting here leaves files already moved in place and the rest in the
                        // backup folder.
                        Environment.Exit(0);
                    }
                }
                Thread.Sleep(500);

                //Run Exe        
                Process tools = new Process();
                ProcessStartInfo processStart = new ProcessStartInfo();
                processStart.CreateNoWindow = false;
                processStart.UseShellExecute = false;
                // Started without arguments, so the restarted tool takes the no-argument branch
                // and restores its arguments from cmd.txt.
                processStart.FileName = exe_path;
                processStart.WindowStyle = ProcessWindowStyle.Hidden;
                using (Process process2 = Process.Start(processStart))
                {
                }
                                 
               
               

            }
            catch (System.Exception e)
            {
                MessageBox.Show(null, e.Message, "download.exe");
                GlobeVar.WriteLog("[Error]    Run_Update() Exception:" + e.Message);
            }

        }
        /// <summary>
        /// Reads Version.txt as key=value lines and returns false only when the file is missing.
        /// </summary>
        private bool Parse_Txt()
        {
            bool result = false;

            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Version.txt"))
            {
                GlobeVar.WriteLog("[Error]    Version.txt is not found");
                MessageBox.Show("Version.txt is not found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return result;
            }
            string[] lines = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "Version.txt");

            // Only Subversion is reset; version and zip_name keep earlier values if their lines
            // are absent, and a key seen twice keeps its last value.
            m_download_tool_info.Subversion = "";

            foreach (string line in lines)
            {
                
                // All spaces are removed before splitting, e.g. "Version = 1.2.3" gives
                // ["Version","1.2.3"]; a known key with no '=' throws when dd[1] is read, and a
                // value containing '=' keeps only the part before it.
                string[] dd = line.Replace(" ", string.Empty).Split('=');
                switch (dd[0])
                {
                    case "Version":
                        m_download_tool_info.version = dd[1];
                        break;
                    case "Name":
                        m_download_tool_info.zip_name = dd[1];

                        break;
                    case "Subversion":
                        m_download_tool_info.Subversion = dd[1];
                        break;

                    default:
                        break;
                }
            }
            GlobeVar.WriteLog("[Info]    Tool in server: Version: " + m_download_tool_info.version + " Name: " + m_download_tool_info.zip_name + " Subversion:" + m_download_tool_info.Subversion);

            // Deleted after parsing so every check reads a freshly downloaded copy.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Version.txt");

            result = true;
            return result;

        }
    }

}
