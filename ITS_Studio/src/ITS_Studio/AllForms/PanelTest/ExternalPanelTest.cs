/*
 * A borderless form that maximizes when it loads and, on Escape or Ctrl+F, passes its stored
 * position and size to the _returnControl callback, then hides. Closing the form also invokes the
 * callback. No constructor sets the callback, so it must be assigned afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FuncMethodCmd;


namespace ITS_Studio.AllForms.PanelTest
{
    public partial class ExternalPanelTest : Form
    {
        Size size = new Size();
        public ReturnControl _returnControl;
        public ExternalPanelTest()
        {
            InitializeComponent();
            this.KeyPreview = true;
        }

        /// <summary>
        /// The values are stored and passed back unchanged; the parameterless constructor leaves
        /// them at zero with an empty Size.
        /// </summary>
        public ExternalPanelTest(int XDIR,int YDIR,Size SIZE)
        {
            InitializeComponent();
            this.KeyPreview = true;

            x_dir = XDIR;
            y_dir = YDIR;
            size = SIZE;
        }


        int x_dir = 0;
        int y_dir = 0;

        public delegate void ReturnControl(int x, int y, Size size);

        private void ExternalPanelTest_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
        }

        private void ExternalPanelTest_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                case Keys.F:
                    if (e.KeyCode == Keys.F)        // for 98板使用的F鍵
                    {
                        // F without Ctrl falls through and does nothing.
                        if (!e.Control)
                        {
                            return;
                        }
                    }
                    if (_returnControl != null)
                    {
                        _returnControl(x_dir,y_dir,size);
                    }
                    // Hiding keeps the form alive, so FormClosing does not run and the callback
                    // fires once here.
                    this.Hide();
                    break;             
            }
        }

        /// <summary>
        /// Covers the close path, so the caller gets the values whether the form is hidden or
        /// closed.
        /// </summary>
        private void ExternalPanelTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_returnControl != null)
            {
                _returnControl(x_dir, y_dir, size);
            }
        }
    }
}
