// Test helper for Windows_Download_ITS: a user at the keyboard.
// usage: FormDriver.exe <Windows_Download_ITS.exe> [key=value ...] -- [program args]
//   signin=name:pw[,name:pw]  answers for the successive sign-in dialogs (then Cancel)
//   tools=a;b                 tools ticked in the tool selection     folder=DIR   OpenFileDialog answer
//   main=confirm|download     button pressed once the main window is up
//   toupdate=update|later     continue=yes|no     ping=set|cancel
//   cancel_after=TEXT         presses the main window's Cancel once its log shows TEXT
// It prints what the program shows: "BOX <text>", "MSGBOX <text>", "LOG <main window log>".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs the program under test in a second AppDomain and plays the user there, answering each
/// dialog it opens according to key=value options. Main builds that domain, creates a FormDriver
/// inside it through a cross-domain proxy, calls Start, and then runs the program's Main on the
/// same thread until it returns. Start parses the options and launches a background Watch thread
/// that polls the open forms every 300 ms. For each newly visible form, Watch queues Answer on that
/// form's own thread, and for the main window it queues PrintLog. Answer and PrintLog read and
/// press private controls through reflection, and everything they report goes to standard output as
/// tagged lines.
/// </summary>
public class FormDriver : MarshalByRefObject
{
    static int Main(string[] argv)
    {
        int sep = Array.IndexOf(argv, "--");
        // Options are the arguments between the exe path and "--". For example, with argv [exe,
        // a=1, b=2, --, x], sep is 3, so Take(2) yields a=1 and b=2, and args is [x]. Without
        // "--", every argument after the exe is an option.
        string[] opts = argv.Skip(1).Take((sep < 0 ? argv.Length : sep) - 1).ToArray();
        string[] args = sep < 0 ? new string[0] : argv.Skip(sep + 1).ToArray();
        string exe = System.IO.Path.GetFullPath(argv[0]);
        AppDomainSetup setup = new AppDomainSetup();
        // The new domain's base folder and config file are the program's own, so it resolves its
        // assemblies and settings as if it had been started directly.
        setup.ApplicationBase = System.IO.Path.GetDirectoryName(exe) + System.IO.Path.DirectorySeparatorChar;
        setup.ConfigurationFile = exe + ".config";
        AppDomain domain = AppDomain.CreateDomain("Windows_Download_ITS", null, setup);
        // FormDriver derives from MarshalByRefObject, so driver is a proxy. Start and the Watch
        // thread therefore run inside the new domain and see that domain's Application.OpenForms.
        FormDriver driver = (FormDriver)domain.CreateInstanceFromAndUnwrap(typeof(FormDriver).Assembly.Location, typeof(FormDriver).FullName);
        driver.Start(opts);
        // ExecuteAssembly blocks until the program's Main returns, and its exit code becomes this
        // process's exit code.
        int rc = domain.ExecuteAssembly(exe, args);
        Console.WriteLine("END " + rc);
        return rc;
    }

    Dictionary<string, string> m_opts = new Dictionary<string, string>();
    Queue<string> m_signins = new Queue<string>();
    HashSet<Form> m_done = new HashSet<Form>();

