// Stand-in for Steema TeeChart (Steema.TeeChart.Drawing): the look properties of the chart parts.
// They only hold the values the forms set; TChart draws with Brush.Color and Pen.Color.
using System.Drawing;

namespace Steema.TeeChart.Drawing
{
    public enum BevelStyles { None, Lowered, Raised }

    public enum TextShapeStyle { Rectangle, RoundRectangle }

    public class Gradient
    {
        public Color StartColor;
        public Color EndColor;
        public Color MiddleColor;
        public float SigmaFocus;
        public float SigmaScale;
        public bool Visible;
        public bool UseMiddle;
        public int Transparency;
    }

    public class ChartBrush
    {
        public Color Color = Color.White;
        public bool Visible = true;
        public bool Solid = true;
        public Gradient Gradient = new Gradient();
    }

    public class ChartPen
    {
        public Color Color = Color.Black;
        public bool Visible = true;
        public int Width = 1;
        public System.Drawing.Drawing2D.DashStyle Style;
    }

    public class Shadow
    {
        public int Width;
        public int Height;
        public bool Visible;
        public ChartBrush Brush = new ChartBrush();
    }

    public class ChartFont
    {
        public string Name = "Arial";
        public int Size = 8;
        public float SizeFloat = 8F;
        public bool Bold;
        public ChartBrush Brush = new ChartBrush { Color = Color.Black };
        public Shadow Shadow = new Shadow();
    }

    public class Bevel
    {
        public Color ColorOne;
        public Color ColorTwo;
        public string StringColorOne;
        public string StringColorTwo;
        public BevelStyles Outer;
        public BevelStyles Inner;
    }

    /// <summary>
    /// A framed part of the chart (title, legend, panel, wall, axis labels).
    /// </summary>
    public class Shape
    {
        public Bevel Bevel = new Bevel();
        public ChartBrush Brush = new ChartBrush();
        public ChartPen Pen = new ChartPen();
        public Shadow Shadow = new Shadow();
        public ChartFont Font = new ChartFont();
        public bool Visible = true;
        public bool Transparent;
        public TextShapeStyle ShapeStyle;
        public int BorderRound;
    }
}
