// Stand-in for System.Windows.Forms.DataVisualization.Charting (MS Chart; Mono's copy only throws
// NotImplementedException): the Chart control and its parts with the members the LogAnalysis
// forms call. It keeps the series and points the forms add, works out the axis ranges, views,
// pixel/value conversion and hit tests from them, and paints points, lines and bars plainly.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column, StackedColumn, StackedColumn100, Area, SplineArea, StackedArea, StackedArea100, Pie, Doughnut, Stock, Candlestick, Range, SplineRange, RangeBar, RangeColumn, Radar, Polar, ErrorBar, BoxPlot, Renko, ThreeLineBreak, Kagi, PointAndFigure, Funnel, Pyramid }
    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10 }
    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }
    public enum ChartElementType { Nothing, Title, PlottingArea, Axis, TickMarks, Gridlines, StripLines, AxisLabelImage, AxisLabels, AxisTitle, ScrollBarThumbTracker, ScrollBarSmallDecrement, ScrollBarLargeDecrement, ScrollBarSmallIncrement, ScrollBarLargeIncrement, ScrollBarZoomReset, DataPoint, DataPointLabel, LegendArea, LegendTitle, LegendHeader, LegendItem, Annotation }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum TextOrientation { Auto, Horizontal, Rotated90, Rotated270, Stacked }
    public enum AxisEnabled { Auto, True, False }
    public enum LegendStyle { Column, Row, Table }

    /// <summary>Base of the named chart parts.</summary>
    public class ChartNamedElement
    {
        public string Name { get; set; }
    }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        internal Chart Owner;

        public T this[string name]
        {
            get
            {
                T item = FindByName(name);
                if (item == null)
                    throw new ArgumentException(string.Format("No chart element named '{0}'.", name));
                return item;
            }
        }

        public T FindByName(string name)
        {
            return this.FirstOrDefault(i => i.Name == name);
        }

        public int IndexOf(string name)
        {
            T item = FindByName(name);
            return item == null ? -1 : IndexOf(item);
        }

        /// <summary>
        /// SuspendUpdates does nothing in this stub, so each change made between the two calls
        /// still invalidates the chart; MS Chart holds repaints back until ResumeUpdates.
        /// </summary>
        public void SuspendUpdates() { }
        public void ResumeUpdates() { if (Owner != null) Owner.Invalidate(); }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (Owner != null) Owner.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            if (Owner != null) Owner.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            if (Owner != null) Owner.Invalidate();
        }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        /// <summary>
        /// Unlike ChartAreaCollection, this collection never sets the series' Owner. Points added
        /// to the series later therefore do not repaint the chart in this stub, whereas in MS Chart
        /// adding points redraws the control.
        /// </summary>
        public Series Add(string name)
        {
            Series s = new Series(name);
            Add(s);
            return s;
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        public ChartArea Add(string name)
        {
            ChartArea a = new ChartArea(name);
            Add(a);
            return a;
        }

        protected override void InsertItem(int index, ChartArea item)
        {
            item.Owner = Owner;
            base.InsertItem(index, item);
        }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
    }





    public class Legend : ChartNamedElement
    {
        public bool Enabled { get; set; }
        public StringAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public string Title { get; set; }
        public ElementPosition Position { get; private set; }
        public Legend() { Enabled = true; Position = new ElementPosition(); }
        public Legend(string name) : this() { Name = name; }
    }

    /// <summary>A position in percent of the chart (or of the area for InnerPlotPosition).</summary>
    public class ElementPosition
    {
        private bool m_auto = true;
        private float m_x, m_y, m_w, m_h;
        internal RectangleF AutoValue = new RectangleF(0, 0, 100, 100);

        public bool Auto { get { return m_auto; } set { m_auto = value; } }
        public float X { get { return m_auto ? AutoValue.X : m_x; } set { m_x = value; m_auto = false; } }
        public float Y { get { return m_auto ? AutoValue.Y : m_y; } set { m_y = value; m_auto = false; } }
        public float Width { get { return m_auto ? AutoValue.Width : m_w; } set { m_w = value; m_auto = false; } }
        public float Height { get { return m_auto ? AutoValue.Height : m_h; } set { m_h = value; m_auto = false; } }
        public float Right { get { return X + Width; } }
        public float Bottom { get { return Y + Height; } }
        public RectangleF ToRectangleF() { return new RectangleF(X, Y, Width, Height); }
    }

    public class Grid
    {
        public bool Enabled { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        public double Interval { get; set; }
        public Grid() { Enabled = true; LineColor = Color.Gainsboro; }
    }


    public class LabelStyle
    {
        public bool Enabled { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public string Format { get; set; }
        public double Interval { get; set; }
        public int Angle { get; set; }
        public bool IsEndLabelVisible { get; set; }
        public LabelStyle() { Enabled = true; Format = ""; }
    }

    public class CustomLabel
    {
        public string Text { get; set; }
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public CustomLabel() { Text = ""; }
        /// <summary>
        /// The stub ignores rowIndex and mark; MS Chart keeps them in the label's RowIndex and
        /// LabelMark.
        /// </summary>
        public CustomLabel(double from, double to, string text, int rowIndex, LabelMarkStyle mark) { FromPosition = from; ToPosition = to; Text = text; }
    }

    public enum LabelMarkStyle { None, SideMark, LineSideMark, Box }

    public class CustomLabelsCollection : Collection<CustomLabel>
    {
        public CustomLabel Add(double from, double to, string text)
        {
            CustomLabel l = new CustomLabel(from, to, text, 0, LabelMarkStyle.None);
            Add(l);
            return l;
        }
    }


    /// <summary>The visible part of an axis. NaN view bounds mean the whole axis.</summary>
    public class AxisScaleView
    {
        internal Axis Axis;
        public double Position { get; set; }
        public double Size { get; set; }
        public AxisScaleView() { Position = double.NaN; Size = double.NaN; }

        private bool IsZoomed { get { return !double.IsNaN(Position) && !double.IsNaN(Size); } }
        public double ViewMinimum { get { return IsZoomed ? Position : Axis.Minimum; } }
        public double ViewMaximum { get { return IsZoomed ? Position + Size : Axis.Maximum; } }

        public void Zoom(double viewStart, double viewEnd)
        {
            Position = Math.Min(viewStart, viewEnd);
            Size = Math.Abs(viewEnd - viewStart);
            Axis.Invalidate();
        }

        public void ZoomReset()
        {
            Position = double.NaN;
            Size = double.NaN;
            Axis.Invalidate();
        }

    }

    /// <summary>
    /// An axis. Minimum and Maximum are NaN until set, and then follow the points of the area's
    /// series (with the ends rounded outwards).
    /// </summary>
    public class Axis
    {
        internal ChartArea Area;
        internal bool IsX;
        private double m_min = double.NaN, m_max = double.NaN;

        public string Title { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public AxisEnabled Enabled { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        public Grid MajorGrid { get; private set; }
        public LabelStyle LabelStyle { get; private set; }
        public AxisScaleView ScaleView { get; private set; }
        public CustomLabelsCollection CustomLabels { get; private set; }

        public Axis()
        {
            Title = "";
            MajorGrid = new Grid();
            LabelStyle = new LabelStyle();
            ScaleView = new AxisScaleView { Axis = this };
            CustomLabels = new CustomLabelsCollection();
        }

        public double Minimum
        {
            get { return double.IsNaN(m_min) ? AutoRange().Item1 : m_min; }
            set { m_min = value; Invalidate(); }
        }

        public double Maximum
        {
            get { return double.IsNaN(m_max) ? AutoRange().Item2 : m_max; }
            set { m_max = value; Invalidate(); }
        }

        internal void Invalidate()
        {
            if (Area != null && Area.Owner != null)
                Area.Owner.Invalidate();
        }

        private Tuple<double, double> AutoRange()
        {
            List<double> vals = new List<double>();
            if (Area != null && Area.Owner != null)
            {
                foreach (Series s in Area.Owner.Series)
                {
                    if (!s.Enabled || (s.ChartArea != "" && s.ChartArea != Area.Name && Area.Owner.ChartAreas.IndexOf(Area) != 0))
                        continue;
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        DataPoint p = s.Points[i];
                        if (IsX)
                            vals.Add(s.IsXValueIndexed || (p.XValue == 0 && s.Points.AllX0) ? i + 1 : p.XValue);
                        else
                            vals.AddRange(p.YValues);
                    }
                }
            }
            if (vals.Count == 0)
                return Tuple.Create(0.0, 100.0);
            double min = vals.Min(), max = vals.Max();
            if (!IsX && min > 0)
                min = 0;
            if (IsX)
            {
                min -= 1;
                max += 1;
            }
            if (min == max)
            {
                min -= 1;
                max += 1;
            }
            double step = Math.Pow(10, Math.Floor(Math.Log10(max - min)));
            return Tuple.Create(Math.Floor(min / step) * step, Math.Ceiling(max / step) * step);
        }

        /// <summary>Pixel on the chart for an axis value, from the area's inner plot rectangle.</summary>
        public double ValueToPixelPosition(double axisValue)
        {
            RectangleF r = Area.PlotRectangle();
            double min = ScaleView.ViewMinimum, max = ScaleView.ViewMaximum;
            if (max == min) max = min + 1;
            if (IsX)
                return r.Left + (axisValue - min) / (max - min) * r.Width;
            return r.Bottom - (axisValue - min) / (max - min) * r.Height;
        }

        public double PixelPositionToValue(double position)
        {
            RectangleF r = Area.PlotRectangle();
            double min = ScaleView.ViewMinimum, max = ScaleView.ViewMaximum;
            if (IsX)
                return min + (position - r.Left) / Math.Max(1, r.Width) * (max - min);
            return min + (r.Bottom - position) / Math.Max(1, r.Height) * (max - min);
        }

        public double PositionToValue(double position)
        {
            return ScaleView.ViewMinimum + position / 100.0 * (ScaleView.ViewMaximum - ScaleView.ViewMinimum);
        }


    }



    public class ChartArea : ChartNamedElement
    {
        internal Chart Owner;

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisX2 { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Axis[] Axes { get { return new Axis[] { AxisX, AxisY, AxisX2, AxisY2 }; } }
        public ElementPosition Position { get; private set; }
        public ElementPosition InnerPlotPosition { get; private set; }
        public Color BackColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }

        public ChartArea()
        {
            AxisX = new Axis { Area = this, IsX = true };
            AxisY = new Axis { Area = this };
            AxisX2 = new Axis { Area = this, IsX = true };
            AxisY2 = new Axis { Area = this };
            Position = new ElementPosition();
            InnerPlotPosition = new ElementPosition();
            InnerPlotPosition.AutoValue = new RectangleF(8, 4, 88, 86);
            BackColor = Color.White;
        }

        public ChartArea(string name) : this() { Name = name; }

        public void RecalculateAxesScale() { if (Owner != null) Owner.Invalidate(); }

        /// <summary>The inner plot rectangle in chart pixels.</summary>
        internal RectangleF PlotRectangle()
        {
            Size size = Owner == null ? new Size(100, 100) : Owner.ClientSize;
            RectangleF a = new RectangleF(Position.X * size.Width / 100f, Position.Y * size.Height / 100f, Position.Width * size.Width / 100f, Position.Height * size.Height / 100f);
            return new RectangleF(a.X + InnerPlotPosition.X * a.Width / 100f, a.Y + InnerPlotPosition.Y * a.Height / 100f, InnerPlotPosition.Width * a.Width / 100f, InnerPlotPosition.Height * a.Height / 100f);
        }
    }

    /// <summary>Appearance shared by series and points.</summary>
    public class DataPointCustomProperties : ChartNamedElement
    {
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; }
        public string Label { get; set; }
        public string ToolTip { get; set; }
        public string AxisLabel { get; set; }
        public string LegendText { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        public Font Font { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        private Dictionary<string, string> m_props = new Dictionary<string, string>();
        public string this[string name]
        {
            get { return m_props.ContainsKey(name) ? m_props[name] : null; }
            set { m_props[name] = value; }
        }
        public DataPointCustomProperties()
        {
            Label = ""; ToolTip = ""; AxisLabel = ""; LegendText = "";
            BorderWidth = 1; MarkerSize = 5;
        }
    }

    public class DataPoint : DataPointCustomProperties
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public object Tag { get; set; }

        public DataPoint() { YValues = new double[] { 0 }; }
        public DataPoint(double xValue, double yValue) { XValue = xValue; YValues = new double[] { yValue }; }
        public DataPoint(double xValue, double[] yValues) { XValue = xValue; YValues = yValues; }
        /// <summary>
        /// The series argument is ignored, so the point always starts with a single zero Y value;
        /// MS Chart sizes YValues from the series' Y values per point.
        /// </summary>
        public DataPoint(Series series) : this() { }
        public void SetValueY(params object[] yValue)
        {
            YValues = new double[yValue.Length];
            for (int i = 0; i < yValue.Length; i++)
                YValues[i] = Convert.ToDouble(yValue[i]);
        }


    }

    public class DataPointCollection : Collection<DataPoint>
    {
        internal Series Series;

        internal bool AllX0 { get { return this.All(p => p.XValue == 0); } }



        public int AddY(params double[] yValue)
        {
            Add(new DataPoint(Count + 1, yValue));
            return Count - 1;
        }





        public void SuspendUpdates() { }
        public void ResumeUpdates() { Invalidate(); }

        private void Invalidate()
        {
            if (Series != null && Series.Owner != null)
                Series.Owner.Invalidate();
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Invalidate();
        }
    }

    public class Series : DataPointCustomProperties
    {
        internal Chart Owner;

        public SeriesChartType ChartType { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public bool Enabled { get; set; }
        public bool IsXValueIndexed { get; set; }
        public DataPointCollection Points { get; private set; }
        public object Tag { get; set; }

        public Series()
        {
            Points = new DataPointCollection { Series = this };
            ChartArea = "";
            Legend = "";
            Enabled = true;
            ChartType = SeriesChartType.Column;
        }

        public Series(string name) : this() { Name = name; }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; set; }
        public Series Series { get; set; }
        public int PointIndex { get; set; }
        public ChartArea ChartArea { get; set; }
        public Axis Axis { get; set; }
        public object Object { get; set; }
        public HitTestResult() { PointIndex = -1; }
    }

    public class ToolTipEventArgs : EventArgs
    {
        public int X { get; private set; }
        public int Y { get; private set; }
        public string Text { get; set; }
        public HitTestResult HitTestResult { get; private set; }
        public ToolTipEventArgs(int x, int y, string text, HitTestResult result) { X = x; Y = y; Text = text; HitTestResult = result; }
    }


    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }

    /// <summary>The chart control: it keeps its areas, series, legends and titles and paints them plainly.</summary>
    public class Chart : Control, ISupportInitialize
    {
        private readonly ToolTip m_tip = new ToolTip();
        private string m_lastTip;

        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }
        public LegendCollection Legends { get; private set; }
        public ChartColorPalette Palette { get; set; }
        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public int BorderlineWidth { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public bool IsSoftShadows { get; set; }

        public event EventHandler<ToolTipEventArgs> GetToolTipText;

        public Chart()
        {
            ChartAreas = new ChartAreaCollection { Owner = this };
            Series = new SeriesCollection { Owner = this };
            Legends = new LegendCollection { Owner = this };
            BackColor = Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }
        /// <summary>
        /// DataBind does nothing in this stub, while MS Chart binds its data source here.
        /// </summary>
        public void DataBind() { }


        private ChartArea AreaOf(Series s)
        {
            ChartArea a = ChartAreas.FindByName(s.ChartArea);
            return a ?? (ChartAreas.Count > 0 ? ChartAreas[0] : null);
        }

        private double XOf(Series s, int i)
        {
            return s.IsXValueIndexed || s.Points.AllX0 ? i + 1 : s.Points[i].XValue;
        }

        private PointF PixelOf(ChartArea a, Series s, int i, int y)
        {
            return new PointF((float)a.AxisX.ValueToPixelPosition(XOf(s, i)), (float)a.AxisY.ValueToPixelPosition(s.Points[i].YValues[y]));
        }

        /// <summary>
        /// Only data points, plotting areas and a 20-pixel label strip under each plot are tested.
        /// Legends, titles, gridlines and other elements that MS Chart can report always give
        /// Nothing here.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            HitTestResult r = new HitTestResult();
            for (int n = Series.Count - 1; n >= 0; n--)
            {
                Series s = Series[n];
                ChartArea a = AreaOf(s);
                if (!s.Enabled || a == null)
                    continue;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    PointF p = PixelOf(a, s, i, 0);
                    if (Math.Abs(p.X - x) <= Math.Max(3, s.MarkerSize / 2 + 1) && Math.Abs(p.Y - y) <= Math.Max(3, s.MarkerSize / 2 + 1))
                    {
                        r.ChartElementType = ChartElementType.DataPoint;
                        r.Series = s;
                        r.PointIndex = i;
                        r.ChartArea = a;
                        r.Object = s.Points[i];
                        return r;
                    }
                }
            }
            foreach (ChartArea a in ChartAreas)
            {
                RectangleF plot = a.PlotRectangle();
                if (plot.Contains(x, y))
                {
                    r.ChartElementType = ChartElementType.PlottingArea;
                    r.ChartArea = a;
                    return r;
                }
                if (x >= plot.Left && x <= plot.Right && y > plot.Bottom && y < plot.Bottom + 20)
                {
                    r.ChartElementType = ChartElementType.AxisLabels;
                    r.ChartArea = a;
                    r.Axis = a.AxisX;
                    double v = Math.Round(a.AxisX.PixelPositionToValue(x));
                    r.Object = new CustomLabel(v - 0.5, v + 0.5, v.ToString(), 0, LabelMarkStyle.None);
                    return r;
                }
            }
            return r;
        }

        /// <summary>
        /// The stub runs the normal hit test and keeps the result only if it is already of the
        /// requested type. For example, asking for PlottingArea over a data point gives Nothing,
        /// whereas MS Chart looks specifically for an element of the requested type.
        /// </summary>
        public HitTestResult HitTest(int x, int y, ChartElementType requestedElement)
        {
            HitTestResult r = HitTest(x, y);
            return r.ChartElementType == requestedElement ? r : new HitTestResult();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Tooltips appear only when a handler is attached, and the event text always starts
            // empty. The ToolTip set on series or points is never used, unlike MS Chart, which
            // shows it even without the event.
            if (GetToolTipText == null)
                return;
            ToolTipEventArgs args = new ToolTipEventArgs(e.X, e.Y, "", HitTest(e.X, e.Y));
            GetToolTipText(this, args);
            if (args.Text != m_lastTip)
            {
                m_lastTip = args.Text;
                m_tip.SetToolTip(this, args.Text);
            }
        }

        /// <summary>
        /// Only the plot borders, the end values of the X and Y views, the axis titles and the
        /// series are painted. Legends, grids, custom labels, marker shapes and gradients are not
        /// drawn, unlike in MS Chart.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            foreach (ChartArea a in ChartAreas)
            {
                RectangleF r = a.PlotRectangle();
                g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width, r.Height);
                using (Font f = new Font(FontFamily.GenericSansSerif, 7F))
                {
                    g.DrawString(a.AxisX.ScaleView.ViewMinimum.ToString("0.##"), f, Brushes.Black, r.Left, r.Bottom + 2);
                    g.DrawString(a.AxisX.ScaleView.ViewMaximum.ToString("0.##"), f, Brushes.Black, r.Right - 30, r.Bottom + 2);
                    g.DrawString(a.AxisY.ScaleView.ViewMaximum.ToString("0.##"), f, Brushes.Black, 0, r.Top);
                    g.DrawString(a.AxisY.ScaleView.ViewMinimum.ToString("0.##"), f, Brushes.Black, 0, r.Bottom - 10);
                    if (a.AxisX.Title != "")
                        g.DrawString(a.AxisX.Title, f, Brushes.Black, r.Left + r.Width / 2, r.Bottom + 12);
                    if (a.AxisY.Title != "")
                        g.DrawString(a.AxisY.Title, f, Brushes.Black, 0, r.Top + r.Height / 2);
                }
                Region clip = g.Clip;
                g.SetClip(r);
                foreach (Series s in Series)
                {
                    if (!s.Enabled || AreaOf(s) != a || s.Points.Count == 0)
                        continue;
                    // The palette is ignored: every series without its own color is drawn
                    // SteelBlue, whereas MS Chart gives each such series the next color of its
                    // palette.
                    Color sc = s.Color.IsEmpty ? Color.SteelBlue : s.Color;
                    bool line = s.ChartType == SeriesChartType.Line || s.ChartType == SeriesChartType.FastLine || s.ChartType == SeriesChartType.Spline || s.ChartType == SeriesChartType.StepLine;
                    bool bar = s.ChartType == SeriesChartType.Column || s.ChartType == SeriesChartType.Bar || s.ChartType == SeriesChartType.StackedColumn;
                    PointF last = PointF.Empty;
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        DataPoint dp = s.Points[i];
                        if (dp.YValues.Length == 0)
                            continue;
                        Color c = dp.Color.IsEmpty ? sc : dp.Color;
                        PointF p = PixelOf(a, s, i, 0);
                        if (line)
                        {
                            if (i > 0)
                                using (Pen pen = new Pen(c, Math.Max(1, s.BorderWidth)))
                                    g.DrawLine(pen, last, p);
                        }
                        else if (bar)
                        {
                            float zero = (float)a.AxisY.ValueToPixelPosition(Math.Max(0, a.AxisY.ScaleView.ViewMinimum));
                            float w = Math.Max(1f, r.Width / (s.Points.Count * 2f));
                            using (SolidBrush b = new SolidBrush(c))
                                g.FillRectangle(b, p.X - w / 2, Math.Min(p.Y, zero), w, Math.Abs(zero - p.Y));
                        }
                        else
                        {
                            float m = Math.Max(2, Math.Min(s.MarkerSize, 8));
                            using (SolidBrush b = new SolidBrush(c))
                                g.FillEllipse(b, p.X - m / 2, p.Y - m / 2, m, m);
                        }
                        if (s.IsValueShownAsLabel || dp.IsValueShownAsLabel)
                            using (Font f = new Font(FontFamily.GenericSansSerif, 7F))
                                g.DrawString(dp.YValues[0].ToString("0.##"), f, Brushes.Black, p.X, p.Y - 12);
                        last = p;
                    }
                }
                g.Clip = clip;
            }
        }
    }
}
