// Stand-in for Steema TeeChart (Steema.TeeChart.Styles): the series kinds the LogAnalysis forms
// use (Bar, FastLine, Volume, ColorGrid). Each keeps the points added to it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
    public enum ValueListOrder { None, Ascending, Descending }
    public enum TreatNullsStyle { Skip, Ignore, DoNotPaint }
    public enum PointerStyles { Rectangle, Circle, Triangle, DownTriangle, Cross, Diamond }
    public enum PaletteStyles { Normal, Pale, Strong, GrayScale, InvGray, Rainbow }

    public class ValueList
    {
        internal List<double> values = new List<double>();
        public ValueListOrder Order;
        public string DataMember = "";

        public double this[int index] { get { return values[index]; } }
        public double[] Value { get { return values.ToArray(); } }
        public int Count { get { return values.Count; } }
        public double Maximum { get { return values.Count == 0 ? 0 : values.Max(); } }
        public double Minimum { get { return values.Count == 0 ? 0 : values.Min(); } }
    }

    public class MarksSymbol : Shape
    {
    }

    public class SeriesMarks : Shape
    {
        public MarksSymbol Symbol = new MarksSymbol();
    }

    public class SeriesPointer
    {
        public PointerStyles Style;
        public ChartBrush Brush = new ChartBrush();
    }

    public class Series : Component
    {
        public TChart Chart;
        public string Title = "";
        public Color Color = Color.Red;
        public bool ColorEach;
        public ValueList XValues = new ValueList();
        public ValueList YValues = new ValueList();
        public SeriesMarks Marks = new SeriesMarks();
        public ChartPen Pen = new ChartPen();
        public ChartBrush Brush = new ChartBrush();
        public ChartPen LinePen = new ChartPen();
        public SeriesPointer Pointer = new SeriesPointer();
        public TreatNullsStyle TreatNulls;
        internal List<Color> Colors = new List<Color>();

        public int Count { get { return XValues.Count; } }

        public virtual ValueList[] ValuesLists { get { return new ValueList[] { XValues, YValues }; } }

        protected void Changed()
        {
            if (Chart != null) Chart.Invalidate();
        }

        public int Add(double x, double y)
        {
            return Add(x, y, Color.Empty);
        }

        public int Add(double x, double y, Color color)
        {
            XValues.values.Add(x);
            YValues.values.Add(y);
            Colors.Add(color);
            Changed();
            return XValues.Count - 1;
        }

        public int Add(double y)
        {
            return Add(XValues.Count, y, Color.Empty);
        }

        public virtual void Clear()
        {
            XValues.values.Clear();
            YValues.values.Clear();
            Colors.Clear();
            Changed();
        }
    }

    public class Bar : Series
    {
        public bool MarksOnBar;
    }

    public class FastLine : Series
    {
    }

    public class Volume : Series
    {
        public bool ClickableLine = true;
    }

    /// <summary>
    /// A grid of cells: X column, Z row and the cell value in YValues.
    /// </summary>
    public class ColorGrid : Series
    {
        public ValueList ZValues = new ValueList();
        public double PaletteMin;
        public double PaletteStep;
        public int PaletteSteps;
        public PaletteStyles PaletteStyle;
        public bool UsePalette;
        public bool UsePaletteMin;
        public bool UseColorRange;
        public int XStep = 1;
        public int ZStep = 1;
        public bool CenteredPoints;
        public string ValueFormat = "#,##0.###";

        public override ValueList[] ValuesLists { get { return new ValueList[] { XValues, YValues, ZValues }; } }

        public int Add(double x, double y, double z)
        {
            ZValues.values.Add(z);
            return base.Add(x, y, Color.Empty);
        }

        public override void Clear()
        {
            ZValues.values.Clear();
            base.Clear();
        }
    }
}
