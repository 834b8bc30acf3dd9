// Stand-in for Steema TeeChart (Steema.TeeChart): the TChart control and its parts, with the
// members the LogAnalysis forms call. It keeps the series the forms add and paints them plainly:
// a colour grid as coloured cells, bars as bars, lines and volumes as lines.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
    /// <summary>
    /// TeeChart's chart model is imitated here as plain settings objects, with a TChart that draws
    /// them. Only the series list, the axis ranges set by SetMinMax, the header, the panel colour
    /// and mouse clicks on colour-grid cells change what is shown.
    /// </summary>
    public enum AxisLabelStyle { Auto, None, Value, Mark, Text, PointValue }
    public enum ScrollModes { None, Horizontal, Vertical, Both }
    public enum ZoomDirections { Horizontal, Vertical, Both, None }
    public enum LegendStyles { Auto, Series, Values, LastValues, Palette, SeriesGroups }
    public enum LegendTextStyles { Plain, LeftValue, RightValue, LeftPercent, RightPercent, XValue, Value, Percent, XAndValue, XAndPercent }

    public class Title : Shape
    {
        public string[] Lines = new string[0];
        public StringAlignment TextAlign;
        public string Caption = "";
        public string Text
        {
            get { return string.Join(Environment.NewLine, Lines); }
            set { Lines = new string[] { value }; }
        }
    }

    public class AxisTitle : Title
    {
    }

    public class AxisLabels : Shape
    {
        public AxisLabelStyle Style;
        public string ValueFormat = "#,##0.###";
        public bool OnAxis;
        public bool RoundFirstLabel;
    }

    public class TicksPen : ChartPen
    {
        public int Length = 4;
    }

    /// <summary>
    /// Only Minimum and Maximum, once SetMinMax has fixed them, affect drawing. Inverted,
    /// Increment, labels, ticks, grid and titles are stored but ignored, unlike in TeeChart.
    /// </summary>
    public class Axis
    {
        public AxisTitle Title = new AxisTitle();
        public AxisLabels Labels = new AxisLabels();
        public TicksPen Ticks = new TicksPen();
        public TicksPen TicksInner = new TicksPen();
        public TicksPen MinorTicks = new TicksPen();
        public ChartPen Grid = new ChartPen();
        public ChartPen AxisPen = new ChartPen();
        public double Increment;
        public double IncrementOffset;
        public int MaximumOffset;
        public bool Inverted;
        public bool Automatic = true;
        public bool AutomaticMinimum = true;
        public bool AutomaticMaximum = true;
        public double Minimum;
        public double Maximum;

        public void SetMinMax(double min, double max)
        {
            Automatic = false;
            AutomaticMinimum = false;
            AutomaticMaximum = false;
            Minimum = min;
            Maximum = max;
        }
    }

    public class Axes
    {
        public Axis Left = new Axis();
        public Axis Right = new Axis();
        public Axis Top = new Axis();
        public Axis Bottom = new Axis();
        public Axis Depth = new Axis();
        public Axis DepthTop = new Axis();
        public bool DrawBehind;
    }

    public class Wall : Shape
    {
    }

    public class Walls
    {
        public bool Visible = true;
        public Wall Left = new Wall();
        public Wall Right = new Wall();
        public Wall Bottom = new Wall();
        public Wall Back = new Wall();
    }

    public class LegendSymbol
    {
        public bool Continous;
    }

    /// <summary>
    /// The legend, walls, footers and 3D view are never drawn here, though TeeChart draws them when
    /// they are visible.
    /// </summary>
    public class Legend : Shape
    {
        public LegendStyles LegendStyle;
        public LegendTextStyles TextStyle;
        public Title Title = new Title();
        public LegendSymbol Symbol = new LegendSymbol();
        public bool FontSeriesColor;
        public bool CurrentPage = true;
    }

    public class TeePanel : Shape
    {
        public double MarginTop;
        public double MarginBottom;
        public double MarginLeft;
        public double MarginRight;
    }

    public class Aspect
    {
        public bool View3D = true;
        public TextRenderingHint TextRenderingHint;
        public SmoothingMode SmoothingMode;
    }

    public class Zoom
    {
        public ZoomDirections Direction = ZoomDirections.Both;
        public bool Allow = true;
    }

    public class Scroll
    {
        public ScrollModes Allow = ScrollModes.Both;
    }

    public class Page
    {
        public bool ScaleLastPage = true;
    }

    public class SeriesCollection : List<Series>
    {
        internal TChart chart;

        public new void Add(Series s)
        {
            s.Chart = chart;
            base.Add(s);
            chart.Invalidate();
        }
    }

    public class TChart : Control
    {
        public delegate void SeriesEventHandler(object sender, Series s, int valueIndex, MouseEventArgs e);

        public event SeriesEventHandler ClickSeries;
        public event EventHandler Zoomed;

        public Aspect Aspect = new Aspect();
        public Axes Axes = new Axes();
        public Walls Walls = new Walls();
        public TeePanel Panel = new TeePanel();
        public Legend Legend = new Legend();
        public Title Header = new Title();
        public Title SubHeader = new Title();
        public Title Footer = new Title();
        public Title SubFooter = new Title();
        public Page Page = new Page();
        public Scroll Panning = new Scroll();
        public Zoom Zoom = new Zoom();
        public SeriesCollection Series;

        public TChart()
        {
            Series = new SeriesCollection { chart = this };
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        private RectangleF PlotArea()
        {
            return new RectangleF(40, 30, Math.Max(1, Width - 60), Math.Max(1, Height - 60));
        }

        private void Range(Axis axis, bool horizontal, out double min, out double max)
        {
            min = double.MaxValue;
            max = double.MinValue;
            if (!axis.Automatic && !axis.AutomaticMinimum && !axis.AutomaticMaximum && axis.Maximum > axis.Minimum)
            {
                min = axis.Minimum;
                max = axis.Maximum;
                return;
            }
            foreach (Series s in Series)
            {
                if (s.Count == 0) continue;
                ValueList v = horizontal ? s.XValues : (s is ColorGrid ? ((ColorGrid)s).ZValues : s.YValues);
                min = Math.Min(min, v.Minimum);
                max = Math.Max(max, v.Maximum);
                if (s is Bar && !horizontal) min = Math.Min(min, 0);
            }
            if (min > max) { min = 0; max = 1; }
            if (min == max) { min -= 1; max += 1; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Panel.Brush.Color);
            if (Header.Visible && Header.Lines.Length > 0)
            {
                using (Font f = new Font(FontFamily.GenericSansSerif, Header.Font.SizeFloat))
                using (SolidBrush b = new SolidBrush(Header.Font.Brush.Color))
                    g.DrawString(Header.Text, f, b, 4, 4);
            }
            RectangleF area = PlotArea();
            double xmin, xmax, ymin, ymax;
            Range(Axes.Bottom, true, out xmin, out xmax);
            Range(Axes.Left, false, out ymin, out ymax);
            g.DrawRectangle(Pens.Gray, area.X, area.Y, area.Width, area.Height);
            using (Font f = new Font(FontFamily.GenericSansSerif, 7F))
            {
                g.DrawString(xmin.ToString("0.##"), f, Brushes.Black, area.Left, area.Bottom + 2);
                g.DrawString(xmax.ToString("0.##"), f, Brushes.Black, area.Right - 30, area.Bottom + 2);
                g.DrawString(ymax.ToString("0.##"), f, Brushes.Black, 0, area.Top);
                g.DrawString(ymin.ToString("0.##"), f, Brushes.Black, 0, area.Bottom - 10);
            }
            foreach (Series s in Series)
            {
                if (s.Count == 0) continue;
                if (s is ColorGrid)
                {
                    DrawGrid(g, area, (ColorGrid)s);
                    continue;
                }
                PointF last = PointF.Empty;
                float barW = Math.Max(1f, area.Width / (s.Count * 2f));
                for (int i = 0; i < s.Count; i++)
                {
                    float px = area.Left + (float)((s.XValues[i] - xmin) / (xmax - xmin) * area.Width);
                    float py = area.Bottom - (float)((s.YValues[i] - ymin) / (ymax - ymin) * area.Height);
                    Color c = s.ColorEach || s.Colors[i] != Color.Empty ? (s.Colors[i] == Color.Empty ? s.Color : s.Colors[i]) : s.Color;
                    if (s is Bar)
                    {
                        float zero = area.Bottom - (float)((Math.Max(0, ymin) - ymin) / (ymax - ymin) * area.Height);
                        using (SolidBrush b = new SolidBrush(c))
                            g.FillRectangle(b, px - barW / 2, Math.Min(py, zero), barW, Math.Abs(zero - py));
                    }
                    else
                    {
                        if (i > 0)
                            using (Pen p = new Pen(c))
                                g.DrawLine(p, last, new PointF(px, py));
                    }
                    last = new PointF(px, py);
                }
            }
        }

        private void DrawGrid(Graphics g, RectangleF area, ColorGrid s)
        {
            double xmin = s.XValues.Minimum, xmax = s.XValues.Maximum;
            double zmin = s.ZValues.Minimum, zmax = s.ZValues.Maximum;
            double vmin = s.UsePaletteMin ? s.PaletteMin : s.YValues.Minimum;
            double vmax = s.PaletteSteps > 0 && s.PaletteStep > 0 ? vmin + s.PaletteStep * s.PaletteSteps : s.YValues.Maximum;
            if (vmax <= vmin) vmax = vmin + 1;
            float cw = area.Width / (float)(xmax - xmin + 1);
            float ch = area.Height / (float)(zmax - zmin + 1);
            using (Font f = new Font(FontFamily.GenericSansSerif, 7F))
            {
                for (int i = 0; i < s.Count; i++)
                {
                    // The series palette settings are not used: the colour runs from blue to red
                    // by t. For example, t=0 gives (0,0,255), t=0.5 gives (127,255,127) and t=1
                    // gives (255,0,0). The cells also ignore the axes' SetMinMax ranges.
                    double t = Math.Max(0, Math.Min(1, (s.YValues[i] - vmin) / (vmax - vmin)));
                    Color c = Color.FromArgb((int)(255 * t), (int)(255 * (1 - Math.Abs(2 * t - 1))), (int)(255 * (1 - t)));
                    float px = area.Left + (float)(s.XValues[i] - xmin) * cw;
                    // The lowest Z row is drawn at the top of the plot. TeeChart's left axis puts
                    // its minimum at the bottom unless the axis is inverted.
                    float py = area.Top + (float)(s.ZValues[i] - zmin) * ch;
                    using (SolidBrush b = new SolidBrush(c))
                        g.FillRectangle(b, px, py, cw, ch);
                    if (cw > 24 && ch > 10)
                        g.DrawString(s.YValues[i].ToString(s.ValueFormat), f, Brushes.Black, px + 1, py + 1);
                }
            }
        }

        /// <summary>
        /// TeeChart raises ClickSeries for a point of any series under the mouse. Here only
        /// colour-grid cells are hit-tested, and a click elsewhere raises nothing.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (ClickSeries == null) return;
            RectangleF area = PlotArea();
            foreach (Series s in Series)
            {
                ColorGrid grid = s as ColorGrid;
                if (grid == null || grid.Count == 0) continue;
                double xmin = grid.XValues.Minimum, xmax = grid.XValues.Maximum;
                double zmin = grid.ZValues.Minimum, zmax = grid.ZValues.Maximum;
                double x = xmin + Math.Floor((e.X - area.Left) / (area.Width / (xmax - xmin + 1)));
                double z = zmin + Math.Floor((e.Y - area.Top) / (area.Height / (zmax - zmin + 1)));
                for (int i = 0; i < grid.Count; i++)
                {
                    if (grid.XValues[i] == x && grid.ZValues[i] == z)
                    {
                        ClickSeries(this, grid, i, e);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// TeeChart raises Zoomed after the user drags out a zoom rectangle. Here it fires on any
        /// double-click, and the axes are never zoomed.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (Zoomed != null) Zoomed(this, EventArgs.Empty);
        }
    }
}
