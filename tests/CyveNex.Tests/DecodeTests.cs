using CommonExt;
using CyveNex;
using Xunit;

namespace CyveNex.Tests
{
    public class DecodeTests
    {
        /// <summary>
        /// A V6 mutual CDC feature report (ID 0x08): X and Y start little-endian at 2~5, signed
        /// 16-bit samples from 6. The samples fill the panel X first and wrap to the next row.
        /// </summary>
        [Fact]
        public void V6MutualFrameFillsPanelFromItsStartCell()
        {
            NotStaticVar lv = new NotStaticVar();
            lv.Var_Multi.DevPanelInfo = new Panel_Info();
            lv.Var_Multi.DevPanelInfo.iAA_X = 4;
            lv.Var_Multi.DevPanelInfo.iAA_Y = 3;
            lv.VarCDCTool_Multi.MutualData = new int[4, 3];

            byte[] frame = new byte[1031];
            frame[0] = 0x08;
            frame[2] = 2;                       // X = 2
            frame[4] = 0;                       // Y = 0
            short[] samples = { 100, -5, 300, 7 };
            for (int i = 0; i < samples.Length; i++)
            {
                frame[6 + 2 * i] = (byte)(samples[i] & 0xFF);
                frame[7 + 2 * i] = (byte)((samples[i] >> 8) & 0xFF);
            }
            string format = "0x08,0x407;" + string.Format(DecodeFormat.CDC_RawData.Format, 13, 14);

            DecodeMethod_V6 decoder = new DecodeMethod_V6(ref lv);
            Assert.True(decoder.Decode_CDC_MutualRawData(frame.Length, frame, format));

            Assert.Equal(100, lv.VarCDCTool_Multi.MutualData[2, 0]);
            Assert.Equal(-5, lv.VarCDCTool_Multi.MutualData[3, 0]);
            Assert.Equal(300, lv.VarCDCTool_Multi.MutualData[0, 1]);
            Assert.Equal(7, lv.VarCDCTool_Multi.MutualData[1, 1]);
            Assert.Equal(0, lv.VarCDCTool_Multi.MutualData[2, 1]);

            // A start cell outside the panel is refused.
            frame[2] = 5;
            Assert.False(decoder.Decode_CDC_MutualRawData(frame.Length, frame, format));
        }
    }
}
