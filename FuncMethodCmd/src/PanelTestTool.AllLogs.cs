
/*
 * Hands the pattern test results to the Excel log writer, and adds a helper that turns an image
 * into bytes, plus two small nested types.
 */
using ThirdPartyTools;

using NPOI.XSSF.UserModel;


using CommonExt;

using FuncMethodCmd.Tools;
using FuncMethodCmd.Tools.ProcessorTools;
using System.Xml.Serialization;
using System.Drawing;



namespace FuncMethodCmd
{
    /// <summary>
    /// 测试系统工具类
    /// </summary>
    public partial class PanelTestTool
    {


        #region "Devide WriteLog to Score & Multi"
        public void GenAllLog()
        {
            // With no results, no log is written at all.
            if (m_Panel_LocalVar.VarPanelTest_Multi.AllPatternTestResultData.Count > 0)
            {
                foreach (var item in m_Panel_LocalVar.VarPanelTest_Multi.AllPatternTestResultData)
                {

                    // Each pass overwrites TotalLog, so after the loop it holds only the value
                    // enumerated last; with three entries, the first two are replaced.
                    m_Panel_LocalVar.VarPanelTest_Multi.TotalLog = item.Value;
                }

                WriteLog_Xls();
            }
        }

        public static byte[] ImageToByte(Image img)
        {
            ImageConverter converter = new ImageConverter();
            // ImageConverter encodes the image into a byte array, which the cast takes as the
            // result.
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        enum emLogType
        {
            FullData = 1, //完整的LOG，包括LSM_result和TestResult
            Simple = 2,   //精简LOG，只包括LSM_result
        }
        #endregion



        public struct LineEquation
        {
            public double k;
            public double b;
        }
    }
}
