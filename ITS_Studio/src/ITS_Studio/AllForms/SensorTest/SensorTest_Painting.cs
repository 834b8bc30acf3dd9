using System.Drawing;
using System.Windows.Forms;
using CommonExt;

namespace ITS_Studio
{
    /// <summary>
    /// Preview of the painting-test pattern: the rectangles or cross lines of the device's
    /// painting settings, drawn on the panel's active area scaled to the drawing panel.
    /// </summary>
    public class SensorTest_Painting : Form
    {
        public class PanelVar
        {
            public int inAAXmax;
            public int inAAYmax;
            public int inScreenInfoXmax;
            public int inScreenInfoYmax;
        }

        public class SensorTestPaint_GBV
        {
            public PanelVar Panel_Var = new PanelVar();
        }

        public int SelectedDev;
        public Panel m_panDrawing = new Panel();
        public SensorTestPaint_GBV m_SensorTestPaint_GBV = new SensorTestPaint_GBV();
        private enPaintTestPattern m_NowPattern = enPaintTestPattern.Color_Lock;
        private Pen m_PenLine;

        public SensorTest_Painting()
        {
            FormBorderStyle = FormBorderStyle.None;
            m_panDrawing.Dock = DockStyle.Fill;
            m_panDrawing.Paint += m_panDrawing_Paint;
            Controls.Add(m_panDrawing);
        }

        /// <summary>
        /// Takes the panel size of the selected device and makes a fresh pen.
        /// </summary>
        public void PenHandle_Init()
        {
            Panel_Info info = UI_GBV.mDev[SelectedDev].LocalVariable.Var_Multi.DevPanelInfo;
            m_SensorTestPaint_GBV.Panel_Var.inAAXmax = info.iAA_X;
            m_SensorTestPaint_GBV.Panel_Var.inAAYmax = info.iAA_Y;
            m_SensorTestPaint_GBV.Panel_Var.inScreenInfoXmax = info.iSelf_Channel_X;
            m_SensorTestPaint_GBV.Panel_Var.inScreenInfoYmax = info.iSelf_Channel_Y;
            m_PenLine = new Pen(UI_GBV.mDev[SelectedDev].LocalVariable.PaintTool_Var._ComColor.Color_Rectangle, 2);
        }

        public void SensorTest_ResetPattern(enPaintTestPattern NowPattern)
        {
            m_NowPattern = NowPattern;
            if (m_PenLine == null)
                PenHandle_Init();
        }

        public enPaintTestPattern NowPattern { get { return m_NowPattern; } }

        /// <summary>
        /// The settings page docks this form in its demo panel while that panel is still 0 wide;
        /// Mono's child-form window manager then maps and unmaps it without end when the page
        /// grows, so the form keeps at least 1 x 1.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, System.Math.Max(width, 1), System.Math.Max(height, 1), specified);
        }

        private void m_panDrawing_Paint(object sender, PaintEventArgs e)
        {
            PaintTool_Var var = UI_GBV.mDev[SelectedDev].LocalVariable.PaintTool_Var;
            e.Graphics.Clear(var._ComColor.Color_Background);
            if (m_PenLine == null || m_NowPattern == enPaintTestPattern.Color_Lock)
                return;
            float fScaleX = (float)m_panDrawing.Width / System.Math.Max(1, m_SensorTestPaint_GBV.Panel_Var.inAAXmax);
            float fScaleY = (float)m_panDrawing.Height / System.Math.Max(1, m_SensorTestPaint_GBV.Panel_Var.inAAYmax);
            foreach (LineSetting_Rectangle item in var.lsRectangleLineSetting)
                e.Graphics.DrawRectangle(m_PenLine, item.iXCoordinate * fScaleX, item.iYCoordinate * fScaleY, item.iWidth * fScaleX, item.iHeight * fScaleY);
            foreach (LineSetting_Cross item in var.lsCrossLineSetting)
                e.Graphics.DrawLine(m_PenLine, item.StartPoint.X * fScaleX, item.StartPoint.Y * fScaleY, item.EndPoint.X * fScaleX, item.EndPoint.Y * fScaleY);
        }
    }
}
