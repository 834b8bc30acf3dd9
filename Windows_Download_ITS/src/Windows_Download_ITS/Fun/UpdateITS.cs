/*
 * Backs up the folder above the running program, moves freshly unpacked update contents into that
 * folder, and starts or stops the Windows_Studio_ITS process. CreateBackup copies the parent
 * directory tree into its TempBackUp subfolder through CopyDireToDire, which gathers every folder
 * and file with GetDirList and GetFileList and maps each path by string replacement. DeleteBackUp
 * empties and then removes that subfolder. Move_files_to_Uplayer treats the zip path without
 * ".zip" as the unpacked folder, retries DeleteFile until the old target file is gone, and then
 * moves files and folders up. Errors are mostly logged or shown in dialogs and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Windows_Download_ITS.Fun
{
    class UpdateITS
    {
        // local file check
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);
        /// <summary>
        /// Combined with OF_SHARE_DENY_NONE, this requests read-write access without denying
        /// sharing to others; DeleteFile treats a failed open as the file being in use.
        /// </summary>
        public const int OF_READWRITE = 2;
        public const int OF_SHARE_DENY_NONE = 0x40;
        /// <summary>
        /// The value that _lopen returns on failure, compared against the handle in DeleteFile.
        /// </summary>
        public readonly IntPtr HFILE_ERROR = new IntPtr(-1);

        /// <summary>
        /// TempBackUp lies inside the directory being copied; CopyDireToDire builds its folder and
        /// file lists before copying anything.
        /// </summary>
        public void CreateBackup()
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            string temppath = directoryInfo.Parent.FullName;

            if (!Directory.Exists(temppath + Path.DirectorySeparatorChar + "TempBackUp"))
            {
                GlobeVar.WriteLog(string.Format("[Info]     CreateBackup()- CreateDirectory={0}", temppath + Path.DirectorySeparatorChar + "TempBackUp"));
                Directory.CreateDirectory(temppath + Path.DirectorySeparatorChar + "TempBackUp");
            }
            CopyDireToDire(temppath, temppath + Path.DirectorySeparatorChar + "TempBackUp");
        }

        /// <summary>
        /// Files go first, then each subfolder recursively, so the final non-recursive Delete sees
        /// an empty folder. Any exception, such as TempBackUp not existing, is logged and stops the
        /// remaining deletions.
        /// </summary>
        public void DeleteBackUp()
        {
            try
            {
                GlobeVar.WriteLog(string.Format("[Info]     DeleteBackUp()"));
                DirectoryInfo directoryInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                string temppath = directoryInfo.Parent.FullName;

                DirectoryInfo TempFolder = new DirectoryInfo(temppath + Path.DirectorySeparatorChar + "TempBackUp");
                IEnumerable<FileInfo> fileList = TempFolder.EnumerateFiles();
                foreach (FileInfo file in fileList)
                {
                    GlobeVar.WriteLog(string.Format("[Info]     file.delete() = {0}", file.FullName));
                    file.Delete();
                }

                IEnumerable<DirectoryInfo> subDirectoryList = TempFolder.EnumerateDirectories();
                foreach (DirectoryInfo subDirectory in subDirectoryList)
                {
                    GlobeVar.WriteLog(string.Format("[Info]     subDirectory() = {0}", subDirectory.FullName));
                    subDirectory.Delete(true);
                }
                
                TempFolder.Delete();
            }
            catch (Exception ex)
            {
                GlobeVar.WriteLog(string.Format("[Error]     DeleteBackUp()- Exception={0}", ex));
            }
        }

        /// <summary>
        /// Each path is mapped with String.Replace. For example, with source C:\App and dest
        /// C:\App\TempBackUp, C:\App\cfg\a.ini becomes C:\App\TempBackUp\cfg\a.ini. Replace changes
        /// every occurrence of sourceDir in the path. One exception aborts the whole copy and is
        /// only logged.
        /// </summary>
        public void CopyDireToDire(string sourceDir, string destDir)
        {
            try
            {
                DirectoryInfo TempFolder = new DirectoryInfo(sourceDir);
                List<FileInfo> TempfileList = new List<FileInfo>();
                GetFileList(TempFolder, TempfileList);

                List<DirectoryInfo> destDirList = new List<DirectoryInfo>();
                GetDirList(TempFolder, destDirList);

                // Copy folders
                foreach (DirectoryInfo folder in destDirList)
                {
                    // Only the folder's own name is tested, so a subfolder of a CommonFlow folder
                    // with a different name is still created.
                    if (folder.Name.Contains("CommonFlow"))
                        continue;

                    var OldFilePath = folder.FullName;
                    var NewFilePath = OldFilePath.Replace(sourceDir, destDir);
                    if (!Directory.Exists(NewFilePath))
                    {
                        Directory.CreateDirectory(NewFilePath);
                    }
                }

                // Copy files in sourceDir and all sub-folders
                foreach (FileInfo file in TempfileList)
                {
                    // Only the file's immediate parent folder name is tested. Folders are created
                    // in the loop above first, so File.Copy finds its target directory in place.
                    if (file.Directory.Name.Contains("CommonFlow"))
                        continue;

                    var OldFilePath = file.FullName;
                    var NewFilePath = OldFilePath.Replace(sourceDir, destDir);
                    // The true argument overwrites any existing file at the target path.
                    File.Copy(OldFilePath, NewFilePath, true);
                    GlobeVar.WriteLog(string.Format("[Info]     CopyDireToDire()-  File.Copy={0} to {1}", OldFilePath, NewFilePath));
                }
            }
            catch (Exception ex)
            {
                GlobeVar.WriteLog(string.Format("[Error]     CopyDireToDire()- Exception={0}", ex));
            }
        }

        /// <summary>
        /// Depth-first recursion that appends to the caller's list: the files of a directory come
        /// before those of its subdirectories.
        /// </summary>
        public void GetFileList(DirectoryInfo dir, List<FileInfo> fileList)
        {
            fileList.AddRange(dir.GetFiles());
            foreach (DirectoryInfo d in dir.GetDirectories())
            {
                GetFileList(d, fileList);
            }
        }

        /// <summary>
        /// Appends each level's directories before their descendants, so parents precede children
        /// when CopyDireToDire creates them.
        /// </summary>
        public void GetDirList(DirectoryInfo dir, List<DirectoryInfo> dirList)
        {
            dirList.AddRange(dir.GetDirectories());
            foreach (DirectoryInfo d in dir.GetDirectories())
            {
                GetDirList(d, dirList);
            }
        }

        /// <summary>
        /// Returns true also when the folder does not exist. It returns false only after showing
        /// the exception message.
        /// </summary>
        public bool DeleteAFolder_FromUnZip(string UnZipFolder, string folder)
        {
            try
            {
                if (Directory.Exists(UnZipFolder + Path.DirectorySeparatorChar + folder))
                {
                    Directory.Delete(UnZipFolder + Path.DirectorySeparatorChar + folder, true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// The unpacked folder is zip_file with every ".zip" removed, e.g. D:\dl\ITS.zip gives
        /// D:\dl\ITS. Top-level files are moved one by one into the parent of the program folder.
        /// Subfolders are moved whole and replace any same-named folder there.
        /// </summary>
        public void Move_files_to_Uplayer(string zip_file)
        {
            GlobeVar.WriteLog(string.Format("[Info]    Start to Move_files_to_Uplayer({0})", zip_file));

            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                string sTargetPath = directoryInfo.Parent.FullName;

                GlobeVar.WriteLog(string.Format("[Info]   sTargetPath={0}", sTargetPath));

                if (Directory.Exists(zip_file.Replace(".zip", "")))
                {
                    string[] files = Directory.GetFiles(zip_file.Replace(".zip", ""));
                    foreach (string file in files)
                    {
                        string fileName = System.IO.Path.GetFileName(file);
                        string local_file = sTargetPath + Path.DirectorySeparatorChar + fileName;
                        GlobeVar.WriteLog(string.Format("[Info]   src={0} local_file={1}", file, local_file));
                        // The empty loop calls DeleteFile until it returns true. Each false result
                        // follows a dialog, so the loop repeats only after the user answers or the
                        // process exits.
                        do
                        {
                            // if dest old file is not exist, create new file directly. 
                            // if dest old file is exist, check if it is locked.
                        } while (DeleteFile(file, local_file) != true);
                        GlobeVar.WriteLog(string.Format("[Info]   DeleteFile completed"));

                        // File.Move fails if the target exists, which is why DeleteFile must first
                        // remove the old copy.
                        File.Move(file, local_file);
                        GlobeVar.WriteLog(string.Format("[Info]   Move end"));
                    }

                    string[] dirs = Directory.GetDirectories(zip_file.Replace(".zip", ""));
                    foreach (string dir in dirs)
                    {
                        GlobeVar.WriteLog(string.Format("[Info]   dirs={0}", dir));
                        DirectoryInfo folder = new DirectoryInfo(dir);
                        if (Directory.Exists(sTargetPath + Path.DirectorySeparatorChar + folder.Name))
                        {
                            GlobeVar.WriteLog(string.Format("[Info]   Delete dirs={0}", sTargetPath + Path.DirectorySeparatorChar + folder.Name));
                            Directory.Delete(sTargetPath + Path.DirectorySeparatorChar + folder.Name, true);
                            GlobeVar.WriteLog(string.Format("[Info]   Delete dirs={0} done", sTargetPath + Path.DirectorySeparatorChar + folder.Name));
                        }
                        // Any existing folder of the same name was deleted just above, so
                        // Directory.Move has no destination clash.
                        Directory.Move(dir, sTargetPath + Path.DirectorySeparatorChar + folder.Name);
                        GlobeVar.WriteLog(string.Format("[Info]   Move dirs={0} des={1}", dir, sTargetPath + Path.DirectorySeparatorChar + folder.Name));
                    }
                    // A non-recursive delete; it succeeds because every file and subfolder has
                    // already been moved out.
                    Directory.Delete(zip_file.Replace(".zip", ""));
                    GlobeVar.WriteLog(string.Format("[Info]   del dirs={0}", zip_file.Replace(".zip", "")));
                }
                else
                {
                    GlobeVar.WriteLog(string.Format("[Error]   Source path does not exist! {0}", zip_file.Replace(".zip", "")));
                }
            }
            catch (Exception ex)
            {
                GlobeVar.WriteLog(string.Format("[Error]   Move_files_to_Uplayer()   ex.Message={0}", ex.Message));
                fm_CustomMessageBox dlg = new fm_CustomMessageBox(ex.Message, MessageBox_Status.Warning);
                dlg.ShowDialog();
            }

            GlobeVar.WriteLog(string.Format("[Info]   Start to Move_files_to_Uplayer({0}) end", zip_file));
        }

        /// <summary>
        /// Returns true when the target is absent or was opened and deleted. If the open fails, the
        /// user is asked to close the file; declining ends the program via Environment.Exit(0),
        /// otherwise false triggers a retry. On an exception, Cancel on the Retry/Cancel box also
        /// exits.
        /// </summary>
        private bool DeleteFile(string s, string local_file)
        {
            try
            {
                string fileName = System.IO.Path.GetFileName(s);
                if (File.Exists(local_file))
                {
                    IntPtr vHandle = _lopen(local_file, OF_READWRITE | OF_SHARE_DENY_NONE);
                    if (vHandle == HFILE_ERROR)
                    {
                        CloseHandle(vHandle);
                        string msg = string.Format("{0} is currently in use.\r\nPlease close it.", local_file);
                        fm_CustomMessageBox dlg = new fm_CustomMessageBox(msg, MessageBox_Status.Info);
                        dlg.ShowDialog();
                        GlobeVar.WriteLog(msg);
                        if (!dlg.m_continue) Environment.Exit(0);
                        return false;
                    }
                    // The test handle is closed before File.Delete so that this process's own open
                    // handle does not block the deletion.
                    CloseHandle(vHandle);
                    File.Delete(local_file);
                    GlobeVar.WriteLog(local_file);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("[Error]     DeleteFile()-Exception: {0}", ex.Message));
                if (MessageBox.Show(ex.Message, "", MessageBoxButtons.RetryCancel) != DialogResult.Retry) Environment.Exit(0);
                return false;
            }
        }

        /// <summary>
        /// base_path is joined by plain concatenation, so it must end with a separator: "C:\ITS\"
        /// gives "C:\ITS\Windows_Studio_ITS.exe". The call does not wait for the started process.
        /// </summary>
        public void CallITS(string base_path)
        {
            GlobeVar.WriteLog(string.Format("[Info]     CallITS()"));
            try
            {
                // Start its.
                Process p = new Process();
                p.StartInfo.FileName = base_path + "Windows_Studio_ITS.exe";
                p.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("[Error]     CallITS()-Exception: {0}", ex.Message));
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Kills every process with that name. Kill does not wait for exit, so the one-second sleep
        /// gives them time to end before the caller continues.
        /// </summary>
        public void CloseITS()
        {
            GlobeVar.WriteLog(string.Format("[Info]     CloseITS()"));
            Process[] processes = Process.GetProcessesByName("Windows_Studio_ITS");
            if (processes.Length > 0)
            {
                for (int i = 0; i < processes.Length; i++)
                {
                    processes[i].Kill();
                }
            }
            Thread.Sleep(1000);
        }
    }
}
