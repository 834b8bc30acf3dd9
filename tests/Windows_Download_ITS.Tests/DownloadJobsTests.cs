/*
 * Runs the downloader end to end against a temporary site and checks both its printed output and
 * the files it leaves behind. Site.Run takes scripted dialog answers as key=value strings, then
 * the arguments for the program, and returns the lines the dialogs showed. These lines carry
 * prefixes such as BOX, LOG, TOUPDATE, PING and MAIN. Later checks read files in site.Its,
 * site.Update and site.Server, and the log lines from site.Logs(). The self-renewal test instead
 * starts the program unscripted and presses Enter in its windows through xdotool. The credentials
 * test calls the private Check_Credentials through reflection on static state in GlobeVar.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ThirdPartyTools;
using Xunit;

namespace Windows_Download_ITS.Tests
{
    /// <summary>
    /// The downloader's jobs, each run from Program.Main against the loopback update server
    /// (stubs/UpdateServer); FormDriver answers the dialogs as the user would.
    /// </summary>
    public class DownloadJobsTests
    {
        /// <summary>
        /// Sign-in answer in the form name:password. Job3 passes a comma-separated list, which is
        /// tried in order.
        /// </summary>
        const string Tester = "signin=tester:tester-pw";

        [Fact]
        public void Job1_UpdateIts_BacksUpDownloadsUnzipsMovesAndStartsIts()
        {
            using (Site site = new Site())
            {
                // The arguments after the answers give the installed exe and its version,
                // 1.0.12.1. The third argument is "0" for the update runs and "1" for the add-on
                // download run.
                string output = site.Run(new[] { Tester, "toupdate=update", "main=confirm" }, "Windows_Studio_ITS.exe", "1.0.12.1", "0", "0", "false");

                Assert.Contains("TOUPDATE A new version of ITS is available. | Current: V1.0.12.1    Latest: V1.0.13.5", output);
                Assert.Contains("LOG Update completed", output);
                Assert.True(File.Exists(Path.Combine(site.Its, "Profile/Default.ini")));
                // The backup folder and the downloaded zip must both be gone once the update
                // completes. The downloader exe in the update folder must no longer hold its
                // placeholder text.
                Assert.False(Directory.Exists(Path.Combine(site.Its, "TempBackUp")));
                Assert.False(File.Exists(Path.Combine(site.Update, "Windows_Studio_ITS_1.0.13.5.zip")));
                Assert.NotEqual("not to be installed", File.ReadAllText(Path.Combine(site.Update, "Windows_Download_ITS.exe")));
                // The old ITS was text: only the unpacked one can have started.
                Assert.True(WaitFor(() => File.Exists(Path.Combine(site.Its, "started.txt"))));
            }
        }

        [Fact]
        public void UpdateWhoseDownloadFails_IsNotReportedAsDone()
        {
            using (Site site = new Site())
            {
                // Removing the package from the server tree makes the download fail part-way,
                // after the user has confirmed.
                File.Delete(Path.Combine(site.Server, "SW/01_Windows_Studio_ITS/1.0.13.5/Windows_Studio_ITS_1.0.13.5.zip"));
                string output = site.Run(new[] { Tester, "toupdate=update", "main=confirm" }, "Windows_Studio_ITS.exe", "1.0.12.1", "0", "0", "false");

                Assert.DoesNotContain("Update completed", output);
                Assert.Contains("Update is Failure!!", output);
            }
        }

        [Fact]
        public void Job2_AddOnFilesOfTheInstalledVersion_LandInTheItsFolder()
        {
            using (Site site = new Site())
            {
                string output = site.Run(new[] { Tester, "main=download" }, "Windows_Studio_ITS.exe", "1.0.12.1", "1", "0", "false");

                Assert.Contains("BOX Info: Download completed.", output);
                // Samples.zip must be unpacked into Samples/ and then deleted, while Readme.txt is
                // copied as it is.
                Assert.Equal("[Sample]", File.ReadAllText(Path.Combine(site.Its, "Samples/Sample.ini")));
                Assert.True(File.Exists(Path.Combine(site.Its, "Readme.txt")));
                Assert.False(File.Exists(Path.Combine(site.Its, "Samples.zip")));
            }
        }

        [Fact]
        public void Job3_Standalone_RefusesWrongPasswordAndExpiredAccount_ThenDownloadsPickedTool()
        {
            using (Site site = new Site())
            {
                string folder = Path.Combine(site.Root, "picked");
                Directory.CreateDirectory(folder);
                // The three sign-ins are wrong password, expired account and valid account, in
                // that order. cancel_after stops the dialog once "Download completed" is shown.
                string output = site.Run(new[] { "signin=tester:wrong,expired:expired-pw,tester:tester-pw", "tools=02_LogAnalysis_Tool",
                    "folder=" + folder, "main=confirm", "cancel_after=Download completed" });

                Assert.Contains("BOX Sign in error - User name or password is not correct.", output);
                Assert.Contains("BOX Sign in error - Account has expired. 2020-01-01~2020-12-31", output);
                Assert.Contains("TOOL 01_Windows_Studio_ITS", output);
                // Only the one picked tool's zip may appear in the chosen folder.
                Assert.Equal(new[] { "LogAnalysis_Tool_2.0.1.0.zip" }, Directory.GetFiles(folder).Select(Path.GetFileName));
            }
        }

        [Fact]
        public void Job4_SelfRenewal_InstallsAndStartsTheServersVersion()
        {
            using (Site site = new Site(renewal: true))
            {
                // Started without scripted answers, so its notices have to be dismissed through
                // real key presses.
                Process user = site.StartPlain(Path.Combine(site.Root, "alone"));
                try
                {
                    // The two notices ("needs to be updated", "Run backup exe") are confirmed with Enter.
                    Assert.True(WaitFor(() =>
                    {
                        PressEnter("^Windows_Download_ITS$");
                        return site.Logs().Any(l => l.Contains("V.1.0.0.1 RELEASE") && l.Contains("goto Call_Signin_Dlg()"));
                    }, 60));
                }
                finally
                {
                    // In finally, so the started program is ended whether the wait succeeded or
                    // the assertion failed.
                    Site.EndGroup(user);
                }
                Assert.Equal(new Version(1, 0, 0, 1), AssemblyName.GetAssemblyName(Path.Combine(site.Update, "Windows_Download_ITS.exe")).Version);
                // The library as the build names it, moved from the package.
                string library = Path.GetFileName(typeof(Customer_CV).Assembly.Location);
                // The library in the update folder must be byte-identical to the copy in the
                // renewal folder beside the test assembly.
                Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(Site).Assembly.Location), "renewal", library)), File.ReadAllBytes(Path.Combine(site.Update, library)));
                Assert.False(Directory.Exists(Path.Combine(site.Home, "23123_update_tmp")));
            }
        }

        [Fact]
        public void ServerWithoutSubversion_ToolOfTheSameVersionIsNotRenewed()
        {
            using (Site site = new Site())
            {
                // The server's Version.txt gives a four-part version with no subversion, which the
                // test treats as the same version as the installed tool. The renewal step logged
                // as Download_New must not run.
                File.WriteAllText(Path.Combine(site.Server, "00_Windows_Download_ITS/Version.txt"), "Version = 1.0.0.0\r\nName = Windows_Download_ITS.zip\r\n");
                string output = site.Run(new[] { Tester, "main=download" }, "Windows_Studio_ITS.exe", "1.0.12.1", "1", "0", "false");

                Assert.Contains("BOX Info: Download completed.", output);
                Assert.DoesNotContain("goto Download_New()", string.Concat(site.Logs()));
            }
        }

        [Fact]
        public void Job5_ServerDown_OpensThePingDialogOnTheConfiguredAddress()
        {
            using (Site site = new Site(serverUp: false))
            {
                string output = site.Run(new[] { "ping=set" });

                Assert.Contains("BOX Please make sure that you're connected to the internet", output);
                Assert.Contains("PING 127.0.0.1", output);
                Assert.Contains("PINGRESULT Server Address：127.0.0.1", output);
                Assert.DoesNotContain("END", output);
            }
        }

        [Fact]
        public void Job6_Firewall_AddsTheRuleOnceThenFindsIt()
        {
            using (Site site = new Site(serverUp: false))
            {
                // The same run twice: logs[0] must show the rule as missing on the first run, and
                // logs[1] must show it found on the second.
                site.Run(new[] { "ping=cancel" });
                Thread.Sleep(1100);
                site.Run(new[] { "ping=cancel" });

                string[] logs = site.Logs();
                Assert.Contains("is not included in fireware manifest", logs[0]);
                Assert.Contains("is included in fireware manifest", logs[1]);
                string rules = File.ReadAllText(Path.Combine(site.Home, "FirewallStandIn/FirewallRules.txt"));
                // The stored rule line is expected to hold the downloader's full path, then True
                // and 1.
                Assert.Contains("|" + Path.Combine(site.Update, "Windows_Download_ITS.exe") + "|True|1|", rules);
            }
        }

        [Fact]
        public void Firewall_RuleThatCannotBeAdded_EndsTheProgramAfterTheWarning()
        {
            using (Site site = new Site(serverUp: false))
            {
                // A plain file at the FirewallStandIn path, so the rules folder cannot be created
                // and adding the rule fails.
                File.WriteAllText(Path.Combine(site.Home, "FirewallStandIn"), "not a folder: the rules cannot be stored");
                string output = site.Run(new[] { "main=confirm" });

                Assert.Contains("BOX Failed to add the firewall rule", output);
                Assert.DoesNotContain("MAIN", output);
            }
        }

        [Fact]
        public void InstalledVersionInMinVersion_ForcesTheUpgradeWithoutAsking()
        {
            using (Site site = new Site())
            {
                string output = site.Run(new[] { Tester, "main=confirm" }, "Windows_Studio_ITS.exe", "1.0.11.0", "0", "0", "false");

                Assert.Contains("BOX This version is no longer supported and tool must be updated to work", output);
                Assert.DoesNotContain("TOUPDATE", output);
                Assert.DoesNotContain("please backup first", output);
                Assert.Contains("LOG Update completed", output);
            }
        }

        [Fact]
        public void TargetThatCannotBeOpened_IsAskedAboutOnceWhenCancelled()
        {
            using (Site site = new Site())
            {
                // A socket in place of the installed exe: no one, root neither, opens it read/write.
                string its = Path.Combine(site.Its, "Windows_Studio_ITS.exe");
                File.Delete(its);
                // python3 binds a Unix socket at the exe path, leaving a socket file there in
                // place of the exe.
                Process.Start("python3", "-c \"import socket; socket.socket(socket.AF_UNIX).bind('" + its + "')\"").WaitForExit();
                string output = site.Run(new[] { Tester, "main=confirm", "continue=no" }, "Windows_Studio_ITS.exe", "1.0.11.0", "0", "0", "false");

                // With "continue=no" the in-use question is answered no. Exactly one output line
                // may contain it, so it must not be asked again.
                Assert.Single(output.Split('\n'), l => l.Contains("is currently in use."));
            }
        }

        [Fact]
        public void InstalledVersionIsTheLatest_NothingIsDownloaded()
        {
            using (Site site = new Site())
            {
                string output = site.Run(new[] { Tester, "main=confirm" }, "Windows_Studio_ITS.exe", "1.0.13.5", "0", "0", "false");

                Assert.Contains("BOX Windows_Studio_ITS.exe doesn't need to be updated", output);
                Assert.DoesNotContain("MAIN", output);
                Assert.False(File.Exists(Path.Combine(site.Its, "started.txt")));
            }
        }

        [Fact]
        public void Credentials_PasswordAndExpirationDateDecide_MembersHaveNoExpiry()
        {
            Assembly exe = Assembly.Load("Windows_Download_ITS");
            Type globe = exe.GetType("Windows_Download_ITS.Fun.GlobeVar");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // Sets GlobeVar's static customer and member lists directly, so the check reads from
            // them. ends_today's range ends on today's date, and ended's range ended yesterday.
            globe.GetField("m_Customer_List").SetValue(null, new System.Collections.Generic.List<Customer_CV>
            {
                new Customer_CV { Name = "ends_today", Password = "pw", Tools = "1;", ExpirationDate = "2024-01-01~" + today },
                new Customer_CV { Name = "ended", Password = "pw", Tools = "1;", ExpirationDate = "2024-01-01~" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") },
            });
            globe.GetField("m_Ixbenix_List").SetValue(null, new System.Collections.Generic.List<ILI_Member_CV> { new ILI_Member_CV { Name = "member", Password = "mpw", Tools = "2;" } });
            // DownloadTools is built with the caption "Sign in" and a null second argument, only
            // so that its private check can be invoked.
            object tools = Activator.CreateInstance(exe.GetType("Windows_Download_ITS.Fun.DownloadTools"), "Sign in", null);
            MethodInfo check = tools.GetType().GetMethod("Check_Credentials", BindingFlags.Instance | BindingFlags.NonPublic);

            Func<string, string, string> signIn = (name, pw) =>
            {
                globe.GetField("m_login_customer").SetValue(null, new Customer_CV { Name = name, Password = pw });
                object[] reason = { "" };
                // Reflection copies the by-reference reason back into the array after Invoke. On
                // success, the Tools read back from m_login_customer show which list entry the
                // sign-in matched.
                return (bool)check.Invoke(tools, reason) ? "ok " + ((Customer_CV)globe.GetField("m_login_customer").GetValue(null)).Tools : (string)reason[0];
            };

            Assert.Equal("ok 1;", signIn("ends_today", "pw"));
            Assert.StartsWith("Account has expired.", signIn("ended", "pw"));
            Assert.Equal("User name or password is not correct.", signIn("ended", "wrong"));
            // A member from m_Ixbenix_List has no expiration date and signs in with its own
            // password. "pw" fails for a member.
            Assert.Equal("ok 2;", signIn("member", "mpw"));
            Assert.Equal("User name or password is not correct.", signIn("member", "pw"));
            Assert.Equal("User name or password is not correct.", signIn("nobody", "pw"));
        }

        /// <summary>
        /// Polls every 500 ms, seconds × 2 times, so the default gives 20 tries over about ten
        /// seconds. Returns false when time runs out.
        /// </summary>
        static bool WaitFor(Func<bool> done, int seconds = 10)
        {
            for (int i = 0; i < seconds * 2; i++)
            {
                if (done())
                    return true;
                Thread.Sleep(500);
            }
            return false;
        }

        /// <summary>Enter to each window of that title (xdotool, on the display the tests run on).</summary>
        static void PressEnter(string title)
        {
            // xdotool prints one window id per line. RemoveEmptyEntries drops the trailing empty
            // entry, and each key press is waited on before the next.
            Process search = Process.Start(new ProcessStartInfo("xdotool", "search --name \"" + title + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            foreach (string id in search.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                Process.Start(new ProcessStartInfo("xdotool", "key --window " + id + " Return") { UseShellExecute = false }).WaitForExit();
            search.WaitForExit();
        }
    }
}
