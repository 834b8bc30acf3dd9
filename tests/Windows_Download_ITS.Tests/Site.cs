/*
 * Builds and tears down a throwaway test environment in a temp folder for each test. The
 * constructor fills a server folder from ServerData plus generated zips and starts the Python
 * update server on a free loopback port. It also lays out an ITS folder whose Update subfolder
 * holds the built downloader and FormDriver, and rewrites the downloader's config to point at that
 * port. Run, StartPlain and EndGroup launch the downloader in the ways a test needs, with child
 * processes given Home as their XDG folders. Logs reads what it wrote, and Dispose stops the
 * server and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Windows_Download_ITS.Tests
{
    /// <summary>
    /// One test's world in a temp folder: the update server's folder (ServerData plus the zips made
    /// here) served by stubs/UpdateServer on a free loopback port, and an ITS install
    /// (ITS/Windows_Studio_ITS.exe, ITS/Update/ = the built downloader) whose exe.config points at it.
    /// </summary>
    sealed class Site : IDisposable
    {
        static readonly string Bin = Path.GetDirectoryName(typeof(Site).Assembly.Location);
        /// <summary>
        /// The build configuration is the name of the test output's parent folder, for example
        /// Debug for bin/Debug/net48. Sibling projects' outputs are found under the same name.
        /// </summary>
        static readonly string Config = new DirectoryInfo(Bin).Parent.Name;
        /// <summary>
        /// Static fields initialise in textual order, so Bin is set before FindRepo reads it.
        /// </summary>
        public static readonly string Repo = FindRepo();

        public readonly string Root, Server, Its, Update, Home;
        public readonly int Port;
        Process m_server;

        public Site(bool serverUp = true, bool renewal = false)
        {
            // The first eight hex digits of a new GUID give each Site its own folder.
            Root = Path.Combine(Path.GetTempPath(), "wdits_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Server = Path.Combine(Root, "srv");
            Its = Path.Combine(Root, "ITS");
            Update = Path.Combine(Its, "Update");
            Home = Path.Combine(Root, "home");
            Directory.CreateDirectory(Home);
            CopyDir(Path.Combine(Repo, "tests/Windows_Download_ITS.Tests/ServerData"), Server);

            string itsExe = Path.Combine(Repo, "tests/Windows_Download_ITS.Tests/ITSStandIn/bin", Config, "net48/Windows_Studio_ITS.exe");
            string sw = Path.Combine(Server, "SW/01_Windows_Studio_ITS");
            Zip(Path.Combine(sw, "1.0.13.5/Windows_Studio_ITS_1.0.13.5.zip"),
                "Windows_Studio_ITS_1.0.13.5/Windows_Studio_ITS.exe", File.ReadAllBytes(itsExe),
                "Windows_Studio_ITS_1.0.13.5/Profile/Default.ini", "[Profile]",
                "Windows_Studio_ITS_1.0.13.5/Update/Windows_Download_ITS.exe", "not to be installed");
            Zip(Path.Combine(sw, "1.0.12.1/Windows_Studio_ITS_1.0.12.1.zip"), "Windows_Studio_ITS_1.0.12.1/Windows_Studio_ITS.exe", File.ReadAllBytes(itsExe));
            Zip(Path.Combine(sw, "1.0.12.1/Samples.zip"), "Samples/Sample.ini", "[Sample]");
            Zip(Path.Combine(Server, "SW/02_LogAnalysis_Tool/2.0.1.0/LogAnalysis_Tool_2.0.1.0.zip"), "LogAnalysis_Tool/LogAnalysis_Tool.exe", "tool");

            CopyDir(Path.Combine(Repo, "Windows_Download_ITS/bin", Config, "net48"), Update);
            CopyDir(Path.Combine(Repo, "tests/Windows_Download_ITS.Tests/FormDriver/bin", Config, "net48"), Update);
            // The installed exe's content is the text "old ITS", so it is easy to see whether an
            // install replaced it.
            File.WriteAllText(Path.Combine(Its, "Windows_Studio_ITS.exe"), "old ITS");
            Directory.CreateDirectory(Path.Combine(Update, "MDbg"));

            if (serverUp)
            {
                m_server = Start("python3", Path.Combine(Repo, "stubs/UpdateServer/update_server.py") + " --port 0 --root " + Server, Root, false);
                Port = new Uri(m_server.StandardOutput.ReadLine().Split(' ').Last()).Port;
            }
            else
            {
                // Without a server, the downloader gets a port the OS has just handed out and
                // released, so nothing listens there.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                Port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            string config = Path.Combine(Update, "Windows_Download_ITS.exe.config");
            // The server URL and the host value in the copied config are redirected to loopback
            // and Port.
            File.WriteAllText(config, File.ReadAllText(config)
                .Replace("http://192.168.7.220:9970/HTTPServer/", "http://127.0.0.1:" + Port + "/HTTPServer/")
                .Replace("<value>203.0.113.212</value>", "<value>127.0.0.1</value>"));

            // This block must follow the config rewrite, because the rewritten config is what goes
            // into the package.
            if (renewal)
            {
                // The server names 1.0.0.1 and ships its package: that build's output as it is (its
                // exe.config pointed at this server) and the firewall stand-in it runs on.
                string next = Path.Combine(Bin, "renewal");
                File.WriteAllText(Path.Combine(Server, "00_Windows_Download_ITS/Version.txt"), "Version = 1.0.0.1\r\nName = Windows_Download_ITS.zip\r\nSubversion = 1\r\n");
                using (ZipArchive zip = ZipFile.Open(Path.Combine(Server, "00_Windows_Download_ITS/Windows_Download_ITS.zip"), ZipArchiveMode.Create))
                {
                    // The renewal build's own exe.config files are left out in favour of the
                    // rewritten one added below.
                    foreach (string f in Directory.GetFiles(next).Where(f => !f.EndsWith(".exe.config")))
                        zip.CreateEntryFromFile(f, "Windows_Download_ITS/" + Path.GetFileName(f));
                    zip.CreateEntryFromFile(Path.Combine(Update, "FirewallStandIn.dll"), "Windows_Download_ITS/FirewallStandIn.dll");
                    zip.CreateEntryFromFile(config, "Windows_Download_ITS/Windows_Download_ITS.exe.config");
                }
            }
        }

        /// <summary>Windows_Download_ITS from its Main under FormDriver (answers in opts), in the ITS folder as ITS starts it.</summary>
        public string Run(string[] opts, params string[] args)
        {
            // Each option is quoted so values containing spaces stay single arguments. Program
            // arguments follow "--" as FormDriver expects.
            string argline = "Update/FormDriver.exe Update/Windows_Download_ITS.exe " + string.Join(" ", opts.Select(o => "\"" + o + "\"")) + " -- " + string.Join(" ", args);
            Process p = Start("mono", argline, Its, true);
            // Output is read asynchronously before waiting, so a full pipe cannot stall the child.
            // After a kill, Result holds whatever was written up to then.
            System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
            if (!p.WaitForExit(120000))
                p.Kill();
            return output.Result;
        }

        /// <summary>Windows_Download_ITS as a user starts it, in its own process group (for EndGroup).</summary>
        public Process StartPlain(string cwd)
        {
            Directory.CreateDirectory(cwd);
            // setsid starts the downloader in a new session, whose process group EndGroup signals.
            return Start("setsid", "mono " + Path.Combine(Update, "Windows_Download_ITS.exe"), cwd, false);
        }

        public static void EndGroup(Process leader)
        {
            // The negative pid sends TERM to the whole process group whose id is the leader's pid,
            // not only to the leader.
            Process.Start("kill", "-TERM -- -" + leader.Id).WaitForExit();
            leader.WaitForExit(10000);
        }

        /// <summary>The downloader's debug logs (Update/MDbg\...txt), oldest first.</summary>
        public string[] Logs()
        {
            // Paths are sorted ordinally by name.
            return Directory.GetFiles(Update, "MDbg\\*").OrderBy(f => f).Select(File.ReadAllText).ToArray();
        }

        Process Start(string file, string args, string cwd, bool waitable)
        {
            ProcessStartInfo si = new ProcessStartInfo(file, args);
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.WorkingDirectory = cwd;
            // Pointing the XDG data and config folders at Home keeps the child's per-user files
            // inside Root.
            si.EnvironmentVariables["XDG_DATA_HOME"] = Home;
            si.EnvironmentVariables["XDG_CONFIG_HOME"] = Home;
            return Process.Start(si);
        }

        /// <summary>
        /// Entries alternate between an entry path and its content. A byte[] is written as is, and
        /// a string is written as ASCII.
        /// </summary>
        static void Zip(string path, params object[] entries)
        {
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                for (int i = 0; i < entries.Length; i += 2)
                {
                    byte[] data = entries[i + 1] as byte[] ?? System.Text.Encoding.ASCII.GetBytes((string)entries[i + 1]);
                    using (Stream s = zip.CreateEntry((string)entries[i]).Open())
                        s.Write(data, 0, data.Length);
                }
            }
        }

        static void CopyDir(string from, string to)
        {
            // Target paths are formed by replacing the source prefix. Directories are created
            // first so every File.Copy has its folder, and existing files are overwritten.
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to), true);
        }

        static string FindRepo()
        {
            DirectoryInfo d = new DirectoryInfo(Bin);
            // The search walks up from Bin until a folder holds ITS.sln. If none does, Parent
            // becomes null at the root and the loop throws.
            while (!File.Exists(Path.Combine(d.FullName, "ITS.sln")))
                d = d.Parent;
            return d.FullName;
        }

        public void Dispose()
        {
            if (m_server != null && !m_server.HasExited)
                m_server.Kill();
            // An IOException from files still in use leaves the folder behind instead of failing
            // the test.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
