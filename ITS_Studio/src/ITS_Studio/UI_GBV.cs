using TalvaVan;

namespace ITS_Studio
{
    /// <summary>
    /// The program's globals: the device objects, the main window and the painting preview form.
    /// </summary>
    public static class UI_GBV
    {
        public static CtrlILIDevice[] mDev = new CtrlILIDevice[1];
        public static ITS_Tool fmITS_Tool;
        public static SensorTest_Painting fm_SensorTest_Painting;
    }
}
