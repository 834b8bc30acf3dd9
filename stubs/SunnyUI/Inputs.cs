// Stand-in for Sunny.UI (not to be had): the input controls, styles, tooltip and page dialogs the
// ITS_Studio forms use, each on the matching WinForms control.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Sunny.UI
{
    /// <summary>
    /// Sunny.UI's input controls are imitated here on the matching WinForms controls: check boxes,
    /// switch, combo box, text box, double up-down, tab controls, stopwatch and tooltip. Each class
    /// keeps Sunny's member names, so designer code that sets them still compiles and runs.
    /// Sunny-style ValueChanged events are raised from the base control's own change events and
    /// carry the new value.
    /// </summary>
    public enum UIStyle { Custom, Blue, Green, Orange, Red, Gray, Purple, LayuiGreen, LayuiRed, LayuiOrange, DarkBlue, Black, White }

    public enum UIDropDownStyle { DropDown, DropDownList }

    public enum UIMenuStyle { Custom, Black, White }

    /// <summary>Sunny's named colours.</summary>
    public static class UIColor
    {
        public static readonly Color Blue = Color.FromArgb(80, 160, 255);
        public static readonly Color Green = Color.FromArgb(110, 190, 40);
        public static readonly Color Orange = Color.FromArgb(220, 155, 40);
        public static readonly Color Red = Color.FromArgb(230, 80, 80);
        public static readonly Color Gray = Color.FromArgb(140, 140, 140);
    }

    /// <summary>Members of Sunny's drop-down base (cast to by the designer code).</summary>
    public interface UIDropControl : UIUserControl
    {
        UIDropDownStyle DropDownStyle { get; set; }
        string Watermark { get; set; }
    }

    /// <summary>A check box; Sunny's ValueChanged carries the new state.</summary>
    public class UICheckBox : CheckBox, UIControl
    {
        /// <summary>
        /// Style, the Fill, Rect and Symbol colours, Radius and Symbol are only stored, and nothing
        /// paints with them. In Sunny.UI they restyle the control, so changing them here has no
        /// visible effect. The same holds for the matching properties of the other classes in this
        /// file.
        /// </summary>
        public Color CheckBoxColor { get; set; }
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public Color FillHoverColor { get; set; }
        public Color FillPressColor { get; set; }
        public Color FillSelectedColor { get; set; }
        public Color RectHoverColor { get; set; }
        public Color RectPressColor { get; set; }
        public Color RectSelectedColor { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string TagString { get; set; }
        public int Radius { get; set; }
        public int Symbol { get; set; }
        public Color SymbolColor { get; set; }
        public delegate void OnValueChanged(object sender, bool value);
        public event OnValueChanged ValueChanged;
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ValueChanged?.Invoke(this, Checked);
        }
    }

    /// <summary>An on/off switch: a push-like check box showing ActiveText or InActiveText.</summary>
    public class UISwitch : CheckBox, UIControl
    {
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public Color FillHoverColor { get; set; }
        public Color FillPressColor { get; set; }
        public Color FillSelectedColor { get; set; }
        public Color RectHoverColor { get; set; }
        public Color RectPressColor { get; set; }
        public Color RectSelectedColor { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string TagString { get; set; }
        public int Radius { get; set; }
        public int Symbol { get; set; }
        public Color SymbolColor { get; set; }
        public Color ActiveColor { get; set; }
        public Color InActiveColor { get; set; }
        private string activeText = "Open", inActiveText = "Close";
        public string ActiveText { get { return activeText; } set { activeText = value; ShowState(); } }
        public string InActiveText { get { return inActiveText; } set { inActiveText = value; ShowState(); } }
        public delegate void OnValueChanged(object sender, bool value);
        public event OnValueChanged ValueChanged;
        public event EventHandler ActiveChanged;
        /// <summary>
        /// Sunny.UI draws a sliding on/off switch. Here the control is a push-style button whose
        /// text names the state, and ActiveColor and InActiveColor are never drawn.
        /// </summary>
        public UISwitch() { Appearance = Appearance.Button; TextAlign = ContentAlignment.MiddleCenter; ShowState(); }
        public bool Active { get { return Checked; } set { Checked = value; } }
        private void ShowState() { Text = Checked ? activeText : inActiveText; }
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            ShowState();
            ActiveChanged?.Invoke(this, e);
            ValueChanged?.Invoke(this, Checked);
        }
    }

    /// <summary>A combo box with Sunny's drop-down style names.</summary>
    public class UIComboBox : ComboBox, UIDropControl
    {
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public Color FillHoverColor { get; set; }
        public Color FillPressColor { get; set; }
        public Color FillSelectedColor { get; set; }
        public Color RectHoverColor { get; set; }
        public Color RectPressColor { get; set; }
        public Color RectSelectedColor { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string TagString { get; set; }
        public int Radius { get; set; }
        public int Symbol { get; set; }
        public Color SymbolColor { get; set; }
        /// <summary>
        /// Watermark and the Item colours are only stored. Unlike Sunny.UI, no hint text is shown
        /// in an empty box and no item colouring is drawn.
        /// </summary>
        public string Watermark { get; set; }
        public bool AutoScroll { get; set; }
        public Color ItemHoverColor { get; set; }
        public Color ItemRectColor { get; set; }
        public Color ItemSelectBackColor { get; set; }
        public Color ItemSelectForeColor { get; set; }
        public new UIDropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? UIDropDownStyle.DropDownList : UIDropDownStyle.DropDown; }
            set { base.DropDownStyle = value == UIDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }
    }

    /// <summary>Sunny's text box: a panel holding a WinForms text box, with typed value accessors.</summary>
    public class UITextBox : UIPanel
    {
        private readonly TextBox edit = new TextBox { BorderStyle = BorderStyle.FixedSingle, Dock = DockStyle.Fill };
        public UITextBox()
        {
            Height = 29;
            Controls.Add(edit);
            edit.TextChanged += (s, e) => OnTextChanged(e);
            edit.KeyPress += (s, e) => OnKeyPress(e);
            edit.KeyDown += (s, e) => OnKeyDown(e);
            edit.Leave += (s, e) => OnLeave(e);
        }
        public override string Text { get { return edit.Text; } set { edit.Text = value; } }
        public bool ReadOnly { get { return edit.ReadOnly; } set { edit.ReadOnly = value; } }
        public bool Multiline { get { return edit.Multiline; } set { edit.Multiline = value; } }
        public int MaxLength { get { return edit.MaxLength; } set { edit.MaxLength = value; } }
        /// <summary>
        /// In Sunny.UI the watermark is shown as grey hint text while the box is empty. Here
        /// Watermark and its colours are only stored and nothing is displayed.
        /// </summary>
        public string Watermark { get; set; }
        public Color WatermarkColor { get; set; }
        public Color WatermarkActiveColor { get; set; }
        public void AppendText(string text) { edit.AppendText(text); }
        public void Clear() { edit.Clear(); }
        public double DoubleValue
        {
            get { double d; return double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; }
            set { Text = value.ToString(CultureInfo.InvariantCulture); }
        }
        public int IntValue
        {
            get { int i; return int.TryParse(Text, out i) ? i : 0; }
            set { Text = value.ToString(); }
        }
    }

    /// <summary>An up-down box holding a double; Sunny's ValueChanged carries the new value.</summary>
    public class UIDoubleUpDown : NumericUpDown, UIUserControl
    {
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public Color FillHoverColor { get; set; }
        public Color FillPressColor { get; set; }
        public Color FillSelectedColor { get; set; }
        public Color RectHoverColor { get; set; }
        public Color RectPressColor { get; set; }
        public Color RectSelectedColor { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string TagString { get; set; }
        public int Radius { get; set; }
        public int Symbol { get; set; }
        public Color SymbolColor { get; set; }
        public bool ShowText { get; set; }
        public string Watermark { get; set; }
        public int MaxLength { get; set; }
        public Color ButtonFillColor { get; set; }
        public Color ButtonFillHoverColor { get; set; }
        public Color ButtonFillPressColor { get; set; }
        public Color ButtonRectColor { get; set; }
        public Color ButtonRectHoverColor { get; set; }
        public Color ButtonRectPressColor { get; set; }
        public int ButtonSymbol { get; set; }
        public Color ScrollBarColor { get; set; }
        public delegate void OnValueChanged(object sender, double value);
        public new event OnValueChanged ValueChanged;
        public UIDoubleUpDown()
        {
            base.Minimum = decimal.MinValue / 10; base.Maximum = decimal.MaxValue / 10; base.DecimalPlaces = 1;
            base.ValueChanged += (s, e) => ValueChanged?.Invoke(this, Value);
        }
        public new double Value { get { return (double)base.Value; } set { base.Value = (decimal)value; } }
        public new double Minimum { get { return (double)base.Minimum; } set { base.Minimum = (decimal)value; } }
        public new double Maximum { get { return (double)base.Maximum; } set { base.Maximum = (decimal)value; } }
        public double Step { get { return (double)Increment; } set { Increment = (decimal)value; } }
        public bool HasMinimum { get; set; }
        public bool HasMaximum { get; set; }
        public bool MinimumEnabled { get; set; }
        public bool MaximumEnabled { get; set; }
    }

    /// <summary>A tab control with Sunny's tab colours.</summary>
    public class UITabControl : TabControl, UIUserControl
    {
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public Color FillHoverColor { get; set; }
        public Color FillPressColor { get; set; }
        public Color FillSelectedColor { get; set; }
        public Color RectHoverColor { get; set; }
        public Color RectPressColor { get; set; }
        public Color RectSelectedColor { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string TagString { get; set; }
        public int Radius { get; set; }
        public int Symbol { get; set; }
        public Color SymbolColor { get; set; }
        public bool AutoScroll { get; set; }
        public UIMenuStyle MenuStyle { get; set; }
        public Color TabBackColor { get; set; }
        public Color TabSelectedColor { get; set; }
        public Color TabSelectedForeColor { get; set; }
        public Color TabSelectedHighColor { get; set; }
        public Color TabUnSelectedForeColor { get; set; }
        public object Frame { get; set; }
        public string MainPage { get; set; }
    }

    /// <summary>Sunny's side-menu tab control: the tabs stand on the left.</summary>
    public class UITabControlMenu : UITabControl
    {
        public UITabControlMenu() { Alignment = TabAlignment.Left; }
    }

    /// <summary>A running mm:ss / hh:mm:ss clock shown as text.</summary>
    public class UILedStopwatch : Label, UIControl
    {
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public Color FillHoverColor { get; set; }
        public Color FillPressColor { get; set; }
        public Color FillSelectedColor { get; set; }
        public Color RectHoverColor { get; set; }
        public Color RectPressColor { get; set; }
        public Color RectSelectedColor { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string TagString { get; set; }
        public int Radius { get; set; }
        public int Symbol { get; set; }
        public Color SymbolColor { get; set; }
        public enum TimeShowType { mmss, hhmmss }
        public TimeShowType ShowType { get; set; }
        public event EventHandler TimerTick;
        private readonly Timer timer = new Timer { Interval = 100 };
        private DateTime start;
        private TimeSpan kept = TimeSpan.Zero;
        public UILedStopwatch() { timer.Tick += (s, e) => { ShowTime(); TimerTick?.Invoke(this, e); }; ShowTime(); }
        public bool Active { get { return timer.Enabled; } set { if (value) Start(); else Stop(); } }
        public TimeSpan TimeSpan { get { return timer.Enabled ? kept + (DateTime.Now - start) : kept; } }
        public void Start() { if (!timer.Enabled) { start = DateTime.Now; timer.Start(); } }
        public void Stop() { if (timer.Enabled) { kept = TimeSpan; timer.Stop(); ShowTime(); } }
        public void Reset() { kept = TimeSpan.Zero; start = DateTime.Now; ShowTime(); }
        /// <summary>
        /// Sunny.UI paints the time as LED dots, but here it is the label's plain text. For
        /// example, 3725 s gives "62:05" in mmss (62 whole minutes, 5 s) and "01:02:05" in hhmmss.
        /// </summary>
        private void ShowTime()
        {
            TimeSpan t = TimeSpan;
            Text = ShowType == TimeShowType.mmss ? string.Format("{0:D2}:{1:D2}", (int)t.TotalMinutes, t.Seconds) : string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }
    }

    /// <summary>A tooltip whose tip can carry a title (symbol, size and colour are kept plain).</summary>
    public class UIToolTip : ToolTip
    {
        public UIToolTip() { }
        public UIToolTip(System.ComponentModel.IContainer cont) : base(cont) { }
        public void SetToolTip(Control control, string description, string title)
        {
            SetToolTip(control, string.IsNullOrEmpty(title) ? description : title + "\n" + description);
        }
        public void SetToolTip(Control control, string description, string title, int symbol, int symbolSize, Color symbolColor)
        {
            SetToolTip(control, description, title);
        }
    }
}
