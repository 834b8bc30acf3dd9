// Stand-in for Sunny.UI (not to be had): the plain controls the ITS_Studio forms use, each the
// matching WinForms control carrying the Sunny style properties (kept, not drawn).
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    /// <summary>Style members of Sunny's control base (cast to by the designer code).</summary>
    public interface UIControl
    {
        UIStyle Style { get; set; }
        bool StyleCustomMode { get; set; }
        Rectangle ZoomScaleRect { get; set; }
        Color FillColor { get; set; }
        Color FillColor2 { get; set; }
        Color RectColor { get; set; }
        Color FillHoverColor { get; set; }
        Color FillPressColor { get; set; }
        Color FillSelectedColor { get; set; }
        Color RectHoverColor { get; set; }
        Color RectPressColor { get; set; }
        Color RectSelectedColor { get; set; }
        ContentAlignment TextAlignment { get; set; }
        string TagString { get; set; }
        int Radius { get; set; }
        int Symbol { get; set; }
        Color SymbolColor { get; set; }
    }

    /// <summary>Style members of Sunny's user-control base (cast to by the designer code).</summary>
    public interface UIUserControl : UIControl
    {
        bool AutoScroll { get; set; }
    }

    public class UILabel : Label, UIControl
    {
        public Color MarkColor { get; set; }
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
    }

    /// <summary>
    /// Being a Label, this stub shows only its Text and draws no line, unlike Sunny's UILine, which
    /// draws a separator line.
    /// </summary>
    public class UILine : Label, UIControl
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
        public Color LineColor { get; set; }
    }

    public class UILinkLabel : LinkLabel, UIControl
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
    }

    public class UIButton : Button, UIControl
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
    }

    public class UIPanel : Panel, UIUserControl
    {
        public Color ButtonFillColor { get; set; }
        public Color ButtonFillHoverColor { get; set; }
        public Color ButtonFillPressColor { get; set; }
        public Color ButtonRectColor { get; set; }
        public Color ButtonRectHoverColor { get; set; }
        public Color ButtonRectPressColor { get; set; }
        public int ButtonSymbol { get; set; }
        public Color ScrollBarColor { get; set; }
        public bool ShowText { get; set; }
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
    }

    /// <summary>A panel with its title drawn at the top (Sunny's group box is a panel).</summary>
    public class UIGroupBox : UIPanel
    {
        public UIGroupBox() { Padding = new Padding(3, 20, 3, 3); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(4, 2), ForeColor);
        }
    }

    public class UITableLayoutPanel : TableLayoutPanel, UIUserControl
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
    }

    public class UISplitContainer : SplitContainer, UIUserControl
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
    }

    public class UIProcessBar : ProgressBar, UIControl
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
        public bool ShowValue { get; set; }
    }

}
