using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonExt;
using Xunit;

namespace ITS_Studio.Tests
{
    /// <summary>
    /// The program's folder for one test: a fresh folder that ITS_Directory (Config\...) and the
    /// current directory point at, as when the tool runs from its own folder, with the test data
    /// laid out under the tool's names. Also the helpers that click as a user does.
    /// </summary>
    static class Site
    {
        public static readonly string DataDir = Path.Combine(Path.GetDirectoryName(typeof(Site).Assembly.Location), "Data");

        public static string NewRunFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "its_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            // The tool's folder is the test host's here: its paths are pointed at the run folder.
            string old = ITS_Directory.Tool_CurrentDirectory;
            foreach (FieldInfo f in typeof(ITS_Directory).GetFields(BindingFlags.Static | BindingFlags.Public).Where(f => f.FieldType == typeof(string)))
                f.SetValue(null, ((string)f.GetValue(null)).Replace(old, dir));
            Environment.CurrentDirectory = dir;
            File.Copy(Path.Combine(DataDir, "FuncGen.xml"), dir + "Config\\FuncGen.xml");
            File.Copy(Path.Combine(DataDir, "Profile.ini"), dir + "Profile.ini");
            File.Copy(Path.Combine(DataDir, "ChargeCurve.xml"), dir + "Config\\ChargeCurve.xml");
            File.Copy(Path.Combine(DataDir, "AnalyzerSetting.ini"), dir + "config\\AnalyzerSetting.ini");
            File.Copy(Path.Combine(DataDir, "AnalyzerSetting.ini"), dir + "Config\\AnalyzerSetting.ini");
            return dir;
        }

        public static T F<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        public static void Pump(double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pumps the window messages until the condition holds (true) or the time is up (false).
        /// </summary>
        public static bool WaitFor(Func<bool> condition, double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control sub in All(child))
                    yield return sub;
            }
        }

        /// <summary>
        /// Runs the action while a timer answers what it opens: a file dialog gets the path, a
        /// message box is confirmed (its first button) and its text kept.
        /// </summary>
        public static List<string> Answering(Action action, string path = null)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        shown.Add(string.Join(" ", All(open).Select(c => c.Text)) + " " + open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(open));
                        ((Button[])open.GetType().GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open))[0].PerformClick();
                    }
                    else if (open.GetType().Name == "DialogForm" && path != null)
                    {
                        ComboBox name = All(open).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox));
                        name.Text = path;
                        path = null;
                        All(open).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            return shown;
        }

        /// <summary>
        /// Clicks the button (its handler, as the button does), answering what it opens.
        /// </summary>
        public static List<string> Click(Form form, string button, string path = null, string handlerName = null)
        {
            object sender = form.GetType().GetField(button, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
            MethodInfo handler = form.GetType().GetMethod(handlerName ?? button + "_Click", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return Answering(() =>
            {
                try
                {
                    handler.Invoke(form, new object[] { sender, EventArgs.Empty });
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }, path);
        }

        /// <summary>
        /// The main window as the program starts it (Program.Main's window), shown and connected.
        /// </summary>
        public static ITS_Tool StartMainWindow(string profile = "")
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                open.Dispose();
            ITS_Tool main = new ITS_Tool(profile);
            main.Show();
            Application.DoEvents();
            return main;
        }
    }
}
