using System.ComponentModel;
using System.Windows.Forms;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        private void InitializeComponentPart8()
        {
            ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(SensorTest_Setting));
            TreeNode treeNode1 = new System.Windows.Forms.TreeNode("System");
            TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Test Flow");
            TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Report");
            this.FWFixedPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.FWFixedPath.BackColor = System.Drawing.SystemColors.ControlLight;
            this.FWFixedPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FWFixedPath.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FWFixedPath.Location = new System.Drawing.Point(166, 18);
            this.FWFixedPath.Multiline = true;
            this.FWFixedPath.Name = "FWFixedPath";
            this.FWFixedPath.ReadOnly = true;
            this.FWFixedPath.Size = new System.Drawing.Size(447, 103);
            this.FWFixedPath.TabIndex = 3;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label20.Location = new System.Drawing.Point(96, 18);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(64, 16);
            this.label20.TabIndex = 2;
            this.label20.Text = "File Path :";
            // 
            // lbFW_FixedPageName
            // 
            this.lbFW_FixedPageName.AutoSize = true;
            this.tableLayoutPanel13.SetColumnSpan(this.lbFW_FixedPageName, 2);
            this.lbFW_FixedPageName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbFW_FixedPageName.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFW_FixedPageName.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbFW_FixedPageName.Location = new System.Drawing.Point(3, 0);
            this.lbFW_FixedPageName.Name = "lbFW_FixedPageName";
            this.lbFW_FixedPageName.Size = new System.Drawing.Size(1322, 19);
            this.lbFW_FixedPageName.TabIndex = 7;
            this.lbFW_FixedPageName.Text = "● Data Section";
            // 
            // treeView_MainSettings
            // 
            this.treeView_MainSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(245)))), ((int)(((byte)(233)))));
            this.treeView_MainSettings.CheckBoxes = true;
            this.treeView_MainSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_MainSettings.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView_MainSettings.HideSelection = false;
            this.treeView_MainSettings.Location = new System.Drawing.Point(0, 0);
            this.treeView_MainSettings.Name = "treeView_MainSettings";
            treeNode1.Checked = true;
            treeNode1.Name = "m_ndSystem";
            treeNode1.NodeFont = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode1.Text = "System";
            treeNode2.Name = "m_ndTestFlow";
            treeNode2.NodeFont = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode2.Text = "Test Flow";
            treeNode3.Checked = true;
            treeNode3.Name = "m_ndReport";
            treeNode3.NodeFont = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode3.Text = "Report";
            this.treeView_MainSettings.Nodes.AddRange(new TreeNode[] { treeNode1, treeNode2, treeNode3 });
            this.treeView_MainSettings.Size = new System.Drawing.Size(222, 724);
            this.treeView_MainSettings.TabIndex = 1;
            this.treeView_MainSettings.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeCheck);
            this.treeView_MainSettings.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_MainSettings_AfterCheck);
            this.treeView_MainSettings.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_MainSettings_AfterSelect);
            // 
            // PaintingTreeView
            // 
            this.PaintingTreeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(245)))), ((int)(((byte)(233)))));
            this.PaintingTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PaintingTreeView.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PaintingTreeView.HideSelection = false;
            this.PaintingTreeView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PaintingTreeView.Location = new System.Drawing.Point(0, 0);
            this.PaintingTreeView.Name = "PaintingTreeView";
            this.PaintingTreeView.Size = new System.Drawing.Size(292, 261);
            this.PaintingTreeView.TabIndex = 21;
            this.PaintingTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.PaintingTreeView_BeforeCollapse);
            this.PaintingTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewItem_AfterSelect);
            // 
            // SensorTest_Setting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(245)))), ((int)(((byte)(233)))));
            this.ClientSize = new System.Drawing.Size(1449, 752);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "SensorTest_Setting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SensorTest_Setting";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SensorTest_Setting_FormClosing);
            this.Load += new System.EventHandler(this.SensorTest_Setting_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SensorTest_Setting_KeyDown);
            this.Resize += new System.EventHandler(this.SensorTest_Setting_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tbSPEC_Settings.ResumeLayout(false);
            this.tpSystem.ResumeLayout(false);
            this.uiTabControlMenu1.ResumeLayout(false);
            this.tabPage_TriggerMode.ResumeLayout(false);
            this.uiGroupBox1.ResumeLayout(false);
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.groupBox_GPIO.ResumeLayout(false);
            this.uiTableLayoutPanel1.ResumeLayout(false);
            this.groupBox_Barcode.ResumeLayout(false);
            this.uiTableLayoutPanel2.ResumeLayout(false);
            this.tabPage_SensorTestStation.ResumeLayout(false);
            this.uiGroupBox2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage_FPC.ResumeLayout(false);
            this.gb_Fixture_Tip.ResumeLayout(false);
            this.tabPage_AutoGen.ResumeLayout(false);
            this.uigb_Autogen.ResumeLayout(false);
            this.uigb_Autogen.PerformLayout();
            this.tabPage_OperatorOption.ResumeLayout(false);
            this.uiGroupBox3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.uiPanel1.ResumeLayout(false);
            this.splitContainer8.Panel1.ResumeLayout(false);
            this.splitContainer8.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer8)).EndInit();
            this.splitContainer8.ResumeLayout(false);
            this.tpPaintingTest.ResumeLayout(false);
            this.gpPaintingItem.ResumeLayout(false);
            this.splitContainer9.Panel1.ResumeLayout(false);
            this.splitContainer9.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer9)).EndInit();
            this.splitContainer9.ResumeLayout(false);
            this.gpPaintingAttributes.ResumeLayout(false);
            this.TestLineAttribute.ResumeLayout(false);
            this.tpPainting_Rectangle.ResumeLayout(false);
            this.tableLayoutPanel_Rect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nuPaintingItemX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuPaintingItemY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuPaintingItemWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuPaintingItemHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu_W_Percent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nu_H_Percent)).EndInit();
            this.tpPainting_Cross.ResumeLayout(false);
            this.tableLayoutPanel_Cross.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nuCrossStartX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuCrossStartY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuCrossEndX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuCrossEndY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuCrossDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuCross_Distance_Percent)).EndInit();
            this.gpPaintingSPEC.ResumeLayout(false);
            this.tabControl_Painting.ResumeLayout(false);
            this.tabPage_Finger.ResumeLayout(false);
            this.tabPage_Pen.ResumeLayout(false);
            this.gb_monitorNum.ResumeLayout(false);
            this.tpUpgrade.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Upgrade)).EndInit();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.tpPanel_Info.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPanelInfoSPEC)).EndInit();
            this.tpShortTest.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvShortTestSPEC)).EndInit();
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_PatternDelayTime)).EndInit();
            this.Auto.ResumeLayout(false);
            this.Auto.PerformLayout();
            this.tpOpenTest.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.gpRawDataSPEC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRawDataSPEC)).EndInit();
            this.tpReport.ResumeLayout(false);
            this.gb_blackInfo.ResumeLayout(false);
            this.gb_blackInfo.PerformLayout();
            this.gb_FileName.ResumeLayout(false);
            this.gb_FileName.PerformLayout();
            this.gB_FilePath.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnReportPath)).EndInit();
            this.gB_StationName.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.gB_Log.ResumeLayout(false);
            this.gB_Log.PerformLayout();
            this.gB_ReportDir.ResumeLayout(false);
            this.gB_ReportDir.PerformLayout();
            this.tpUniformityTest.ResumeLayout(false);
            this.tpP2PTest.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_P2PTest_SPEC)).EndInit();
            this.tpMicroOpen.ResumeLayout(false);
            this.tpGpio_Test.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.groupBox17.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.GroupBox_SensorID.ResumeLayout(false);
            this.GroupBox_Bridge.ResumeLayout(false);
            this.groupBox_UART.ResumeLayout(false);
            this.groupBox_PinID.ResumeLayout(false);
            this.tpPower_Test.ResumeLayout(false);
            this.tableLayoutPanel12.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox_LVDFlag.ResumeLayout(false);
            this.tpFW_Fixed.ResumeLayout(false);
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_FWFixed_Upgrade)).EndInit();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
