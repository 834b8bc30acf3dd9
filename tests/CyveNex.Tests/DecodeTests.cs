using CommonExt;
using CyveNex;
using Xunit;

namespace CyveNex.Tests
{
    public class DecodeTests
    {
        /// <summary>
        /// A V6 mutual CDC chunk whose start cell (X, Y at bytes 2~5) lies outside the panel is
        /// refused and writes nothing.
        /// </summary>
        [Fact]
        public void V6MutualChunkOutsideThePanelIsRefused()
        {
            NotStaticVar lv = new NotStaticVar();
            lv.Var_Multi.DevPanelInfo = new Panel_Info();
            lv.Var_Multi.DevPanelInfo.iAA_X = 4;
            lv.Var_Multi.DevPanelInfo.iAA_Y = 3;
            lv.VarCDCTool_Multi.MutualData = new int[4, 3];

            byte[] frame = new byte[1031];
            frame[0] = 0x08;
            frame[2] = 5;                       // X = 5 on a 4-channel panel
            frame[6] = 100;
            string format = "0x08,0x407;" + string.Format(DecodeFormat.CDC_RawData.Format, 13, 14);

            Assert.False(new DecodeMethod_V6(ref lv).Decode_CDC_MutualRawData(frame.Length, frame, format));
            Assert.Equal(0, lv.VarCDCTool_Multi.MutualData[0, 0]);
        }
    }
}
