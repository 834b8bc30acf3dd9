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

        /// <summary>
        /// A V6 key read in the format the flows build (CDC_TYPE and CDC_NAME by enum name)
        /// fills MutualKey and the key short values, though the format is upper-cased first.
        /// </summary>
        [Fact]
        public void V6MutualKeyFrameIsDecodedByItsModeName()
        {
            NotStaticVar lv = new NotStaticVar();
            lv.Var_Multi.DevPanelInfo = new Panel_Info();
            lv.Var_Multi.DevPanelInfo.iKeyAmounts = 2;
            lv.VarCDCTool_Multi.MutualKey = new int[2];

            byte[] frame = { 0, 0, 0, 0, 0, 0, 0x34, 0x12, 0x05, 0x00, 0x07, 0x00 };
            string format = "0x00,0x05;" + string.Format(DecodeFormat.CDC_KeyRawData.Format, 11, enCDC_DecodeType.MUTUAL_KEY, V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Key);

            Assert.True(new DecodeMethod_V6(ref lv).Decode_CDC_KeyRawData(0, frame, format));
            Assert.Equal(new[] { 0x1234, 5 }, lv.VarCDCTool_Multi.MutualKey);
            Assert.Equal(new[] { 0x1234, 5 }, lv.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.X_SLK].ListArray);
            Assert.Equal(new[] { 7 }, lv.VarCDCTool_Multi.Dic_ShortValue[SHORT_NAME.Y_SLK].ListArray);
        }

        /// <summary>
        /// A V3 new-open read whose cuts hold more samples than the panel has cells fills the
        /// grid once and stops, without writing past its last row.
        /// </summary>
        [Fact]
        public void V3NewOpenCutsBeyondTheGridStopAtItsEnd()
        {
            NotStaticVar lv = new NotStaticVar();
            lv.Var_Multi.DevPanelInfo = new Panel_Info();
            lv.Var_Multi.DevPanelInfo.iAA_X = 4;
            lv.Var_Multi.DevPanelInfo.iAA_Y = 3;
            lv.Var_Multi.DevPanelInfo.g_KeyInfo = new Key_Prototype(enKey_Mode.NO_Key, null);
            lv.VarCDCTool_Multi.MutualData = new int[4, 3];

            // Two 64-byte cuts of 30 samples each (header of 4 bytes), starting at cell (0, 0).
            byte[] frame = new byte[128];
            for (int n = 0; n < 12; n++)
                frame[4 + n * 2] = (byte)(n + 1);
            string format = "0x29:0x80,0x00:ROW,2:COL,3:HEADER,4;DECODECUTS,2";

            Assert.True(new DecodeMethod_V3(ref lv).Parse_NewOpen_Data_HID(new System.Collections.Generic.List<byte>(frame), format));
            Assert.Equal(1, lv.VarCDCTool_Multi.MutualData[0, 0]);
            Assert.Equal(12, lv.VarCDCTool_Multi.MutualData[3, 2]);
        }

        /// <summary>
        /// Signed 16-bit key data keeps its sign: 0xFFF6 is -10, unsigned it is 65526.
        /// </summary>
        [Fact]
        public void V3SignedKeyDataKeepsNegativeValues()
        {
            NotStaticVar lv = new NotStaticVar();
            lv.VarCDCTool_Multi.MutualKey = new int[2];
            byte[] frame = { 0, 0, 0, 0, 0, 0, 0xF6, 0xFF, 0x05, 0x00 };
            string format = "0x29:0x02:0x00:0x00:START,6;DATA_RESOLUTION_MUTUAL,_16_BITS:CDC_SIGNED_MUTUAL,{0}:STDEVICETYPE,I2C";

            Assert.True(new DecodeMethod_V3(ref lv).Decode_CDC_KeyRawData(0, frame, string.Format(format, "_SIGNED")));
            Assert.Equal(new[] { -10, 5 }, lv.VarCDCTool_Multi.MutualKey);
            Assert.True(new DecodeMethod_V3(ref lv).Decode_CDC_KeyRawData(0, frame, string.Format(format, "_UNSIGNED")));
            Assert.Equal(new[] { 65526, 5 }, lv.VarCDCTool_Multi.MutualKey);
        }
    }
}
