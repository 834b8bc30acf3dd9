/*
 * A Windows Forms page that shows the supported profile version and channel text, a fixed table of
 * matching analyzer, profile and log versions, and buttons to load a profile .ini or upgrade it
 * into a new file. The host embeds it in one of its panels through MountMyForm. Loading and
 * upgrading both write into the shared GBV.m_PF_Thr, refill it with GBV.GetProfileDetail, and then
 * redraw the labels from it. Upgrade does nothing until a profile has been loaded and
 * GBV.m_def_ini is non-empty, because it reads the loaded file's path from GBV.m_PF_Thr.file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LogAnalysisTool_Lib.Func;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Specialized;
using System.Drawing;


namespace LogAnalysis_Tool.Forms
{   
    public class AboutToolInfoFm : Form
    {
        /// <summary>
        /// Host form. Upgrade reaches through it to AnalysisFm.m_st.m_template_pro_proc and passes
        /// that by reference to UpdatePF_Flow.
        /// </summary>
        MainForm m_inMainForm;
        /// <summary>
        /// Panel this form was mounted into, recorded by MountMyForm.
        /// </summary>
        Panel m_MainPanel = null;
		/// <summary>
		/// Log version shown in the first grid row, next to the running build's ProductVersion and
		/// m_profile_version.
		/// </summary>
		private string m_log_version = "0.0.3.2";
		private string m_profile_version = "1.0.3.14";
        /// <summary>
        /// Upgrade calls UpdatePF_Flow and then SavePF on this same instance, in that order.
        /// </summary>
        public ProfileProcFunc m_profunc = new ProfileProcFunc();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lb_profile_ver;
        private System.Windows.Forms.Label lb_channel;
        private System.Windows.Forms.Button button1;
        public System.Windows.Forms.Label tx_Profilefile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.Button btn_upgrade;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer splitContainer1;

        /// <summary>
        /// Sets the two labels from the caller's strings, then fills the grid. Columns are Analyzer
        /// Ver, Profile Ver and Log Ver.
        /// </summary>
        public AboutToolInfoFm(MainForm MyMainForm,string profile_ver, string channel)
        {
            InitializeComponent();
            this.m_inMainForm = MyMainForm;
			lb_profile_ver.Text = profile_ver;
			lb_channel.Text = channel;

            // Hard code for different tool versions
			this.dataGridView.Rows.Add();
			// i is the index of the row just added. Each block writes cells 0 and 1 at i and
			// post-increments on cell 2, so i moves on once per row: the first block fills row 0
			// and leaves i at 1.
			int i = 0;
			// Row 0 is the running build: Application.ProductVersion with this class's profile and
			// log version fields.
			this.dataGridView.Rows[i].Cells[0].Value = Application.ProductVersion; 
			this.dataGridView.Rows[i].Cells[1].Value = this.m_profile_version;
			this.dataGridView.Rows[i++].Cells[2].Value = this.m_log_version;
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "2.0.0.0";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.14";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.3.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.11.2";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.13";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.3.1";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.11.1";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.12";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.3.1";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.11.0";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.12";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.3.0";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.10.8";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.11";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.2.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.10.7";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.11";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.2.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.10.6";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.11";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.2.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.10.5";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.11";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.2.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.10.4";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.10";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.2.1";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.10.3";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.9";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.2.0";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.10.2";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.9";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.2.0";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.10.1";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.8";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.9";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.10.0";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.8";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.9";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.9.6";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.7";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.8";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.9.5";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.6";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.7";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.8.0";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.3";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.7.3";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.3";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.7.2";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.3";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.7.1";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.3";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.7.0";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.3";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.2";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.5.9";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.1";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.1";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.5.8";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.1";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.1";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.5.7";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.1";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.1";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.5.6";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.1";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.1";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.5.5";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.1";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.1";
			
			this.dataGridView.Rows.Add();
			this.dataGridView.Rows[i].Cells[0].Value = "1.0.5.3";
			this.dataGridView.Rows[i].Cells[1].Value = "1.0.3.1";
			this.dataGridView.Rows[i++].Cells[2].Value = "0.0.1.0";
			

			// Sums the row heights to size the grid. AllowUserToAddRows is false, so no empty
			// new-row is counted. The 30-pixel column header is not included here, unlike in the
			// DataBindingComplete handler.
			int gridH = 0;
			foreach (DataGridViewRow row in this.dataGridView.Rows)
			{
				gridH += row.Height;
			}
			
			this.dataGridView.Height = gridH;
			
			// Processes pending window messages before the constructor returns.
			Application.DoEvents();
        }

        /// <summary>
        /// Turns the form into a child control. TopLevel must be false before a Form can be added
        /// to another control's Controls. Show is needed because the added form is otherwise not
        /// visible.
        /// </summary>
        public void MountMyForm(Panel inPanel)
        {
            m_MainPanel = inPanel;
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;
            inPanel.Controls.Add(this);
            this.Show();
            
        }

        /// <summary>
        /// Opens in the folder of GBV.histroy_profile if that file exists, and otherwise in the
        /// Profile folder under the application base directory.
        /// </summary>
        private void LoadProfile_Click(object sender, EventArgs e) {
            OpenFileDialog openProfileFile = new OpenFileDialog();
            openProfileFile.Filter = "Profile (*.ini)|*.ini";
            if (System.IO.File.Exists(GBV.histroy_profile))
                openProfileFile.InitialDirectory = System.IO.Path.GetDirectoryName(GBV.histroy_profile);
            else
                openProfileFile.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + "Profile";
            openProfileFile.FileName = "";
            openProfileFile.CheckFileExists = true;
            openProfileFile.CheckPathExists = true;
            openProfileFile.Multiselect = false;

            // On cancel nothing is saved or changed.
            if (openProfileFile.ShowDialog() != DialogResult.OK) return;
            // The chosen path is stored under Tool_Setting / Profile Path in
            // config\AnalyzerSetting.ini before any check on the file.
            INI_Tool_LAT myProFile = new INI_Tool_LAT(GBV.m_upper_path + "config\\AnalyzerSetting.ini");
            StringCollection tempCollection = new StringCollection();
            myProFile.IniWriteValue("Tool_Setting", "Profile Path", openProfileFile.FileName);
            tx_Profilefile.Text = openProfileFile.FileName;
            string strFile = openProfileFile.FileName;
            
            // Resets the colours to black, which undoes the blue that a successful upgrade sets.
            lb_profile_ver.ForeColor = System.Drawing.Color.Black;
            lb_channel.ForeColor = System.Drawing.Color.Black;
            tx_Profilefile.ForeColor = System.Drawing.Color.Black;

            // If the file is missing, the labels show NA and GBV.m_PF_Thr.file is cleared, so a
            // later Upgrade returns at its first check.
            if (!System.IO.File.Exists(openProfileFile.FileName)) {
                lb_profile_ver.Text = String.Format("NA");
                lb_channel.Text = String.Format("XChannel: NA, YChannel:NA");
                GBV.m_PF_Thr.file = "";
                return;
            }

            GBV.m_PF_Thr.file = strFile;
            // GetProfileDetail fills m_PF_Thr by reference. The labels then show ProfileVer with a
            // V prefix, plus the IC type and both channel counts.
            GBV.GetProfileDetail(GBV.m_PF_Thr.file, ref GBV.m_PF_Thr);

            lb_profile_ver.Text = String.Format("V{0}", GBV.m_PF_Thr.ProfileVer);
            lb_channel.Text = String.Format("IC type:{0}, XChannel: {1}, YChannel:{2}",GBV.m_PF_Thr.ICType, GBV.m_PF_Thr.iChannelX.ToString(), GBV.m_PF_Thr.iChannelY.ToString());
            
        }

		private void dataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			// Starts at 40 so the height leaves room for the column header as well as the rows.
			int h = 40;
			foreach (DataGridViewRow row in this.dataGridView.Rows)
			{
				h += row.Height;
			}
			this.dataGridView.Height = h;
		}

        private void btn_upgrade_Click(object sender, EventArgs e) {
            bool is_success = true;
            // Upgrade needs a loaded profile path and a non-empty GBV.m_def_ini. Without them the
            // click does nothing.
            if (GBV.m_PF_Thr.file=="" || GBV.m_def_ini=="" )return ;

            SaveFileDialog saveInfo = new SaveFileDialog();
            saveInfo.Filter = "INI File|*.ini";
            saveInfo.Title = "Save an INI File";
            saveInfo.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;

            if (saveInfo.ShowDialog() == DialogResult.OK) {
                // FilterIndex 1 is the only filter, INI File.
                if (saveInfo.FileName != "" && saveInfo.FilterIndex == 1) {
                    // Updates from the loaded profile using the main form's template. If this
                    // returns false, nothing is written and only Fail is shown.
                    is_success = m_profunc.UpdatePF_Flow(GBV.m_PF_Thr.file, ref m_inMainForm.AnalysisFm.m_st.m_template_pro_proc);
                    if (is_success == true) { 
                    try
			        {
				        m_profunc.SavePF(saveInfo.FileName,false) ;

                        string strFile = File.ReadAllText(saveInfo.FileName);
                        // With Multiline, ^ matches at each line start. A run of two or more lines
                        // holding only space separators and CRLF collapses to one CRLF. For
                        // example, "a\r\n\r\n\r\nb" becomes "a\r\n\r\nb", which leaves one blank
                        // line. Lines ending in a bare LF are not matched.
                        string strOutPut = Regex.Replace(strFile, "(^\\p{Zs}*\\r\\n){2,}", "\r\n", RegexOptions.Multiline);
                        File.WriteAllText(saveInfo.FileName, strOutPut);

                        MessageBox.Show("Done", "Geneate a new profile", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        
                        // The saved file becomes the current profile. Its details are reloaded and
                        // shown in blue to mark a generated file.
                        GBV.m_PF_Thr.file = saveInfo.FileName;
                        GBV.GetProfileDetail(GBV.m_PF_Thr.file, ref GBV.m_PF_Thr);

                        lb_profile_ver.Text = String.Format("V{0}", GBV.m_PF_Thr.ProfileVer);
                        lb_profile_ver.ForeColor = System.Drawing.Color.Blue;

                        tx_Profilefile.Text = saveInfo.FileName;
                        tx_Profilefile.ForeColor = System.Drawing.Color.Blue;

                        lb_channel.Text = String.Format("IC type:{0} XChannel: {1}, YChannel:{2}", GBV.m_PF_Thr.ICType, GBV.m_PF_Thr.iChannelX.ToString(), GBV.m_PF_Thr.iChannelY.ToString());
                        lb_channel.ForeColor = System.Drawing.Color.Blue;
				    }
			        catch (Exception err)
			        {
				        // Any exception from saving, rewriting or reloading is shown here.
				        // Whatever state was set before the failing step stays as it is.
				        MessageBoxEx.Show(err.Message, "Geneate a new profile", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
			        }
                    }
                    else {
                        MessageBoxEx.Show("Fail", "Geneate a new profile", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    }
                }
            }
        }

        /// <summary>
        /// Attached to Panel1's Paint event. The body is empty, so Panel1 paints as it would
        /// without a handler.
        /// </summary>
        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
            
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void lb_channel_Click(object sender, EventArgs e) {

        }

        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// The designer components container is disposed only when disposing is true. The base Form
        /// always runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fill panel that holds a horizontal split. The top part, fixed at 196 pixels,
        /// carries the labels and the Load and Upgrade buttons. The bottom part holds the read-only
        /// grid with three columns that cannot be sorted. Button clicks are wired to
        /// LoadProfile_Click and btn_upgrade_Click. Layout is suspended while controls are
        /// configured and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lb_profile_ver = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_channel = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_upgrade = new System.Windows.Forms.Button();
            this.tx_Profilefile = new System.Windows.Forms.Label();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1196, 616);
            this.panel1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.lb_profile_ver);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.Controls.Add(this.lb_channel);
            this.splitContainer1.Panel1.Controls.Add(this.button1);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.btn_upgrade);
            this.splitContainer1.Panel1.Controls.Add(this.tx_Profilefile);
            this.splitContainer1.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel1_Paint);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView);
            this.splitContainer1.Size = new System.Drawing.Size(1196, 616);
            this.splitContainer1.SplitterDistance = 196;
            this.splitContainer1.TabIndex = 9;
            // 
            // lb_profile_ver
            // 
            this.lb_profile_ver.AutoSize = true;
            this.lb_profile_ver.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lb_profile_ver.Location = new System.Drawing.Point(243, 8);
            this.lb_profile_ver.Name = "lb_profile_ver";
            this.lb_profile_ver.Size = new System.Drawing.Size(51, 15);
            this.lb_profile_ver.TabIndex = 0;
            this.lb_profile_ver.Text = "V1.0.2.0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.label1.Location = new System.Drawing.Point(9, 6);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 17);
            this.label1.TabIndex = 8;
            this.label1.Text = "Supported Profile Version: ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb_channel
            // 
            this.lb_channel.AutoSize = true;
            this.lb_channel.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.lb_channel.Location = new System.Drawing.Point(9, 32);
            this.lb_channel.Margin = new System.Windows.Forms.Padding(0);
            this.lb_channel.Name = "lb_channel";
            this.lb_channel.Size = new System.Drawing.Size(61, 17);
            this.lb_channel.TabIndex = 1;
            this.lb_channel.Text = " V1.0.0.0";
            this.lb_channel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lb_channel.Click += new System.EventHandler(this.lb_channel_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.button1.Image = global::LogAnalysis_Tool.Properties.Resources.if_open_file_85334;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(12, 61);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(148, 43);
            this.button1.TabIndex = 2;
            this.button1.Text = "Load a profile";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.LoadProfile_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.label3.Location = new System.Drawing.Point(12, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 17);
            this.label3.TabIndex = 3;
            this.label3.Text = "Profile File:";
            // 
            // btn_upgrade
            // 
            this.btn_upgrade.BackColor = System.Drawing.SystemColors.Control;
            this.btn_upgrade.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.btn_upgrade.Image = global::LogAnalysis_Tool.Properties.Resources.upgrade;
            this.btn_upgrade.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_upgrade.Location = new System.Drawing.Point(166, 61);
            this.btn_upgrade.Name = "btn_upgrade";
            this.btn_upgrade.Size = new System.Drawing.Size(148, 43);
            this.btn_upgrade.TabIndex = 7;
            this.btn_upgrade.Text = "Upgrade";
            this.btn_upgrade.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_upgrade.UseVisualStyleBackColor = true;
            this.btn_upgrade.Click += new System.EventHandler(this.btn_upgrade_Click);
            // 
            // tx_Profilefile
            // 
            this.tx_Profilefile.AutoSize = true;
            this.tx_Profilefile.Font = new System.Drawing.Font("Century Gothic", 9.75F);
            this.tx_Profilefile.Location = new System.Drawing.Point(93, 120);
            this.tx_Profilefile.Name = "tx_Profilefile";
            this.tx_Profilefile.Size = new System.Drawing.Size(32, 17);
            this.tx_Profilefile.TabIndex = 4;
            this.tx_Profilefile.Text = " ";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView.ColumnHeadersHeight = 30;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowHeadersWidth = 20;
            this.dataGridView.RowTemplate.Height = 24;
            this.dataGridView.Size = new System.Drawing.Size(1196, 416);
            this.dataGridView.TabIndex = 5;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            this.dataGridView.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridView_DataBindingComplete);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Analyzer Ver";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Profile Ver";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Log Ver";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AboutToolInfoFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1196, 616);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AboutToolInfoFm";
            this.Text = "AboutToolInfoFm";
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
    
}
