/*
 * Sets layout, styling and event handlers for the display switches, the profile header and the
 * Painting tab; two switches and three percent fields share one handler per group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Media;
using System.Data.Common;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        private void InitializeComponentPart4()
        {

            ((UIControl)this.swShowTestDetail).ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            swShowTestDetail.ValueChanged += Switch_ValueChanged;
            this.lbShowTestDetailInfo.Dock = DockStyle.Fill;
            this.lbShowTestDetailInfo.Font = new Font("微軟正黑體", 12F);
            this.lbShowTestDetailInfo.Location = new Point(83, 90);
            this.lbShowTestDetailInfo.Name = "lbShowTestDetailInfo";
            this.lbShowTestDetailInfo.Size = new Size(221, 30);
            lbShowTestDetailInfo.Style = Sunny.UI.UIStyle.Orange;
            this.lbShowTestDetailInfo.TabIndex = 68;
            this.lbShowTestDetailInfo.Text = "Show Test Detail Info";
            this.lbShowTestDetailInfo.TextAlign = ContentAlignment.MiddleLeft;
            lbShowTestDetailInfo.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // swShowTestInfoViewer
            //            
            ((System.Windows.Forms.Control)this.swShowTestInfoViewer).AccessibleDescription = "";
            this.swShowTestInfoViewer.ActiveColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.swShowTestInfoViewer.ActiveText = "ON";
            this.swShowTestInfoViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.swShowTestInfoViewer.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.swShowTestInfoViewer.InActiveText = "OFF";
            this.swShowTestInfoViewer.Location = new System.Drawing.Point(310, 93);
            this.swShowTestInfoViewer.MinimumSize = new System.Drawing.Size(1, 1);
            ((System.Windows.Forms.Control)this.swShowTestInfoViewer).Name = "swShowTestInfoViewer";
            ((System.Windows.Forms.Control)this.swShowTestInfoViewer).Size = new System.Drawing.Size(74, 24);
            ((UIControl)this.swShowTestInfoViewer).Style = Sunny.UI.UIStyle.Orange;
            ((UIControl)this.swShowTestInfoViewer).StyleCustomMode = true;
            ((System.Windows.Forms.Control)this.swShowTestInfoViewer).TabIndex = 69;
            ((UIControl)this.swShowTestInfoViewer).ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            swShowTestInfoViewer.ValueChanged += Switch_ValueChanged;
            //            
            // swShowTestErrorCode
            //            
            ((System.Windows.Forms.Control)this.swShowTestErrorCode).AccessibleDescription = "";
            this.swShowTestErrorCode.ActiveColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.swShowTestErrorCode.ActiveText = "ON";
            this.swShowTestErrorCode.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.swShowTestErrorCode.InActiveText = "OFF";
            this.swShowTestErrorCode.Location = new System.Drawing.Point(617, 93);
            this.swShowTestErrorCode.MinimumSize = new System.Drawing.Size(1, 1);
            ((System.Windows.Forms.Control)this.swShowTestErrorCode).Name = "swShowTestErrorCode";
            ((System.Windows.Forms.Control)this.swShowTestErrorCode).Size = new System.Drawing.Size(74, 24);
            ((UIControl)this.swShowTestErrorCode).Style = Sunny.UI.UIStyle.Orange;
            ((UIControl)this.swShowTestErrorCode).StyleCustomMode = true;
            ((System.Windows.Forms.Control)this.swShowTestErrorCode).TabIndex = 72;
            ((UIControl)this.swShowTestErrorCode).ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // lbShowTestErrorCode
            //            
            this.lbShowTestErrorCode.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.lbShowTestErrorCode.Location = new System.Drawing.Point(697, 90);
            this.lbShowTestErrorCode.Name = "lbShowTestErrorCode";
            this.lbShowTestErrorCode.Size = new System.Drawing.Size(221, 30);
            lbShowTestErrorCode.Style = Sunny.UI.UIStyle.Orange;
            this.lbShowTestErrorCode.TabIndex = 73;
            this.lbShowTestErrorCode.Text = "Show Test Error Code";
            this.lbShowTestErrorCode.TextAlign = ContentAlignment.MiddleLeft;
            lbShowTestErrorCode.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // swShowBarcodeScanWaterMark
            //            
            ((System.Windows.Forms.Control)this.swShowBarcodeScanWaterMark).AccessibleDescription = "";
            this.swShowBarcodeScanWaterMark.ActiveColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.swShowBarcodeScanWaterMark.ActiveText = "ON";
            this.swShowBarcodeScanWaterMark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.swShowBarcodeScanWaterMark.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.swShowBarcodeScanWaterMark.InActiveText = "OFF";
            this.swShowBarcodeScanWaterMark.Location = new System.Drawing.Point(3, 123);
            this.swShowBarcodeScanWaterMark.MinimumSize = new System.Drawing.Size(1, 1);
            ((System.Windows.Forms.Control)this.swShowBarcodeScanWaterMark).Name = "swShowBarcodeScanWaterMark";
            ((System.Windows.Forms.Control)this.swShowBarcodeScanWaterMark).Size = new System.Drawing.Size(74, 24);
            ((UIControl)this.swShowBarcodeScanWaterMark).Style = Sunny.UI.UIStyle.Orange;
            ((UIControl)this.swShowBarcodeScanWaterMark).StyleCustomMode = true;
            ((System.Windows.Forms.Control)this.swShowBarcodeScanWaterMark).TabIndex = 76;
            ((UIControl)this.swShowBarcodeScanWaterMark).ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // lbShowBarcodeScanWaterMark
            //            
            this.lbShowBarcodeScanWaterMark.Dock = DockStyle.Fill;
            this.lbShowBarcodeScanWaterMark.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.lbShowBarcodeScanWaterMark.Location = new System.Drawing.Point(83, 120);
            this.lbShowBarcodeScanWaterMark.Name = "lbShowBarcodeScanWaterMark";
            this.lbShowBarcodeScanWaterMark.Size = new System.Drawing.Size(221, 30);
            lbShowBarcodeScanWaterMark.Style = Sunny.UI.UIStyle.Orange;
            this.lbShowBarcodeScanWaterMark.TabIndex = 77;
            this.lbShowBarcodeScanWaterMark.Text = "Show Bar Code Watermark";
            this.lbShowBarcodeScanWaterMark.TextAlign = ContentAlignment.MiddleLeft;
            lbShowBarcodeScanWaterMark.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // swShowICProductionInfo
            //            
            ((System.Windows.Forms.Control)this.swShowICProductionInfo).AccessibleDescription = "";
            this.swShowICProductionInfo.ActiveColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.swShowICProductionInfo.ActiveText = "ON";
            this.swShowICProductionInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.swShowICProductionInfo.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.swShowICProductionInfo.InActiveText = "OFF";
            this.swShowICProductionInfo.Location = new System.Drawing.Point(310, 123);
            this.swShowICProductionInfo.MinimumSize = new System.Drawing.Size(1, 1);
            ((System.Windows.Forms.Control)this.swShowICProductionInfo).Name = "swShowICProductionInfo";
            ((System.Windows.Forms.Control)this.swShowICProductionInfo).Size = new System.Drawing.Size(74, 24);
            ((UIControl)this.swShowICProductionInfo).Style = Sunny.UI.UIStyle.Orange;
            ((UIControl)this.swShowICProductionInfo).StyleCustomMode = true;
            ((System.Windows.Forms.Control)this.swShowICProductionInfo).TabIndex = 78;
            ((UIControl)this.swShowICProductionInfo).ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // lbShowICProductionInfo
            //            
            this.lbShowICProductionInfo.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.lbShowICProductionInfo.Location = new System.Drawing.Point(390, 120);
            this.lbShowICProductionInfo.Name = "lbShowICProductionInfo";
            this.lbShowICProductionInfo.Size = new System.Drawing.Size(221, 30);
            lbShowICProductionInfo.Style = Sunny.UI.UIStyle.Orange;
            this.lbShowICProductionInfo.TabIndex = 79;
            this.lbShowICProductionInfo.Text = "Show IC Production Info";
            this.lbShowICProductionInfo.TextAlign = ContentAlignment.MiddleLeft;
            lbShowICProductionInfo.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // swShowOPHint
            //            
            ((System.Windows.Forms.Control)this.swShowOPHint).AccessibleDescription = "";
            this.swShowOPHint.ActiveColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.swShowOPHint.ActiveText = "ON";
            this.swShowOPHint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.swShowOPHint.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.swShowOPHint.InActiveText = "OFF";
            this.swShowOPHint.Location = new System.Drawing.Point(617, 123);
            this.swShowOPHint.MinimumSize = new System.Drawing.Size(1, 1);
            ((System.Windows.Forms.Control)this.swShowOPHint).Name = "swShowOPHint";
            ((System.Windows.Forms.Control)this.swShowOPHint).Size = new System.Drawing.Size(74, 24);
            ((UIControl)this.swShowOPHint).Style = Sunny.UI.UIStyle.Orange;
            ((UIControl)this.swShowOPHint).StyleCustomMode = true;
            ((System.Windows.Forms.Control)this.swShowOPHint).TabIndex = 80;
            ((UIControl)this.swShowOPHint).ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // lbShowOPHint
            //
            ((System.Windows.Forms.Control)this.lbShowOPHint).Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbShowOPHint.Font = new System.Drawing.Font("微軟正黑體", 12F);
            this.lbShowOPHint.Location = new System.Drawing.Point(697, 120);
            this.lbShowOPHint.Name = "lbShowOPHint";
            this.lbShowOPHint.Size = new System.Drawing.Size(784, 30);
            lbShowOPHint.Style = Sunny.UI.UIStyle.Orange;
            this.lbShowOPHint.TabIndex = 81;
            this.lbShowOPHint.Text = "Show Don't Touch Box";
            this.lbShowOPHint.TextAlign = ContentAlignment.MiddleLeft;
            lbShowOPHint.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // tbSystemProfilePath
            //            
            this.tbSystemProfilePath.ActiveLinkColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.tbSystemProfilePath.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSystemProfilePath.Font = new System.Drawing.Font("微軟正黑體", 9F);
            this.tbSystemProfilePath.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.tbSystemProfilePath.Location = new System.Drawing.Point(3, 150);
            this.tbSystemProfilePath.Name = "tbSystemProfilePath";
            this.tbSystemProfilePath.Size = new System.Drawing.Size(1206, 23);
            this.tbSystemProfilePath.TabIndex = 33;
            this.tbSystemProfilePath.TabStop = true;
            this.tbSystemProfilePath.Text = "uiLinkLabel1";            
            this.tbSystemProfilePath.VisitedLinkColor = System.Drawing.Color.FromArgb(230, 80, 80);
            tbSystemProfilePath.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //
            // uiLine1
            //
            this.uiLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiLine1.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiLine1.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.uiLine1.LineColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiLine1.Location = new System.Drawing.Point(3, 121);
            this.uiLine1.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiLine1.Name = "uiLine1";
            this.uiLine1.Size = new System.Drawing.Size(1206, 29);
            uiLine1.Style = Sunny.UI.UIStyle.Orange;
            this.uiLine1.TabIndex = 30;
            this.uiLine1.Text = "Profile Path";
            uiLine1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLine1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //
            // uiPanel1
            //
            ((System.Windows.Forms.Control)this.uiPanel1).Controls.Add(this.splitContainer8);
            ((System.Windows.Forms.Control)this.uiPanel1).Dock = System.Windows.Forms.DockStyle.Top;
            ((UIUserControl)this.uiPanel1).FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            ((UIUserControl)this.uiPanel1).FillColor2 = System.Drawing.Color.FromArgb(253, 249, 241);
            ((System.Windows.Forms.Control)this.uiPanel1).Font = new System.Drawing.Font("微軟正黑體", 12F);
            ((System.Windows.Forms.Control)this.uiPanel1).Location = new System.Drawing.Point(3, 51);
            ((System.Windows.Forms.Control)this.uiPanel1).Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            ((System.Windows.Forms.Control)this.uiPanel1).MinimumSize = new System.Drawing.Size(1, 1);
            ((System.Windows.Forms.Control)this.uiPanel1).Name = "uiPanel1";
            ((UIUserControl)this.uiPanel1).RectColor = System.Drawing.Color.FromArgb(220, 155, 40);
            ((System.Windows.Forms.Control)this.uiPanel1).Size = new System.Drawing.Size(1206, 70);
            ((UIUserControl)this.uiPanel1).Style = Sunny.UI.UIStyle.Orange;
            ((System.Windows.Forms.Control)this.uiPanel1).TabIndex = 38;
            ((System.Windows.Forms.Control)this.uiPanel1).Text = null;
            ((UIUserControl)this.uiPanel1).TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            ((UIUserControl)this.uiPanel1).ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //
            // splitContainer8
            //
            this.splitContainer8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer8.Location = new System.Drawing.Point(0, 0);
            this.splitContainer8.Name = "splitContainer8";
            //
            // splitContainer8.Panel1
            //
            this.splitContainer8.Panel1.Controls.Add(this.linklb_ProfileVer);
            //
            // splitContainer8.Panel2
            //
            this.splitContainer8.Panel2.Controls.Add(this.lbSystemDate);
            this.splitContainer8.Panel2.Controls.Add(this.lbSystemToolVer);
            this.splitContainer8.Panel2.Controls.Add(this.lbSystemICType);
            this.splitContainer8.Size = new System.Drawing.Size(1206, 70);
            this.splitContainer8.SplitterDistance = 268;
            this.splitContainer8.TabIndex = 37;
            //
            // linklb_ProfileVer
            //
            this.linklb_ProfileVer.ActiveLinkColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.linklb_ProfileVer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linklb_ProfileVer.Font = new System.Drawing.Font("微軟正黑體", 21.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.linklb_ProfileVer.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linklb_ProfileVer.LinkColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.linklb_ProfileVer.Location = new System.Drawing.Point(0, 0);
            this.linklb_ProfileVer.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.linklb_ProfileVer.Name = "linklb_ProfileVer";
            this.linklb_ProfileVer.Size = new System.Drawing.Size(268, 70);
            linklb_ProfileVer.Style = Sunny.UI.UIStyle.Orange;
            this.linklb_ProfileVer.TabIndex = 31;
            this.linklb_ProfileVer.TabStop = true;
            this.linklb_ProfileVer.Text = "uiLinkLabel1";
            this.linklb_ProfileVer.VisitedLinkColor = System.Drawing.Color.FromArgb(230, 80, 80);
            linklb_ProfileVer.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //
            // lbSystemDate
            //
            this.lbSystemDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSystemDate.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbSystemDate.Location = new System.Drawing.Point(0, 40);
            lbSystemDate.MarkColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.lbSystemDate.Name = "lbSystemDate";
            this.lbSystemDate.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lbSystemDate.Size = new System.Drawing.Size(934, 20);
            this.lbSystemDate.Style = Sunny.UI.UIStyle.Orange;
            this.lbSystemDate.TabIndex = 36;
            this.lbSystemDate.Text = "Save Date : 2015/08/25";
            this.lbSystemDate.TextAlign = ContentAlignment.MiddleLeft;
            lbSystemDate.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //
            // lbSystemToolVer            
            //            
            this.lbSystemToolVer.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSystemToolVer.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbSystemToolVer.Location = new System.Drawing.Point(0, 20);
            this.lbSystemToolVer.MarkColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.lbSystemToolVer.Name = "lbSystemToolVer";
            this.lbSystemToolVer.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lbSystemToolVer.Size = new System.Drawing.Size(934, 20);
            lbSystemToolVer.Style = Sunny.UI.UIStyle.Orange;
            this.lbSystemToolVer.TabIndex = 34;
            this.lbSystemToolVer.Text = "Make Tool Version : V.1.0.0.10";
            this.lbSystemToolVer.TextAlign = ContentAlignment.MiddleLeft;
            lbSystemToolVer.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //            
            // lbSystemICType
            //            
            this.lbSystemICType.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbSystemICType.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lbSystemICType.Location = new System.Drawing.Point(0, 0);
            lbSystemICType.MarkColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.lbSystemICType.Name = "lbSystemICType";
            this.lbSystemICType.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lbSystemICType.Size = new System.Drawing.Size(934, 20);
            this.lbSystemICType.Style = Sunny.UI.UIStyle.Orange;
            this.lbSystemICType.TabIndex = 35;
            this.lbSystemICType.Text = "IC Type : 2120";
            this.lbSystemICType.TextAlign = ContentAlignment.MiddleLeft;
            lbSystemICType.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //
            // uiLine2
            //
            this.uiLine2.Dock = System.Windows.Forms.DockStyle.Top;
            this.uiLine2.FillColor = System.Drawing.Color.FromArgb(253, 249, 241);
            this.uiLine2.Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.uiLine2.LineColor = System.Drawing.Color.FromArgb(220, 155, 40);
            this.uiLine2.Location = new System.Drawing.Point(3, 22);
            this.uiLine2.MinimumSize = new System.Drawing.Size(2, 2);
            this.uiLine2.Name = "uiLine2";
            this.uiLine2.Size = new System.Drawing.Size(1206, 29);
            uiLine2.Style = Sunny.UI.UIStyle.Orange;
            this.uiLine2.TabIndex = 32;
            this.uiLine2.Text = "Profile Version";
            uiLine2.TextAlign = ContentAlignment.MiddleLeft;
            uiLine2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            //
            // label1
            //
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Consolas", 12F, ((System.Drawing.FontStyle)(((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Italic)))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1206, 19);
            this.label1.TabIndex = 8;
            this.label1.Text = "● System";
            ///
            /// tpPaintingTest
            ///
            this.tpPaintingTest.BackColor = Color.FromArgb(251, 245, 233);
            this.tpPaintingTest.Controls.Add(this.gpPaintingItem);
            this.tpPaintingTest.Controls.Add(this.splitter3);
            this.tpPaintingTest.Controls.Add(this.gpPaintingSPEC);
            this.tpPaintingTest.Controls.Add(this.gb_monitorNum);
            this.tpPaintingTest.Controls.Add(this.lbPaintPageName);
            this.tpPaintingTest.Location = new Point(4, 22);
            this.tpPaintingTest.Name = "tpPaintingTest";
            this.tpPaintingTest.Size = new Size(1214, 698);
            this.tpPaintingTest.TabIndex = 13;
            this.tpPaintingTest.Text = "Painting";
            ///
            /// gpPaintingItem
            ///
            this.gpPaintingItem.Controls.Add(this.splitContainer9);
            this.gpPaintingItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpPaintingItem.Location = new System.Drawing.Point(492, 85);
            this.gpPaintingItem.Name = "gpPaintingItem";
            this.gpPaintingItem.Size = new System.Drawing.Size(722, 613);
            this.gpPaintingItem.TabIndex = 27;
            this.gpPaintingItem.TabStop = false;
            this.gpPaintingItem.Text = "Item";
            this.gpPaintingItem.Visible = false;
            ///
            /// splitContainer9
            ///
            this.splitContainer9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer9.Location = new System.Drawing.Point(3, 18);
            this.splitContainer9.Name = "splitContainer9";
            this.splitContainer9.Orientation = System.Windows.Forms.Orientation.Horizontal;
            ///
            /// splitContainer9.Panel1
            ///
            this.splitContainer9.Panel1.Controls.Add(this.PaintingTreeView);
            this.splitContainer9.Panel1.Controls.Add(this.gpPaintingAttributes);
            ///
            /// splitContainer9.Panel2
            ///
            this.splitContainer9.Panel2.Controls.Add(this.panPaintingDemo);
            this.splitContainer9.Size = new System.Drawing.Size(716, 592);
            this.splitContainer9.SplitterDistance = 261;
            this.splitContainer9.TabIndex = 21;
            ///
            /// gpPaintingAttributes
            ///
            this.gpPaintingAttributes.Controls.Add(this.TestLineAttribute);
            this.gpPaintingAttributes.Dock = System.Windows.Forms.DockStyle.Right;
            this.gpPaintingAttributes.Location = new System.Drawing.Point(292, 0);
            this.gpPaintingAttributes.Name = "gpPaintingAttributes";
            this.gpPaintingAttributes.Size = new System.Drawing.Size(424, 261);
            this.gpPaintingAttributes.TabIndex = 29;
            this.gpPaintingAttributes.TabStop = false;
            this.gpPaintingAttributes.Text = "Attributes";
            ///
            /// TestLineAttribute
            ///
            this.TestLineAttribute.Controls.Add(this.tpPainting_Rectangle);
            this.TestLineAttribute.Controls.Add(this.tpPainting_Cross);
            this.TestLineAttribute.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TestLineAttribute.ItemSize = new System.Drawing.Size(50, 20);
            this.TestLineAttribute.Location = new System.Drawing.Point(3, 18);
            this.TestLineAttribute.Name = "TestLineAttribute";
            this.TestLineAttribute.SelectedIndex = 0;
            this.TestLineAttribute.Size = new System.Drawing.Size(418, 240);
            this.TestLineAttribute.TabIndex = 1;
            this.TestLineAttribute.SelectedIndexChanged += new System.EventHandler(this.PaintingAttributes_SelectedIndexChanged);
            ///
            /// tpPainting_Rectangle
            ///
            this.tpPainting_Rectangle.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            this.tpPainting_Rectangle.Controls.Add(this.tableLayoutPanel_Rect);
            this.tpPainting_Rectangle.Location = new System.Drawing.Point(4, 24);
            this.tpPainting_Rectangle.Name = "tpPainting_Rectangle";
            this.tpPainting_Rectangle.Padding = new System.Windows.Forms.Padding(3);
            this.tpPainting_Rectangle.Size = new System.Drawing.Size(410, 212);
            this.tpPainting_Rectangle.TabIndex = 0;
            this.tpPainting_Rectangle.Text = "Rectangle";
            ///
            /// tableLayoutPanel_Rect
            ///
            this.tableLayoutPanel_Rect.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel_Rect.ColumnCount = 4;
            this.tableLayoutPanel_Rect.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 146F));
            this.tableLayoutPanel_Rect.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 145F));
            this.tableLayoutPanel_Rect.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel_Rect.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 213F));
            this.tableLayoutPanel_Rect.Controls.Add(this.label_Direction, 0, 5);
            this.tableLayoutPanel_Rect.Controls.Add(this.label14, 3, 3);
            this.tableLayoutPanel_Rect.Controls.Add(this.label_W, 0, 3);
            this.tableLayoutPanel_Rect.Controls.Add(this.label13, 3, 4);
            this.tableLayoutPanel_Rect.Controls.Add(this.label_Line, 0, 0);
            this.tableLayoutPanel_Rect.Controls.Add(this.label_Y, 0, 2);
            this.tableLayoutPanel_Rect.Controls.Add(this.label_H, 0, 4);
            this.tableLayoutPanel_Rect.Controls.Add(this.label_X, 0, 1);
            this.tableLayoutPanel_Rect.Controls.Add(this.cbRectangleGroup, 1, 0);
            this.tableLayoutPanel_Rect.Controls.Add(this.cbRectangleDirection, 1, 5);
            this.tableLayoutPanel_Rect.Controls.Add(this.nuPaintingItemX, 1, 1);
            this.tableLayoutPanel_Rect.Controls.Add(this.nuPaintingItemY, 1, 2);
            this.tableLayoutPanel_Rect.Controls.Add(this.nuPaintingItemWidth, 1, 3);
            this.tableLayoutPanel_Rect.Controls.Add(this.nuPaintingItemHeight, 1, 4);
            this.tableLayoutPanel_Rect.Controls.Add(this.nu_W_Percent, 2, 3);
            this.tableLayoutPanel_Rect.Controls.Add(this.nu_H_Percent, 2, 4);
            this.tableLayoutPanel_Rect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Rect.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel_Rect.Name = "tableLayoutPanel_Rect";
            this.tableLayoutPanel_Rect.RowCount = 7;
            this.tableLayoutPanel_Rect.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Rect.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Rect.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Rect.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Rect.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Rect.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Rect.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Rect.Size = new System.Drawing.Size(404, 206);
            this.tableLayoutPanel_Rect.TabIndex = 18;
            ///
            /// label_Direction
            ///
            this.label_Direction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Direction.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Direction.Location = new System.Drawing.Point(3, 172);
            this.label_Direction.Name = "label_Direction";
            this.label_Direction.Size = new System.Drawing.Size(140, 32);
            this.label_Direction.TabIndex = 10;
            this.label_Direction.Text = "Drawing Direction";
            this.label_Direction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label14
            ///
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(376, 102);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(207, 35);
            this.label14.TabIndex = 16;
            this.label14.Text = "%";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label_W
            ///
            this.label_W.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_W.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_W.Location = new System.Drawing.Point(3, 102);
            this.label_W.Name = "label_W";
            this.label_W.Size = new System.Drawing.Size(140, 35);
            this.label_W.TabIndex = 7;
            this.label_W.Text = "Width ";
            this.label_W.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label13
            ///
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(376, 137);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(207, 35);
            this.label13.TabIndex = 14;
            this.label13.Text = "%";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label_Line
            ///
            this.label_Line.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Line.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Line.Location = new System.Drawing.Point(3, 0);
            this.label_Line.Name = "label_Line";
            this.label_Line.Size = new System.Drawing.Size(140, 32);
            this.label_Line.TabIndex = 9;
            this.label_Line.Text = "Group";
            this.label_Line.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_Line.Visible = false;
            ///
            /// label_Y
            ///
            this.label_Y.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Y.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Y.Location = new System.Drawing.Point(3, 67);
            this.label_Y.Name = "label_Y";
            this.label_Y.Size = new System.Drawing.Size(140, 35);
            this.label_Y.TabIndex = 3;
            this.label_Y.Text = "Start Y";
            this.label_Y.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label_H
            ///
            this.label_H.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_H.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_H.Location = new System.Drawing.Point(3, 137);
            this.label_H.Name = "label_H";
            this.label_H.Size = new System.Drawing.Size(140, 35);
            this.label_H.TabIndex = 8;
            this.label_H.Text = "Height";
            this.label_H.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label_X
            ///
            this.label_X.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_X.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_X.Location = new System.Drawing.Point(3, 32);
            this.label_X.Name = "label_X";
            this.label_X.Size = new System.Drawing.Size(140, 35);
            this.label_X.TabIndex = 2;
            this.label_X.Text = "Start X";
            this.label_X.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// cbRectangleGroup
            ///
            this.cbRectangleGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbRectangleGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRectangleGroup.FormattingEnabled = true;
            this.cbRectangleGroup.Location = new System.Drawing.Point(149, 3);
            this.cbRectangleGroup.Name = "cbRectangleGroup";
            this.cbRectangleGroup.Size = new System.Drawing.Size(139, 20);
            this.cbRectangleGroup.TabIndex = 0;
            this.cbRectangleGroup.Visible = false;
            this.cbRectangleGroup.SelectedIndexChanged += new System.EventHandler(this.LineValueChange);
            ///
            /// cbRectangleDirection
            ///
            this.cbRectangleDirection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbRectangleDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRectangleDirection.FormattingEnabled = true;
            this.cbRectangleDirection.Location = new System.Drawing.Point(149, 175);
            this.cbRectangleDirection.Name = "cbRectangleDirection";
            this.cbRectangleDirection.Size = new System.Drawing.Size(139, 20);
            this.cbRectangleDirection.TabIndex = 5;
            ///
            /// nuPaintingItemX
            ///
            this.nuPaintingItemX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuPaintingItemX.Location = new System.Drawing.Point(149, 35);
            this.nuPaintingItemX.Name = "nuPaintingItemX";
            this.nuPaintingItemX.Size = new System.Drawing.Size(139, 22);
            this.nuPaintingItemX.TabIndex = 17;
            ///
            /// nuPaintingItemY
            ///
            this.nuPaintingItemY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuPaintingItemY.Location = new System.Drawing.Point(149, 70);
            this.nuPaintingItemY.Name = "nuPaintingItemY";
            this.nuPaintingItemY.Size = new System.Drawing.Size(139, 22);
            this.nuPaintingItemY.TabIndex = 18;
            ///
            /// nuPaintingItemWidth
            ///
            this.nuPaintingItemWidth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuPaintingItemWidth.Location = new System.Drawing.Point(149, 105);
            this.nuPaintingItemWidth.Name = "nuPaintingItemWidth";
            this.nuPaintingItemWidth.Size = new System.Drawing.Size(139, 22);
            this.nuPaintingItemWidth.TabIndex = 0;
            ///
            /// nuPaintingItemHeight
            ///
            this.nuPaintingItemHeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuPaintingItemHeight.Location = new System.Drawing.Point(149, 140);
            this.nuPaintingItemHeight.Name = "nuPaintingItemHeight";
            this.nuPaintingItemHeight.Size = new System.Drawing.Size(139, 22);
            this.nuPaintingItemHeight.TabIndex = 6;
            ///
            /// nu_W_Percent
            ///
            this.nu_W_Percent.Location = new System.Drawing.Point(294, 105);
            this.nu_W_Percent.Name = "nu_W_Percent";
            this.nu_W_Percent.Size = new System.Drawing.Size(76, 22);
            this.nu_W_Percent.TabIndex = 19;
            this.nu_W_Percent.ValueChanged += new System.EventHandler(this.Percent_ValueChanged);
            ///
            /// nu_H_Percent
            ///
            this.nu_H_Percent.Location = new System.Drawing.Point(294, 140);
            this.nu_H_Percent.Name = "nu_H_Percent";
            this.nu_H_Percent.Size = new System.Drawing.Size(76, 22);
            this.nu_H_Percent.TabIndex = 20;
            this.nu_H_Percent.ValueChanged += new System.EventHandler(this.Percent_ValueChanged);
            ///
            /// tpPainting_Cross
            ///
            this.tpPainting_Cross.BackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            this.tpPainting_Cross.Controls.Add(this.tableLayoutPanel_Cross);
            this.tpPainting_Cross.Location = new System.Drawing.Point(4, 24);
            this.tpPainting_Cross.Name = "tpPainting_Cross";
            this.tpPainting_Cross.Padding = new System.Windows.Forms.Padding(3);
            this.tpPainting_Cross.Size = new System.Drawing.Size(410, 212);
            this.tpPainting_Cross.TabIndex = 1;
            this.tpPainting_Cross.Text = "Cross";
            ///
            /// tableLayoutPanel_Cross
            ///
            this.tableLayoutPanel_Cross.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel_Cross.ColumnCount = 4;
            this.tableLayoutPanel_Cross.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 142F));
            this.tableLayoutPanel_Cross.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 147F));
            this.tableLayoutPanel_Cross.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 73F));
            this.tableLayoutPanel_Cross.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 224F));
            this.tableLayoutPanel_Cross.Controls.Add(this.label18, 0, 0);
            this.tableLayoutPanel_Cross.Controls.Add(this.label25, 0, 6);
            this.tableLayoutPanel_Cross.Controls.Add(this.label17, 3, 5);
            this.tableLayoutPanel_Cross.Controls.Add(this.label24, 0, 4);
            this.tableLayoutPanel_Cross.Controls.Add(this.label23, 0, 5);
            this.tableLayoutPanel_Cross.Controls.Add(this.label16, 0, 2);
            this.tableLayoutPanel_Cross.Controls.Add(this.label21, 0, 1);
            this.tableLayoutPanel_Cross.Controls.Add(this.label22, 0, 3);
            this.tableLayoutPanel_Cross.Controls.Add(this.cbCrossLineType, 1, 0);
            this.tableLayoutPanel_Cross.Controls.Add(this.cbCrossDirection, 1, 6);
            this.tableLayoutPanel_Cross.Controls.Add(this.nuCrossStartX, 1, 1);
            this.tableLayoutPanel_Cross.Controls.Add(this.nuCrossStartY, 1, 2);
            this.tableLayoutPanel_Cross.Controls.Add(this.nuCrossEndX, 1, 3);
            this.tableLayoutPanel_Cross.Controls.Add(this.nuCrossEndY, 1, 4);
            this.tableLayoutPanel_Cross.Controls.Add(this.nuCrossDistance, 1, 5);
            this.tableLayoutPanel_Cross.Controls.Add(this.nuCross_Distance_Percent, 2, 5);
            this.tableLayoutPanel_Cross.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Cross.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel_Cross.Name = "tableLayoutPanel_Cross";
            this.tableLayoutPanel_Cross.RowCount = 8;
            this.tableLayoutPanel_Cross.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Cross.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Cross.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Cross.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Cross.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Cross.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Cross.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_Cross.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel_Cross.Size = new System.Drawing.Size(404, 206);
            this.tableLayoutPanel_Cross.TabIndex = 35;
            ///
            /// label18
            ///
            this.label18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label18.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(3, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(136, 32);
            this.label18.TabIndex = 25;
            this.label18.Text = "Line Type";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label18.Visible = false;
            ///
            /// label25
            ///
            this.label25.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label25.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(3, 207);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(136, 32);
            this.label25.TabIndex = 26;
            this.label25.Text = "Drawing Direction";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label17
            ///
            this.label17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label17.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(365, 172);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(218, 35);
            this.label17.TabIndex = 30;
            this.label17.Text = "%";
            ///
            /// label24
            ///
            this.label24.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label24.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.Location = new System.Drawing.Point(3, 137);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(136, 35);
            this.label24.TabIndex = 32;
            this.label24.Text = "End Y";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label23
            ///
            this.label23.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label23.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(3, 172);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(136, 35);
            this.label23.TabIndex = 23;
            this.label23.Text = "Distance";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label16
            ///
            this.label16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label16.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(3, 67);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(136, 35);
            this.label16.TabIndex = 31;
            this.label16.Text = "Start Y";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label21
            ///
            this.label21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label21.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(3, 32);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(136, 35);
            this.label21.TabIndex = 19;
            this.label21.Text = "Start X";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// label22
            ///
            this.label22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label22.Font = new System.Drawing.Font("Cambria", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(3, 102);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(136, 35);
            this.label22.TabIndex = 20;
            this.label22.Text = "End X";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ///
            /// cbCrossLineType
            ///
            this.cbCrossLineType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbCrossLineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCrossLineType.Enabled = false;
            this.cbCrossLineType.FormattingEnabled = true;
            this.cbCrossLineType.Location = new System.Drawing.Point(145, 3);
            this.cbCrossLineType.Name = "cbCrossLineType";
            this.cbCrossLineType.Size = new System.Drawing.Size(141, 20);
            this.cbCrossLineType.TabIndex = 17;
            this.cbCrossLineType.Visible = false;
            ///
            /// cbCrossDirection
            ///
            this.cbCrossDirection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbCrossDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCrossDirection.FormattingEnabled = true;
            this.cbCrossDirection.Location = new System.Drawing.Point(145, 210);
            this.cbCrossDirection.Name = "cbCrossDirection";
            this.cbCrossDirection.Size = new System.Drawing.Size(141, 20);
            this.cbCrossDirection.TabIndex = 21;
            ///
            /// nuCrossStartX
            ///
            this.nuCrossStartX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuCrossStartX.Location = new System.Drawing.Point(145, 35);
            this.nuCrossStartX.Name = "nuCrossStartX";
            this.nuCrossStartX.Size = new System.Drawing.Size(141, 22);
            this.nuCrossStartX.TabIndex = 27;
            ///
            /// nuCrossStartY
            ///
            this.nuCrossStartY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuCrossStartY.Location = new System.Drawing.Point(145, 70);
            this.nuCrossStartY.Name = "nuCrossStartY";
            this.nuCrossStartY.Size = new System.Drawing.Size(141, 22);
            this.nuCrossStartY.TabIndex = 33;
            ///
            /// nuCrossEndX
            ///
            this.nuCrossEndX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuCrossEndX.Location = new System.Drawing.Point(145, 105);
            this.nuCrossEndX.Name = "nuCrossEndX";
            this.nuCrossEndX.Size = new System.Drawing.Size(141, 22);
            this.nuCrossEndX.TabIndex = 28;
            ///
            /// nuCrossEndY
            ///
            this.nuCrossEndY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuCrossEndY.Location = new System.Drawing.Point(145, 140);
            this.nuCrossEndY.Name = "nuCrossEndY";
            this.nuCrossEndY.Size = new System.Drawing.Size(141, 22);
            this.nuCrossEndY.TabIndex = 34;
            ///
            /// nuCrossDistance
            ///
            this.nuCrossDistance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuCrossDistance.Location = new System.Drawing.Point(145, 175);
            this.nuCrossDistance.Name = "nuCrossDistance";
            this.nuCrossDistance.Size = new System.Drawing.Size(141, 22);
            this.nuCrossDistance.TabIndex = 18;
            ///
            /// nuCross_Distance_Percent
            ///
            this.nuCross_Distance_Percent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nuCross_Distance_Percent.Location = new System.Drawing.Point(292, 175);
            this.nuCross_Distance_Percent.Name = "nuCross_Distance_Percent";
            this.nuCross_Distance_Percent.Size = new System.Drawing.Size(67, 22);
            this.nuCross_Distance_Percent.TabIndex = 36;
            this.nuCross_Distance_Percent.ValueChanged += new System.EventHandler(this.Percent_ValueChanged);
            ///
            /// panPaintingDemo
            ///
            this.panPaintingDemo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panPaintingDemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panPaintingDemo.Location = new System.Drawing.Point(0, 0);
            this.panPaintingDemo.Name = "panPaintingDemo";
            this.panPaintingDemo.Size = new System.Drawing.Size(716, 327);
            this.panPaintingDemo.TabIndex = 26;
            ///
            /// splitter3
            ///
            this.splitter3.Location = new System.Drawing.Point(489, 85);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(3, 613);
            this.splitter3.TabIndex = 30;
            this.splitter3.TabStop = false;
            ///
            /// gpPaintingSPEC
            ///
            this.gpPaintingSPEC.Controls.Add(this.tabControl_Painting);
            this.gpPaintingSPEC.Dock = System.Windows.Forms.DockStyle.Left;
            this.gpPaintingSPEC.Location = new System.Drawing.Point(0, 85);
            this.gpPaintingSPEC.Name = "gpPaintingSPEC";
            this.gpPaintingSPEC.Size = new System.Drawing.Size(489, 613);
            this.gpPaintingSPEC.TabIndex = 25;
            this.gpPaintingSPEC.TabStop = false;
            this.gpPaintingSPEC.Text = "SPEC";
            ///
            /// tabControl_Painting
            ///
            ((System.Windows.Forms.Control)this.tabControl_Painting).Controls.Add((System.Windows.Forms.Control)this.tabPage_Finger);
            ((System.Windows.Forms.Control)this.tabControl_Painting).Controls.Add((System.Windows.Forms.Control)this.tabPage_Pen);
            ((System.Windows.Forms.Control)this.tabControl_Painting).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.TabControl)this.tabControl_Painting).DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl_Painting.FillColor = System.Drawing.Color.FromArgb(238, 251, 250);
            ((System.Windows.Forms.Control)this.tabControl_Painting).Font = new System.Drawing.Font("微软雅黑", 12F);
            this.tabControl_Painting.Frame = null;
            ((System.Windows.Forms.TabControl)this.tabControl_Painting).HotTrack = true;
            ((System.Windows.Forms.TabControl)this.tabControl_Painting).ItemSize = new System.Drawing.Size(150, 60);
            ((System.Windows.Forms.Control)this.tabControl_Painting).Location = new System.Drawing.Point(3, 18);
            this.tabControl_Painting.MainPage = "";
            this.tabControl_Painting.MenuStyle = Sunny.UI.UIMenuStyle.Custom;
            ((System.Windows.Forms.Control)this.tabControl_Painting).Name = "tabControl_Painting";
            ((System.Windows.Forms.Control)this.tabControl_Painting).RightToLeft = System.Windows.Forms.RightToLeft.No;
            ((System.Windows.Forms.TabControl)this.tabControl_Painting).SelectedIndex = 0;
            ((System.Windows.Forms.Control)this.tabControl_Painting).Size = new System.Drawing.Size(483, 592);
            ((System.Windows.Forms.TabControl)this.tabControl_Painting).SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl_Painting.Style = Sunny.UI.UIStyle.Custom;
            this.tabControl_Painting.StyleCustomMode = true;
            this.tabControl_Painting.TabBackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            ((System.Windows.Forms.Control)this.tabControl_Painting).TabIndex = 6;
            this.tabControl_Painting.TabSelectedColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.tabControl_Painting.TabSelectedForeColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.tabControl_Painting.TabSelectedHighColor = System.Drawing.Color.FromArgb(0, 190, 172);
            this.tabControl_Painting.TabUnSelectedForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            tabControl_Painting.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            ((System.Windows.Forms.TabControl)this.tabControl_Painting).SelectedIndexChanged += new System.EventHandler(this.tabControl_Painting_SelectedIndexChanged);
            ///
            /// tabPage_Finger
            ///
            this.tabPage_Finger.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.tabPage_Finger.Controls.Add(this.tabCtl_FingerPatternItems);
            this.tabPage_Finger.Location = new System.Drawing.Point(0, 60);
            this.tabPage_Finger.Name = "tabPage_Finger";
            this.tabPage_Finger.Size = new System.Drawing.Size(483, 532);
            this.tabPage_Finger.TabIndex = 0;
            this.tabPage_Finger.Text = "Finger";
            ///
            /// tabCtl_FingerPatternItems
            ///
            ((System.Windows.Forms.TabControl)this.tabCtl_FingerPatternItems).Alignment = System.Windows.Forms.TabAlignment.Left;
            ((System.Windows.Forms.Control)this.tabCtl_FingerPatternItems).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.TabControl)this.tabCtl_FingerPatternItems).DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabCtl_FingerPatternItems.FillColor = System.Drawing.Color.FromArgb(239, 248, 232);
            ((System.Windows.Forms.Control)this.tabCtl_FingerPatternItems).Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            ((System.Windows.Forms.TabControl)this.tabCtl_FingerPatternItems).ItemSize = new System.Drawing.Size(180, 40);
            ((System.Windows.Forms.Control)this.tabCtl_FingerPatternItems).Location = new System.Drawing.Point(0, 0);
            this.tabCtl_FingerPatternItems.MenuStyle = Sunny.UI.UIMenuStyle.Custom;
            ((System.Windows.Forms.TabControl)this.tabCtl_FingerPatternItems).Multiline = true;
            ((System.Windows.Forms.Control)this.tabCtl_FingerPatternItems).Name = "tabCtl_FingerPatternItems";
            ((System.Windows.Forms.TabControl)this.tabCtl_FingerPatternItems).SelectedIndex = 0;
            ((System.Windows.Forms.Control)this.tabCtl_FingerPatternItems).Size = new System.Drawing.Size(483, 532);
            ((System.Windows.Forms.TabControl)this.tabCtl_FingerPatternItems).SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabCtl_FingerPatternItems.Style = Sunny.UI.UIStyle.Custom;
            this.tabCtl_FingerPatternItems.TabBackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            ((System.Windows.Forms.Control)this.tabCtl_FingerPatternItems).TabIndex = 3;
            this.tabCtl_FingerPatternItems.TabSelectedColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.tabCtl_FingerPatternItems.TabSelectedForeColor = System.Drawing.Color.FromArgb(110, 190, 40);
            this.tabCtl_FingerPatternItems.TabSelectedHighColor = System.Drawing.Color.FromArgb(110, 190, 40);
            this.tabCtl_FingerPatternItems.TabUnSelectedForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            tabCtl_FingerPatternItems.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            ((System.Windows.Forms.TabControl)this.tabCtl_FingerPatternItems).SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
            ///
            /// tabPage_Pen
            ///
            this.tabPage_Pen.BackColor = System.Drawing.Color.FromArgb(238, 251, 250);
            this.tabPage_Pen.Controls.Add(this.tabCtl_PenPatternItems);
            this.tabPage_Pen.Location = new System.Drawing.Point(0, 60);
            this.tabPage_Pen.Name = "tabPage_Pen";
            this.tabPage_Pen.Size = new System.Drawing.Size(483, 532);
            this.tabPage_Pen.TabIndex = 1;
            this.tabPage_Pen.Text = "Pen";
            ///
            /// tabCtl_PenPatternItems
            ///
            ((System.Windows.Forms.TabControl)this.tabCtl_PenPatternItems).Alignment = System.Windows.Forms.TabAlignment.Left;
            ((System.Windows.Forms.Control)this.tabCtl_PenPatternItems).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.TabControl)this.tabCtl_PenPatternItems).DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            ((System.Windows.Forms.Control)this.tabCtl_PenPatternItems).Font = new System.Drawing.Font("微軟正黑體", 12F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            ((System.Windows.Forms.Control)this.tabCtl_PenPatternItems).Location = new System.Drawing.Point(0, 0);
            this.tabCtl_PenPatternItems.MenuStyle = Sunny.UI.UIMenuStyle.Custom;
            ((System.Windows.Forms.TabControl)this.tabCtl_PenPatternItems).Multiline = true;
            ((System.Windows.Forms.Control)this.tabCtl_PenPatternItems).Name = "tabCtl_PenPatternItems";
            ((System.Windows.Forms.TabControl)this.tabCtl_PenPatternItems).SelectedIndex = 0;
            ((System.Windows.Forms.Control)this.tabCtl_PenPatternItems).Size = new System.Drawing.Size(483, 532);
            ((System.Windows.Forms.TabControl)this.tabCtl_PenPatternItems).SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabCtl_PenPatternItems.TabBackColor = System.Drawing.Color.FromArgb(251, 245, 233);
            ((System.Windows.Forms.Control)this.tabCtl_PenPatternItems).TabIndex = 4;
            this.tabCtl_PenPatternItems.TabSelectedColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.tabCtl_PenPatternItems.TabUnSelectedForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
        }
    }
}
