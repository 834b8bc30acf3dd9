namespace ITS_Studio.AllForms.PanelTest
{
    partial class ExternalPanelTest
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
            this.SuspendLayout();
            // 
            // ExternalPanelTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(245)))), ((int)(((byte)(233)))));
            this.ClientSize = new System.Drawing.Size(696, 505);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "ExternalPanelTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ExternalPanelTest";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExternalPanelTest_FormClosing);
            this.Load += new System.EventHandler(this.ExternalPanelTest_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExternalPanelTest_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
