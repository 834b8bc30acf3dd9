using System.Drawing;

namespace FuncMethodCmd.Properties
{
    /// <summary>
    /// The pattern pictures put in the panel-test Excel report. The project's .resx is not in the
    /// sources, so each picture is a blank placeholder drawn in code.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank()
        {
            Bitmap bmp = new Bitmap(64, 64);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
            }
            return bmp;
        }

        internal static Bitmap Line { get { return Blank(); } }

        internal static Bitmap Dot { get { return Blank(); } }

        internal static Bitmap ContinuouslyDrawing { get { return Blank(); } }

        internal static Bitmap Circle { get { return Blank(); } }
    }
}
