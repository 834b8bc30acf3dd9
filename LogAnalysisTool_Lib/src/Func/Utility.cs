/*
 * Gathers window-side helpers: enum lookup by Description text, SendMessage wrappers that take the
 * tool's WM_MSG codes, hotkey registration, and a MessageBox wrapper that can center the box over
 * an owner window. MessageBoxEx keeps its state in static fields. Each Show calls Initialize
 * before MessageBox.Show, and Initialize installs a thread hook only when _owner is set. The hook
 * then centers the box on _owner once and removes itself. Only the three-argument overload assigns
 * _owner, and the value stays for later calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LogAnalysisTool_Lib.Func
{
    public static class Utility
    {
        /// <summary>
        /// The message is passed by ref so a receiver can set its Result before the main form
        /// returns it.
        /// </summary>
        public delegate void MessageReceiver(ref Message msg);

        /// <summary>
        /// Receivers that a form registers for one of the tool's window messages; the main form
        /// hands each such message to its receiver first.
        /// </summary>
        public static Dictionary<WM_MSG, MessageReceiver> mMessageReceiver = new Dictionary<WM_MSG, MessageReceiver>();

        public static string GetDescriptionFromEnumValue(Enum value)
        {
            return EnumTool_LAT.GetEnumDescription(value);
        }

        /// <summary>
        /// The member whose Description equals the text, else the member of that name.
        /// </summary>
        public static T GetEnumValueFromDescription<T>(string description)
        {
            // The public static fields of an enum type are exactly its members, so this walks them
            // in declaration order and the first match wins.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                // A member matches either by its Description or by its own name. For example, a
                // member OpenTest marked [Description("Open Test")] is found by "Open Test" and by
                // "OpenTest".
                if ((attribute != null && attribute.Description == description) || field.Name == description)
                    return (T)field.GetValue(null);
            }
            // Neither a description nor a name matched, so the text maps to no member of T.
            throw new ArgumentException(string.Format("Not found.{0}", description));
        }
    }

    public static class Win32API
    {
        /// <summary>
        /// Sequential layout with a Unicode charset marshals the string field as a wide-character
        /// string. Passed by ref, the receiving window gets a pointer to that block in lParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct My_lParam
        {
            public string s;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref My_lParam lParam);

        /// <summary>
        /// The tool's message codes are an enum, so these overloads only cast to the int that
        /// user32 expects.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, WM_MSG Msg, IntPtr wParam, IntPtr lParam)
        {
            return SendMessage(hWnd, (int)Msg, wParam, lParam);
        }

        public static IntPtr SendMessage(IntPtr hWnd, WM_MSG Msg, IntPtr wParam, ref My_lParam lParam)
        {
            return SendMessage(hWnd, (int)Msg, wParam, ref lParam);
        }

        public static string Str_To_Unicode(string inStr)
        {
            return _StringTool.Str_To_Unicode(inStr);
        }

        public static string Unicode_To_Str(string inStr)
        {
            return _StringTool.Unicode_To_Str(inStr);
        }
    }

    public class HotKey
    {
        /// <summary>
        /// The message Windows posts to hWnd when a hotkey registered with RegisterHotKey is
        /// pressed. Its wParam carries the id given at registration.
        /// </summary>
        public const int WM_HOTKEY = 0x0312;

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// The values are bit flags that can be combined, so Ctrl | Shift gives 6.
        /// </summary>
        [FlagsAttribute]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Ctrl = 2,
            Shift = 4,
            WindowsKey = 8
        }
    }

    public class MessageBoxEx
    {
        /// <summary>
        /// The field order mirrors the native CWPRETSTRUCT so Marshal.PtrToStructure can read the
        /// hook's lParam directly.
        /// </summary>
        private struct CWPRETSTRUCT
        {
            public IntPtr lResult;
            public IntPtr lParam;
            public IntPtr wParam;
            public uint message;
            public IntPtr hwnd;
        }

        enum CbtHookAction : int
        {
            HCBT_MOVESIZE = 0,
            HCBT_MINMAX = 1,
            HCBT_QS = 2,
            HCBT_CREATEWND = 3,
            HCBT_DESTROYWND = 4,
            HCBT_ACTIVATE = 5,
            HCBT_CLICKSKIPPED = 6,
            HCBT_KEYSKIPPED = 7,
            HCBT_SYSCOMMAND = 8,
            HCBT_SETFOCUS = 9
        }

        /// <summary>
        /// This signature must match what user32 calls, because MessageBoxHookProc is handed to
        /// SetWindowsHookEx through this delegate type.
        /// </summary>
        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, ref Rectangle lpRect);

        [DllImport("user32.dll")]
        private static extern int MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
        [DllImport("user32.dll")]
        private static extern int UnhookWindowsHookEx(IntPtr idHook);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Hook type whose procedure runs after a window procedure has handled a message.
        /// </summary>
        private const int WH_CALLWNDPROCRET = 12;
        private static IWin32Window _owner;
        /// <summary>
        /// The delegate is held in a static field so it stays reachable while native code keeps a
        /// pointer to it.
        /// </summary>
        private static HookProc _hookProc;

        static IntPtr _hHook;

        static MessageBoxEx()
        {
            // The delegate is created once here and reused by every Initialize call.
            _hookProc = new HookProc(MessageBoxHookProc);
            _hHook = IntPtr.Zero;
        }

        private static void Initialize(IWin32Window owner = null)
        {
            // The hook is installed only when a static owner exists, because CenterWindow needs
            // its handle. The hook is limited to the current thread, which is the thread that
            // MessageBox.Show runs on.
            if (_owner != null)
            {
                _hHook = SetWindowsHookEx(WH_CALLWNDPROCRET, _hookProc,
                                          IntPtr.Zero, AppDomain.GetCurrentThreadId());
            }
            else
            {
                _hHook = IntPtr.Zero;
            }
        }

        private static IntPtr MessageBoxHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // A negative code must be handed on untouched, as the hook contract requires.
            if (nCode < 0)
            {
                return CallNextHookEx(_hHook, nCode, wParam, lParam);
            }

            CWPRETSTRUCT msg = (CWPRETSTRUCT)Marshal.PtrToStructure(
                lParam, typeof(CWPRETSTRUCT));
            // The handle is copied before the finally block zeroes _hHook, so CallNextHookEx below
            // still receives the installed hook.
            IntPtr hook = _hHook;

            // Only a message whose number equals the HCBT_ACTIVATE value triggers centering. The
            // hook is then removed in every case, even if centering throws, so each installation
            // acts once.
            if (msg.message == (int)CbtHookAction.HCBT_ACTIVATE)
            {
                try
                {
                    CenterWindow(msg.hwnd);
                }
                finally
                {
                    UnhookWindowsHookEx(_hHook);
                    _hHook = IntPtr.Zero;
                }
            }

            return CallNextHookEx(hook, nCode, wParam, lParam);
        }

        private static void CenterWindow(IntPtr hChildWnd)
        {
            Rectangle recChild = new Rectangle(0, 0, 0, 0);
            // GetWindowRect writes a native RECT (left, top, right, bottom) over the four ints of
            // Rectangle, so Width holds right and Height holds bottom.
            bool success = GetWindowRect(hChildWnd, ref recChild);

            // The real size is therefore right minus left. For a box at left 100, top 50, right
            // 500, bottom 350, width is 400 and height is 300.
            int width = recChild.Width - recChild.X;
            int height = recChild.Height - recChild.Y;

            Rectangle recParent = new Rectangle(0, 0, 0, 0);
            success = GetWindowRect(_owner.Handle, ref recParent);

            Point ptCenter = new Point(0, 0);
            // The owner's center is computed the same way. An owner spanning 0..1000 across and
            // 0..800 down gives a center of (500, 400).
            ptCenter.X = recParent.X + ((recParent.Width - recParent.X) / 2);
            ptCenter.Y = recParent.Y + ((recParent.Height - recParent.Y) / 2);


            Point ptStart = new Point(0, 0);
            // This gives the top-left corner that centers the box. Continuing the example, it is
            // (500 - 200, 400 - 150) = (300, 250).
            ptStart.X = (ptCenter.X - (width / 2));
            ptStart.Y = (ptCenter.Y - (height / 2));

            // The start is clamped at 0 so a box larger than its owner does not begin off the left
            // or top edge of the screen.
            ptStart.X = (ptStart.X < 0) ? 0 : ptStart.X;
            ptStart.Y = (ptStart.Y < 0) ? 0 : ptStart.Y;

            // The size is passed back unchanged, so the box is only moved. With bRepaint false, no
            // repaint is requested for the move.
            int result = MoveWindow(hChildWnd, ptStart.X, ptStart.Y, width, height, false);
        }

        public static DialogResult Show(string text)
        {
            // With no owner argument, centering happens only if an earlier three-argument call
            // left _owner set.
            Initialize();
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption)
        {
            Initialize();
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            // In an MDI application the active child is chosen, so the box centers over the
            // document window rather than the frame.
            Form activeForm = Form.ActiveForm;
            _owner = activeForm.IsMdiContainer ? activeForm.ActiveMdiChild : activeForm;

            Initialize();
            return MessageBox.Show(text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Initialize();
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defButton)
        {
            Initialize();
            return MessageBox.Show(text, caption, buttons, icon, defButton);
        }

        public static DialogResult Show(string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defButton, MessageBoxOptions options)
        {
            Initialize();
            return MessageBox.Show(text, caption, buttons, icon, defButton, options);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            // The owner argument is passed to MessageBox.Show. The hook still depends only on the
            // static _owner.
            Initialize(owner);
            return MessageBox.Show(owner, text);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            Initialize(owner);
            return MessageBox.Show(owner, text, caption);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption,
            MessageBoxButtons buttons)
        {
            Initialize(owner);
            return MessageBox.Show(owner, text, caption, buttons);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Initialize(owner);
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defButton)
        {
            Initialize(owner);
            return MessageBox.Show(owner, text, caption, buttons, icon, defButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defButton, MessageBoxOptions options)
        {
            Initialize(owner);
            return MessageBox.Show(owner, text, caption, buttons, icon, defButton, options);
        }
    }
}