    public void Start(string[] opts)
    {
        foreach (string o in opts)
        {
            // Each option must contain '='. Without one, IndexOf returns -1 and Substring throws.
            int i = o.IndexOf('=');
            m_opts[o.Substring(0, i)] = o.Substring(i + 1);
        }
        // Controls touched from another thread than their own throw, as under a debugger.
        Control.CheckForIllegalCrossThreadCalls = true;
        // Each comma-separated name:pw entry is consumed by exactly one sign-in dialog, in order.
        foreach (string s in Opt("signin", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            m_signins.Enqueue(s);
        Thread t = new Thread(Watch);
        t.IsBackground = true;
        t.Start();
    }

    string Opt(string key, string def)
    {
        string v;
        return m_opts.TryGetValue(key, out v) ? v : def;
    }

    void Watch()
    {
        while (true)
        {
            Thread.Sleep(300);
            Form[] forms;
            // Enumerating OpenForms can throw if the program opens or closes a form at that
            // moment, so the poll is simply retried on the next tick.
            try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { continue; }
            // Forms that were closed or hidden are forgotten here, so a dialog shown again is
            // answered again.
            m_done.RemoveWhere(f => !forms.Contains(f) || !f.Visible);
            // Every tick queues PrintLog for each main window, so its log is streamed while it
            // runs.
            foreach (Form f in forms.Where(f => f.GetType().Name == "MainFrom" && f.IsHandleCreated))
            {
                Form form = f;
                try { form.BeginInvoke((MethodInvoker)delegate { PrintLog(form); }); }
                catch (Exception) { }
            }
            foreach (Form f in forms)
            {
                if (!f.Visible || !f.IsHandleCreated || m_done.Contains(f))
                    continue;
                // The form is marked before Answer is queued, so the next tick cannot queue it a
                // second time. If BeginInvoke fails, the mark is removed so a later tick tries
                // again.
                m_done.Add(f);
                Form form = f;
                try { form.BeginInvoke((MethodInvoker)delegate { Answer(form); }); }
                catch (Exception) { m_done.Remove(form); }
            }
        }
    }

    static object Get(object o, string field)
    {
        // Reads a field of any visibility by name. A name the type lacks makes GetField return
        // null, and GetValue then throws.
        return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    static void Click(object button)
    {
        // Calls the protected Button.OnClick, which raises the Click event without a mouse
        // message.
        typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
    }

    /// <summary>
    /// Yields every descendant control depth-first, each parent before its children.
    /// </summary>
    static IEnumerable<Control> All(Control c)
    {
        foreach (Control child in c.Controls)
        {
            yield return child;
            foreach (Control g in All(child))
                yield return g;
        }
    }

    /// <summary>
    /// Per log box, the number of lines already printed.
    /// </summary>
    Dictionary<string, int> m_printed = new Dictionary<string, int>();

    // New lines of the main window's two logs, as "LOG <line>".
    void PrintLog(Form form)
    {
        foreach (string box in new[] { "richBox_Log", "rtb_dbg" })
        {
            // Split('\n') leaves any text after the last newline as the final element, and only
            // the complete lines before it are printed. For example, "a\nb\nc" prints a and b and
            // stores 2, and c is printed once its newline arrives.
            string[] lines = ((RichTextBox)Get(form, box)).Text.Split('\n');
            int seen;
            m_printed.TryGetValue(box, out seen);
            for (int i = seen; i < lines.Length - 1; i++)
            {
                Console.WriteLine("LOG " + lines[i].Trim());
                // Each printed line containing the cancel_after text queues a Cancel click, which
                // runs after this PrintLog has returned.
                if (Opt("cancel_after", "") != "" && lines[i].Contains(Opt("cancel_after", "")))
                    form.BeginInvoke((MethodInvoker)delegate { Click(Get(form, "btn_Cancel")); });
            }
            // The count never decreases, so if the box is cleared, new lines are printed only
            // after it grows past the old count.
            m_printed[box] = Math.Max(seen, lines.Length - 1);
        }
        Console.Out.Flush();
    }

    void Answer(Form form)
    {
        string type = form.GetType().Name;
        // Answer runs on the form's own thread, and the dialog's type name selects the reply.
        switch (type)
        {
            case "fm_CustomMessageBox":
                Console.WriteLine("BOX " + ((Label)Get(form, "lb_msg")).Text.Replace("\r\n", " | "));
                Click(Get(form, Opt("continue", "yes") == "yes" ? "btn_ok" : "btn_cancel"));
                break;
            case "MessageBoxForm":
                Console.WriteLine("MSGBOX " + ((string)Get(form, "msgbox_text")).Replace("\r\n", " | "));
                form.Close();
                break;
            case "fm_UserPassword":
                if (m_signins.Count == 0)
                {
                    Console.WriteLine("SIGNIN cancel");
                    Click(Get(form, "btn_cancel"));
                    break;
                }
                // Splitting on only the first ':' lets a password contain ':'. An entry with no
                // ':' leaves no np[1] and throws.
                string[] np = m_signins.Dequeue().Split(new[] { ':' }, 2);
                Console.WriteLine("SIGNIN " + np[0]);
                ((TextBox)Get(form, "tb_name")).Text = np[0];
                ((TextBox)Get(form, "tb_password")).Text = np[1];
                Click(Get(form, "btn_signin"));
                break;
            case "fm_ToolSelection":
                DataGridView dgv = (DataGridView)Get(form, "dgv_tools");
                string[] tools = Opt("tools", "").Split(';');
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    Console.WriteLine("TOOL " + row.Cells["Tool"].Value);
                    // Rows whose Tool name is not in the tools list are unticked, so an empty
                    // tools option ticks none.
                    row.Cells["Select"].Value = tools.Contains((string)row.Cells["Tool"].Value);
                }
                Click(Get(form, "btn_ok"));
                break;
            case "fm_ToUpdate":
                Console.WriteLine("TOUPDATE " + ((Label)Get(form, "lb_msg")).Text.Replace("\r\n", " | "));
                Click(Get(form, Opt("toupdate", "update") == "update" ? "btn_update" : "btn_later"));
                break;
            case "fm_Ping":
                Console.WriteLine("PING " + ((RichTextBox)Get(form, "rtb_ip")).Text);
                Click(Get(form, "btn_ping"));
                // The ping result is read three seconds after pressing Ping, from a separate
                // thread, and the reply is marshalled back to the form's thread.
                new Thread(() =>
                {
                    Thread.Sleep(3000);
                    form.BeginInvoke((MethodInvoker)delegate
                    {
                        Console.WriteLine("PINGRESULT " + ((RichTextBox)Get(form, "rtb_ret")).Text.Replace("\n", " | "));
                        Click(Get(form, Opt("ping", "cancel") == "set" ? "btn_set" : "btn_cancel"));
                    });
                }) { IsBackground = true }.Start();
                break;
            case "DialogForm":
                // The file name box of the file dialog is the plain, editable ComboBox. Only the
                // folder part of the path is meant to be used.
                ComboBox name = All(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = System.IO.Path.Combine(Opt("folder", "/tmp"), "Filename will be ignored");
                Console.WriteLine("FOLDER " + Opt("folder", "/tmp"));
                // The Open button's text may carry the '&' mnemonic marker.
                Click(All(form).OfType<Button>().First(b => b.Text == "Open" || b.Text == "&Open"));
                break;
            case "MainFrom":
                // Prints the log lines still unprinted when the main window closes.
                form.FormClosing += (s, e) => PrintLog(form);
                string main = Opt("main", "");
                if (main != "")
                {
                    Console.WriteLine("MAIN " + main);
                    Click(Get(form, main == "confirm" ? "btn_Confirm" : "btn_download"));
                }
                break;
            // Forms whose type is exactly Form are passed over without output.
            case "Form":
                break;
            default:
                Console.WriteLine("FORM " + type + " " + form.Text);
                break;
        }
        // Standard output is a pipe read by the test, so each answer is flushed at once.
        Console.Out.Flush();
    }
}
