using System;
using System.ComponentModel;
using System.Drawing;

namespace LogAnalysis_Tool.Forms
{
    partial class UC_BlockFm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_X0 = new System.Windows.Forms.Label();
            this.lb_Y0 = new System.Windows.Forms.Label();
            this.tb_x0 = new System.Windows.Forms.TextBox();
            this.tb_y0 = new System.Windows.Forms.TextBox();
            this.tb_x1 = new System.Windows.Forms.TextBox();
            this.lb_X1 = new System.Windows.Forms.Label();
            this.tb_y1 = new System.Windows.Forms.TextBox();
            this.lb_Y1 = new System.Windows.Forms.Label();
            this.tb_max = new System.Windows.Forms.TextBox();
            this.lb_max = new System.Windows.Forms.Label();
            this.tb_min = new System.Windows.Forms.TextBox();
            this.lb_min = new System.Windows.Forms.Label();
            this.tb_thr = new System.Windows.Forms.TextBox();
            this.lb_thr = new System.Windows.Forms.Label();
            this.btn_set = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.vScrollBar_max = new System.Windows.Forms.VScrollBar();
            this.vScrollBar_min = new System.Windows.Forms.VScrollBar();
            this.vScrollBar_thr = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // lb_X0
            // 
            this.lb_X0.AutoSize = true;
            this.lb_X0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lb_X0.Location = new System.Drawing.Point(4, 14);
            this.lb_X0.Name = "lb_X0";
            this.lb_X0.Size = new System.Drawing.Size(26, 15);
            this.lb_X0.TabIndex = 0;
            this.lb_X0.Text = "SX:";
            // 
            // lb_Y0
            // 
            this.lb_Y0.AutoSize = true;
            this.lb_Y0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lb_Y0.Location = new System.Drawing.Point(4, 41);
            this.lb_Y0.Name = "lb_Y0";
            this.lb_Y0.Size = new System.Drawing.Size(25, 15);
            this.lb_Y0.TabIndex = 1;
            this.lb_Y0.Text = "SY:";
            // 
            // tb_x0
            // 
            this.tb_x0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tb_x0.Location = new System.Drawing.Point(27, 9);
            this.tb_x0.Name = "tb_x0";
            this.tb_x0.Size = new System.Drawing.Size(32, 21);
            this.tb_x0.TabIndex = 2;
            // 
            // tb_y0
            // 
            this.tb_y0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tb_y0.Location = new System.Drawing.Point(27, 36);
            this.tb_y0.Name = "tb_y0";
            this.tb_y0.Size = new System.Drawing.Size(32, 21);
            this.tb_y0.TabIndex = 3;
            // 
            // tb_x1
            // 
            this.tb_x1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tb_x1.Location = new System.Drawing.Point(83, 9);
            this.tb_x1.Name = "tb_x1";
            this.tb_x1.Size = new System.Drawing.Size(32, 21);
            this.tb_x1.TabIndex = 5;
            // 
            // lb_X1
            // 
            this.lb_X1.AutoSize = true;
            this.lb_X1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lb_X1.Location = new System.Drawing.Point(60, 14);
            this.lb_X1.Name = "lb_X1";
            this.lb_X1.Size = new System.Drawing.Size(26, 15);
            this.lb_X1.TabIndex = 4;
            this.lb_X1.Text = "EX:";
            // 
            // tb_y1
            // 
            this.tb_y1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tb_y1.Location = new System.Drawing.Point(83, 37);
            this.tb_y1.Name = "tb_y1";
            this.tb_y1.Size = new System.Drawing.Size(32, 21);
            this.tb_y1.TabIndex = 7;
            // 
            // lb_Y1
            // 
            this.lb_Y1.AutoSize = true;
            this.lb_Y1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lb_Y1.Location = new System.Drawing.Point(60, 42);
            this.lb_Y1.Name = "lb_Y1";
            this.lb_Y1.Size = new System.Drawing.Size(25, 15);
            this.lb_Y1.TabIndex = 6;
            this.lb_Y1.Text = "EY:";
            // 
            // tb_max
            // 
            this.tb_max.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tb_max.Location = new System.Drawing.Point(154, 9);
            this.tb_max.Name = "tb_max";
            this.tb_max.Size = new System.Drawing.Size(55, 21);
            this.tb_max.TabIndex = 9;
            // 
            // lb_max
            // 
            this.lb_max.AutoSize = true;
            this.lb_max.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lb_max.Location = new System.Drawing.Point(120, 14);
            this.lb_max.Name = "lb_max";
            this.lb_max.Size = new System.Drawing.Size(36, 15);
            this.lb_max.TabIndex = 8;
            this.lb_max.Text = "MAX:";
            // 
            // tb_min
            // 
            this.tb_min.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tb_min.Location = new System.Drawing.Point(153, 36);
            this.tb_min.Name = "tb_min";
            this.tb_min.Size = new System.Drawing.Size(55, 21);
            this.tb_min.TabIndex = 11;
            // 
            // lb_min
            // 
            this.lb_min.AutoSize = true;
            this.lb_min.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lb_min.Location = new System.Drawing.Point(120, 41);
            this.lb_min.Name = "lb_min";
            this.lb_min.Size = new System.Drawing.Size(33, 15);
            this.lb_min.TabIndex = 10;
            this.lb_min.Text = "MIN:";
            // 
            // tb_thr
            // 
            this.tb_thr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tb_thr.Location = new System.Drawing.Point(26, 65);
            this.tb_thr.Name = "tb_thr";
            this.tb_thr.Size = new System.Drawing.Size(61, 21);
            this.tb_thr.TabIndex = 13;
            // 
            // lb_thr
            // 
            this.lb_thr.AutoSize = true;
            this.lb_thr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lb_thr.Location = new System.Drawing.Point(2, 70);
            this.lb_thr.Name = "lb_thr";
            this.lb_thr.Size = new System.Drawing.Size(28, 15);
            this.lb_thr.TabIndex = 12;
            this.lb_thr.Text = "Thr:";
            // 
            // btn_set
            // 
            this.btn_set.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btn_set.Location = new System.Drawing.Point(115, 67);
            this.btn_set.Name = "btn_set";
            this.btn_set.Size = new System.Drawing.Size(68, 23);
            this.btn_set.TabIndex = 14;
            this.btn_set.Text = "SET";
            this.btn_set.UseVisualStyleBackColor = true;
            this.btn_set.Click += new System.EventHandler(this.btn_set_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btn_cancel.Location = new System.Drawing.Point(184, 67);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(67, 23);
            this.btn_cancel.TabIndex = 15;
            this.btn_cancel.Text = "CANCEL";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // vScrollBar_max
            // 
            this.vScrollBar_max.Location = new System.Drawing.Point(212, 10);
            this.vScrollBar_max.Name = "vScrollBar_max";
            this.vScrollBar_max.Size = new System.Drawing.Size(24, 23);
            this.vScrollBar_max.TabIndex = 16;
            this.vScrollBar_max.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // vScrollBar_min
            // 
            this.vScrollBar_min.Location = new System.Drawing.Point(212, 37);
            this.vScrollBar_min.Name = "vScrollBar_min";
            this.vScrollBar_min.Size = new System.Drawing.Size(24, 23);
            this.vScrollBar_min.TabIndex = 17;
            this.vScrollBar_min.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // vScrollBar_thr
            // 
            this.vScrollBar_thr.Location = new System.Drawing.Point(90, 65);
            this.vScrollBar_thr.Name = "vScrollBar_thr";
            this.vScrollBar_thr.Size = new System.Drawing.Size(24, 23);
            this.vScrollBar_thr.TabIndex = 18;
            this.vScrollBar_thr.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // UC_BlockFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 98);
            this.ControlBox = false;
            this.Controls.Add(this.vScrollBar_thr);
            this.Controls.Add(this.vScrollBar_min);
            this.Controls.Add(this.vScrollBar_max);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_set);
            this.Controls.Add(this.tb_thr);
            this.Controls.Add(this.lb_thr);
            this.Controls.Add(this.tb_min);
            this.Controls.Add(this.lb_min);
            this.Controls.Add(this.tb_max);
            this.Controls.Add(this.lb_max);
            this.Controls.Add(this.tb_y1);
            this.Controls.Add(this.lb_Y1);
            this.Controls.Add(this.tb_x1);
            this.Controls.Add(this.lb_X1);
            this.Controls.Add(this.tb_y0);
            this.Controls.Add(this.tb_x0);
            this.Controls.Add(this.lb_Y0);
            this.Controls.Add(this.lb_X0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UC_BlockFm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lb_X0;
        private System.Windows.Forms.Label lb_Y0;
        private System.Windows.Forms.TextBox tb_x0;
        private System.Windows.Forms.TextBox tb_y0;
        private System.Windows.Forms.TextBox tb_x1;
        private System.Windows.Forms.Label lb_X1;
        private System.Windows.Forms.TextBox tb_y1;
        private System.Windows.Forms.Label lb_Y1;
        private System.Windows.Forms.TextBox tb_max;
        private System.Windows.Forms.Label lb_max;
        private System.Windows.Forms.TextBox tb_min;
        private System.Windows.Forms.Label lb_min;
        private System.Windows.Forms.TextBox tb_thr;
        private System.Windows.Forms.Label lb_thr;
        private System.Windows.Forms.Button btn_set;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.VScrollBar vScrollBar_max;
        private System.Windows.Forms.VScrollBar vScrollBar_min;
        private System.Windows.Forms.VScrollBar vScrollBar_thr;
    }
}
