namespace LogAnalysis_Tool.Forms
{
    partial class TeeChartShow_Fm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeeChartShow_Fm));
            this.MenuStrip_Block = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.displayNumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.typeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tChart2D = new Steema.TeeChart.TChart();
            this.colorGrid_2D = new Steema.TeeChart.Styles.ColorGrid();
            this.MenuStrip_Block.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStrip_Block
            // 
            this.MenuStrip_Block.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displayNumberToolStripMenuItem,
            this.typeToolStripMenuItem});
            this.MenuStrip_Block.Name = "contextMenuStrip";
            this.MenuStrip_Block.Size = new System.Drawing.Size(166, 48);
            // 
            // displayNumberToolStripMenuItem
            // 
            this.displayNumberToolStripMenuItem.Checked = true;
            this.displayNumberToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayNumberToolStripMenuItem.Name = "displayNumberToolStripMenuItem";
            this.displayNumberToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.displayNumberToolStripMenuItem.Text = "Display Number";
            this.displayNumberToolStripMenuItem.Click += new System.EventHandler(this.displayNumberToolStripMenuItem_Click);
            // 
            // typeToolStripMenuItem
            // 
            this.typeToolStripMenuItem.Name = "typeToolStripMenuItem";
            this.typeToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.typeToolStripMenuItem.Text = "Type";
            // 
            // tChart2D
            // 
            this.tChart2D.Aspect.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            this.tChart2D.Aspect.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.tChart2D.Aspect.View3D = false;
            // Bottom axis
            this.tChart2D.Axes.Bottom.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Bottom.AxisPen.Visible = false;
            this.tChart2D.Axes.Bottom.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Bottom.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Bottom.Grid.Visible = false;
            this.tChart2D.Axes.Bottom.Increment = 1D;
            this.tChart2D.Axes.Bottom.IncrementOffset = 1D;
            this.tChart2D.Axes.Bottom.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Bottom.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Bottom.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Bottom.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Bottom.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Bottom.Labels.OnAxis = false;
            this.tChart2D.Axes.Bottom.Labels.RoundFirstLabel = false;
            this.tChart2D.Axes.Bottom.Labels.Style = Steema.TeeChart.AxisLabelStyle.PointValue;
            this.tChart2D.Axes.Bottom.MinorTicks.Visible = false;
            this.tChart2D.Axes.Bottom.Ticks.Length = 2;
            this.tChart2D.Axes.Bottom.Ticks.Visible = false;
            this.tChart2D.Axes.Bottom.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Bottom.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Bottom.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Bottom.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Bottom.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Bottom.Title.Font.Name = "Arial";
            this.tChart2D.Axes.Bottom.Title.Font.Shadow.Brush.Visible = false;
            // Depth axis
            this.tChart2D.Axes.Depth.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Depth.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Depth.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Depth.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Depth.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Depth.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Depth.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Depth.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Depth.Ticks.Length = 2;
            this.tChart2D.Axes.Depth.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Depth.TicksInner.Visible = true;
            this.tChart2D.Axes.Depth.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Depth.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Depth.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Depth.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Depth.Title.Font.Name = "Arial";
            // DepthTop axis
            this.tChart2D.Axes.DepthTop.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.DepthTop.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.DepthTop.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.DepthTop.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.DepthTop.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.DepthTop.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.DepthTop.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.DepthTop.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.DepthTop.Ticks.Length = 2;
            this.tChart2D.Axes.DepthTop.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.DepthTop.TicksInner.Visible = true;
            this.tChart2D.Axes.DepthTop.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.DepthTop.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.DepthTop.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.DepthTop.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.DepthTop.Title.Font.Name = "Arial";
            this.tChart2D.Axes.DrawBehind = false;
            // Left axis
            this.tChart2D.Axes.Left.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Left.AxisPen.Visible = false;
            this.tChart2D.Axes.Left.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Left.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Left.Grid.Visible = false;
            this.tChart2D.Axes.Left.Increment = 1D;
            this.tChart2D.Axes.Left.IncrementOffset = 1D;
            this.tChart2D.Axes.Left.Inverted = true;
            this.tChart2D.Axes.Left.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Left.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Left.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Left.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Left.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Left.Labels.OnAxis = false;
            this.tChart2D.Axes.Left.Labels.Style = Steema.TeeChart.AxisLabelStyle.Value;
            this.tChart2D.Axes.Left.Labels.ValueFormat = "0";
            this.tChart2D.Axes.Left.MinorTicks.Visible = false;
            this.tChart2D.Axes.Left.Ticks.Length = 2;
            this.tChart2D.Axes.Left.Ticks.Visible = false;
            this.tChart2D.Axes.Left.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Left.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Left.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Left.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Left.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Left.Title.Font.Name = "Arial";
            // Right axis
            this.tChart2D.Axes.Right.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Right.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Right.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Right.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Right.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Right.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Right.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Right.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Right.Ticks.Length = 2;
            this.tChart2D.Axes.Right.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Right.TicksInner.Visible = true;
            this.tChart2D.Axes.Right.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Right.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Right.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Right.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Right.Title.Font.Name = "Arial";
            // Top axis
            this.tChart2D.Axes.Top.AxisPen.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Top.Grid.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Top.Grid.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.tChart2D.Axes.Top.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Top.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Top.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Top.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Top.Labels.Font.Name = "Arial";
            this.tChart2D.Axes.Top.Ticks.Length = 2;
            this.tChart2D.Axes.Top.TicksInner.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Axes.Top.TicksInner.Visible = true;
            this.tChart2D.Axes.Top.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Axes.Top.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Axes.Top.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Axes.Top.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Axes.Top.Title.Font.Name = "Arial";
            this.tChart2D.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.tChart2D.Cursor = System.Windows.Forms.Cursors.Default;
            this.tChart2D.Dock = System.Windows.Forms.DockStyle.Fill;
            // Footer
            this.tChart2D.Footer.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Footer.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Footer.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Footer.Bevel.StringColorTwo = "FF808080";
            // Header
            this.tChart2D.Header.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Header.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Header.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Header.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Header.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Header.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Header.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Header.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Header.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Header.Font.Bold = true;
            this.tChart2D.Header.Font.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 255);
            this.tChart2D.Header.Font.Name = "Arial";
            this.tChart2D.Header.Font.Size = 11;
            this.tChart2D.Header.Font.SizeFloat = 11F;
            this.tChart2D.Header.Lines = new string[] {
        "2D Data"};
            this.tChart2D.Header.Pen.Visible = false;
            this.tChart2D.Header.Shadow.Height = 0;
            this.tChart2D.Header.Shadow.Width = 0;
            this.tChart2D.Header.TextAlign = System.Drawing.StringAlignment.Center;
            // Legend
            this.tChart2D.Legend.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Legend.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Legend.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Legend.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Legend.BorderRound = 8;
            this.tChart2D.Legend.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Legend.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Legend.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Legend.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Legend.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Legend.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Legend.Brush.Gradient.Visible = true;
            this.tChart2D.Legend.Brush.Solid = false;
            this.tChart2D.Legend.CurrentPage = false;
            this.tChart2D.Legend.Font.Name = "Arial";
            this.tChart2D.Legend.Font.Shadow.Brush.Color = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tChart2D.Legend.LegendStyle = Steema.TeeChart.LegendStyles.Palette;
            this.tChart2D.Legend.Pen.Visible = false;
            this.tChart2D.Legend.ShapeStyle = Steema.TeeChart.Drawing.TextShapeStyle.RoundRectangle;
            this.tChart2D.Legend.Symbol.Continous = true;
            this.tChart2D.Legend.TextStyle = Steema.TeeChart.LegendTextStyles.Plain;
            this.tChart2D.Legend.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Legend.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Legend.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Legend.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Legend.Visible = false;
            this.tChart2D.Location = new System.Drawing.Point(0, 0);
            this.tChart2D.Name = "tChart2D";
            this.tChart2D.Page.ScaleLastPage = false;
            // Panel
            this.tChart2D.Panel.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Panel.Bevel.ColorTwo = System.Drawing.Color.FromArgb(192, 192, 192);
            this.tChart2D.Panel.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;
            this.tChart2D.Panel.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Panel.Bevel.StringColorTwo = "FFC0C0C0";
            this.tChart2D.Panel.Brush.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Panel.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(169, 169, 169);
            this.tChart2D.Panel.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Panel.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Panel.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Panel.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Panel.Brush.Gradient.UseMiddle = false;
            this.tChart2D.Panel.Brush.Gradient.Visible = false;
            this.tChart2D.Panel.Brush.Visible = false;
            this.tChart2D.Panel.MarginBottom = 3D;
            this.tChart2D.Panel.MarginLeft = 0D;
            this.tChart2D.Panel.MarginRight = 4D;
            this.tChart2D.Panel.MarginTop = 0D;
            this.tChart2D.Panel.Pen.Color = System.Drawing.Color.FromArgb(0, 0, 128);
            this.tChart2D.Panel.Shadow.Brush.Visible = false;
            this.tChart2D.Panel.Shadow.Height = 0;
            this.tChart2D.Panel.Shadow.Width = 0;
            this.tChart2D.Panel.Transparent = true;
            this.tChart2D.Panning.Allow = Steema.TeeChart.ScrollModes.None;
            this.tChart2D.Series.Add(this.colorGrid_2D);
            this.tChart2D.Size = new System.Drawing.Size(841, 561);
            // SubFooter
            this.tChart2D.SubFooter.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.SubFooter.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.SubFooter.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.SubFooter.Bevel.StringColorTwo = "FF808080";
            // SubHeader
            this.tChart2D.SubHeader.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.SubHeader.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.SubHeader.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.SubHeader.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.TabIndex = 2;
            // Back wall
            this.tChart2D.Walls.Back.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Back.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Walls.Back.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Walls.Back.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Walls.Back.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Walls.Back.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Walls.Back.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Walls.Back.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Walls.Back.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Back.Brush.Gradient.Visible = false;
            this.tChart2D.Walls.Back.Brush.Visible = false;
            this.tChart2D.Walls.Back.Transparent = true;
            // Bottom wall
            this.tChart2D.Walls.Bottom.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Bottom.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Walls.Bottom.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Walls.Bottom.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Walls.Bottom.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Walls.Bottom.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Walls.Bottom.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Walls.Bottom.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Walls.Bottom.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Bottom.Brush.Visible = false;
            this.tChart2D.Walls.Bottom.Pen.Visible = false;
            this.tChart2D.Walls.Bottom.Visible = false;
            // Left wall
            this.tChart2D.Walls.Left.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Left.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Walls.Left.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Walls.Left.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Walls.Left.Brush.Color = System.Drawing.Color.FromArgb(255, 255, 128);
            this.tChart2D.Walls.Left.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Walls.Left.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Walls.Left.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Walls.Left.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Walls.Left.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Left.Visible = false;
            // Right wall
            this.tChart2D.Walls.Right.Bevel.ColorOne = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Right.Bevel.ColorTwo = System.Drawing.Color.FromArgb(128, 128, 128);
            this.tChart2D.Walls.Right.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart2D.Walls.Right.Bevel.StringColorTwo = "FF808080";
            this.tChart2D.Walls.Right.Brush.Color = System.Drawing.Color.FromArgb(192, 192, 192);
            this.tChart2D.Walls.Right.Brush.Gradient.EndColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.tChart2D.Walls.Right.Brush.Gradient.MiddleColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tChart2D.Walls.Right.Brush.Gradient.SigmaFocus = 0F;
            this.tChart2D.Walls.Right.Brush.Gradient.SigmaScale = 0F;
            this.tChart2D.Walls.Right.Brush.Gradient.StartColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tChart2D.Walls.Visible = false;
            this.tChart2D.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tChart2D_MouseDown);
            this.tChart2D.MouseEnter += new System.EventHandler(this.tChart2D_MouseEnter);
            this.tChart2D.MouseLeave += new System.EventHandler(this.tChart2D_MouseLeave);
            // 
            // colorGrid_2D
            // 
            this.colorGrid_2D.Brush.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            this.colorGrid_2D.CenteredPoints = true;
            this.colorGrid_2D.Color = System.Drawing.Color.FromArgb(68, 102, 163);
            this.colorGrid_2D.ColorEach = false;
            this.colorGrid_2D.PaletteMin = 0D;
            this.colorGrid_2D.PaletteStep = 0D;
            this.colorGrid_2D.PaletteSteps = 256;
            this.colorGrid_2D.PaletteStyle = Steema.TeeChart.Styles.PaletteStyles.Pale;
            this.colorGrid_2D.Title = "colorGrid1";
            this.colorGrid_2D.UseColorRange = false;
            this.colorGrid_2D.UsePalette = true;
            this.colorGrid_2D.XStep = 1;
            this.colorGrid_2D.XValues.DataMember = "X";
            this.colorGrid_2D.YValues.DataMember = "Y";
            this.colorGrid_2D.ZStep = 1;
            this.colorGrid_2D.ZValues.DataMember = "Z";
            // 
            // TeeChartShow_Fm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(841, 561);
            this.Controls.Add(this.tChart2D);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TeeChartShow_Fm";
            this.Text = "TeeChartShow_Fm";
            this.MenuStrip_Block.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public Steema.TeeChart.TChart tChart2D;
        public Steema.TeeChart.Styles.ColorGrid colorGrid_2D;
        public System.Windows.Forms.ContextMenuStrip MenuStrip_Block;
        private System.Windows.Forms.ToolStripMenuItem displayNumberToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem typeToolStripMenuItem;
    }
}
