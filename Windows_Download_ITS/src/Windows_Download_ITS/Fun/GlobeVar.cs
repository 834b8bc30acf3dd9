/*
 * Holds the program's shared static state: server URLs, target path, tool, customer and member
 * lists, the signed-in customer and the parsed update information. WriteLog appends timestamped
 * lines to a per-run file when logging is on, and UnZip extracts an archive. GetUpdaterInformation
 * parses a downloaded AutoUpdater.xml into m_UpdateInfo and, when asked, queries file sizes from
 * the server. Get_ToolBase_URL derives m_ToolBaseUrl and Set_Login_Customer_Tools derives the
 * login customer's tool list. m_RootUrl must be set before tool URLs are built, and m_ToolBaseUrl
 * before sizes are queried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using ThirdPartyTools;

namespace Windows_Download_ITS.Fun
{
    class GlobeVar
    {
        public static string m_internal_URL = Properties.Settings.Default.internal_URL;
        public static string m_external_URL = "http://203.0.113.10:9970/HTTPServer/";
        public static string m_RootUrl;
        public const string m_Subversion = "1";
        public static string m_AutoUpdater_xml = "AutoUpdater.xml";
        public static string m_ToolBaseUrl;
        /// <summary>
        /// Starts as the program folder; Action replaces it with the folder the user picks.
        /// </summary>
        public static string m_sTargetPath = AppDomain.CurrentDomain.BaseDirectory;
        public static List<Tool_CV> m_Tool_List = new List<Tool_CV>();
        public static List<Customer_CV> m_Customer_List = new List<Customer_CV>();
        public static List<ILI_Member_CV> m_Ixbenix_List = new List<ILI_Member_CV>();
        /// <summary>
        /// Holds the name and password from the sign-in dialog; its Tools string is later rewritten
        /// from indices to "idx_name;" entries.
        /// </summary>
        public static Customer_CV m_login_customer = new Customer_CV();
        public static UpdateInfo m_UpdateInfo;
        /// <summary>
        /// One shared client whose ResponseHeaders supply the sizes read in GetUpdaterInformation.
        /// </summary>
        public static WebClient m_wc = new WebClient();

        /// <summary>
        /// Built once, when the class is first used, with a day-month-year and time stamp, so each
        /// run gets a new file. The MDbg folder must already exist, because StreamWriter does not
        /// create folders.
        /// </summary>
        public static string m_logpath = m_sTargetPath + @"MDbg\Download_Tool_Dbg" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".txt";
        public static StreamWriter m_log_handle = null;
        public static bool m_enalbe_log = false;

        /// <summary>
        /// Does nothing unless m_enalbe_log is true. Otherwise it opens the file in append mode for
        /// each message, writes the time of day and the text, and closes it, so no handle stays
        /// open between calls.
        /// </summary>
        public static void WriteLog(string message)
        {
            if (m_enalbe_log == false)
                return;

            using (StreamWriter writer = m_log_handle = new StreamWriter(m_logpath, true))
            {
                string msg = DateTime.Now.TimeOfDay + " " + message;
                m_log_handle.WriteLine(msg);
                m_log_handle.Flush();
                m_log_handle.Close();
            }
        }

        /// <summary>
        /// Returns false when the archive is missing or when extraction throws (after showing the
        /// error); files already in unZipTo are overwritten without asking.
        /// </summary>
        public static bool UnZip(string file, string unZipTo)
        {
            if (File.Exists(file))
            {
                try
                {
                    using (ZipFile zip = ZipFile.Read(file))
                    {
                        zip.Password = "ZIP_PASSWORD_PLACEHOLDER";
                        // Removing the handler before adding it leaves exactly one attached.
                        zip.ExtractProgress -= ExtractProgress;
                        zip.ExtractProgress += ExtractProgress;
                        zip.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                        zip.ExtractAll(unZipTo);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    return false;
                }
                return true;
            }
            else
                return false;
        }

        static void ExtractProgress(object sender, ExtractProgressEventArgs e)
        {
        }

        /// <summary>
        /// sTargetPath names the XML file itself. An empty file returns false, and the file is
        /// deleted after a successful parse. Top-level elements are matched by name, so Version
        /// must come before MainFileName and DownloadList for their URLs to include it. With
        /// read_sz true, each size comes from the Content-Length header of a request to
        /// m_ToolBaseUrl + version + "/" + name.
        /// </summary>
        public static bool GetUpdaterInformation(string sTargetPath, bool read_sz)
        {
            Item_CV item = new Item_CV();

            XmlDocument doc = new XmlDocument();
            // With no resolver set, loading fetches no external DTDs or entities.
            doc.XmlResolver = null;
            sTargetPath = sTargetPath.Trim();

            var fileInfo = new FileInfo(sTargetPath);
            if (fileInfo.Length == 0)
                return false;

            doc.Load(sTargetPath);

            // Clears entries from the previous parse so the list reflects this file only.
            if (m_UpdateInfo.Download_List.Count() != 0)
                m_UpdateInfo.Download_List.Clear();

            XmlNode root = doc.DocumentElement;
            if (root.HasChildNodes)
            {
                XmlNodeList rootChilds = root.ChildNodes;
                for (int i = 0; i < rootChilds.Count; i++)
                {
                    XmlNodeList itemChilds = rootChilds.Item(i).ChildNodes;
                    switch (rootChilds.Item(i).Name)
                    {
                        case "Version":
                            m_UpdateInfo.sLatestVersion = rootChilds.Item(i).InnerText;
                            break;
                        case "MainFileName":
                            m_UpdateInfo.sMainFileName.name = rootChilds.Item(i).InnerText;
                            if (read_sz == true)
                            {
                                try
                                {
                                    Stream stream = m_wc.OpenRead(m_ToolBaseUrl + m_UpdateInfo.sLatestVersion + "/" + m_UpdateInfo.sMainFileName.name);
                                    m_UpdateInfo.sMainFileName.size = Convert.ToInt64(m_wc.ResponseHeaders["Content-Length"]);
                                    stream.Close();
                                }
                                catch (Exception ex)
                                {
                                    WriteLog(string.Format("[Error]     OpenRead failed, ex={0}, URL={1}", ex, m_ToolBaseUrl + m_UpdateInfo.sLatestVersion + "/" + m_UpdateInfo.sMainFileName.name));
                                    return false;
                                }
                            }
                            break;
                        case "ShowLog":
                            m_UpdateInfo.sShowLogName = rootChilds.Item(i).InnerText;
                            break;
                        case "Mandatory":
                            // Any text other than exactly "false" counts as true here.
                            m_UpdateInfo.isMandatory = rootChilds.Item(i).InnerText == "false" ? false : true;
                            break;
                        case "MinVersion":
                            m_UpdateInfo.sMinVersion = rootChilds.Item(i).InnerText;
                            break;
                        case "DownloadList":
                            if (read_sz == true)
                            {
                                for (int j = 0; j < itemChilds.Count; j++)
                                {
                                    // Each DownloadList entry is read by position: the first child
                                    // is the file name, the second the chk_files text, the third
                                    // the hint.
                                    item.name = itemChilds.Item(j).ChildNodes[0].InnerText;

                                    var stream = m_wc.OpenRead(m_ToolBaseUrl + m_UpdateInfo.sLatestVersion + "/" + item.name);
                                    item.size = Convert.ToInt64(m_wc.ResponseHeaders["Content-Length"]);
                                    item.chk_files = itemChilds.Item(j).ChildNodes[1].InnerText;
                                    item.hint = itemChilds.Item(j).ChildNodes[2].InnerText;
                                    m_UpdateInfo.Download_List.Add(item);
                                    stream.Close();
                                    m_wc.Dispose();
                                }
                            }

                            break;
                    }

                }
            }

            // These reread the first Mandatory and MinVersion elements anywhere in the document
            // and override the values set in the loop, so both elements must be present.
            m_UpdateInfo.isMandatory = Convert.ToBoolean(doc.GetElementsByTagName("Mandatory")[0].InnerText);
            m_UpdateInfo.sMinVersion = doc.GetElementsByTagName("MinVersion")[0].InnerText;

            File.Delete(sTargetPath);
            return true;
        }

        public static void Get_ToolBase_URL(string exe_name)
        {
            // For example, root "R/" and tool "X" give "R/SW/X/". The log line swaps the root
            // prefix for a fixed placeholder, so the server address is not written.
            m_ToolBaseUrl = m_RootUrl + "SW/" + exe_name + "/";
            string strPath = m_ToolBaseUrl.ToString().Replace(GlobeVar.m_RootUrl, "http://xxx/");
            WriteLog(string.Format("[Info]     m_ToolBaseUrl={0}", strPath));
        }

        /// <summary>
        /// Turns the login customer's ';'-separated tool indices into "idx_name;" entries from
        /// m_Tool_List, keeping the customer's order. Indices are compared as numbers with
        /// short.Parse, so "01" matches "1". For example, "1;3;" with tools 1 "Foo" and 3 "Bar"
        /// gives "1_Foo;3_Bar;". m_Customer_List is searched first and m_Ixbenix_List only when the
        /// name is not there. A non-numeric index makes short.Parse throw.
        /// </summary>
        public static void Set_Login_Customer_Tools()
        {
            Customer_CV customer = m_Customer_List.Find(x => x.Name == m_login_customer.Name);
            if (customer == null)
            {
                ILI_Member_CV ixbenix_customer = m_Ixbenix_List.Find(x => x.Name == m_login_customer.Name);
                if (ixbenix_customer.Name != null)
                {
                    string[] strs = ixbenix_customer.Tools.TrimEnd(';').Split(';');
                    m_login_customer.Tools = "";
                    foreach (string str in strs)
                    {
                        foreach (Tool_CV tool in m_Tool_List)
                        {
                            if (short.Parse(tool.idx) == short.Parse(str))
                                m_login_customer.Tools += tool.idx + "_" + tool.name + ";";
                        }
                    }
                    return;
                }
            }
            else
            {
                string[] strs = customer.Tools.TrimEnd(';').Split(';');
                m_login_customer.Tools = "";
                foreach (string str in strs)
                {
                    foreach (Tool_CV tool in m_Tool_List)
                    {
                        if (short.Parse(tool.idx) == short.Parse(str))
                            m_login_customer.Tools += tool.idx + "_" + tool.name + ";";
                    }
                }
            }
        }
    }
}
