using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CommonExt;
using CSharp_PlayBar;
using Xunit;

namespace CyveNex.Tests
{
    /// <summary>
    /// ParseLog's frame index (Capture_All_TagID) and the frame reads built on it.
    /// </summary>
    public class ParseLogTests : IDisposable
    {
        private readonly string m_File = Path.Combine(Path.GetTempPath(), "ParseLogTests_" + Guid.NewGuid().ToString("N") + ".log");

        public void Dispose()
        {
            File.Delete(m_File);
        }

        private _FileEmployee Index(string text)
        {
            File.WriteAllText(m_File, text, Encoding.UTF8);     // with a byte-order mark
            _FileEmployee employee = new _FileEmployee();
            employee.FileName = m_File;
            new ParseLog().Capture_All_TagID(m_File, ref employee.ID_Table);
            return employee;
        }

        /// <summary>
        /// Lines with multi-byte characters before a painting frame: the frame is found at its
        /// byte position and its third line gives the paint bytes.
        /// </summary>
        [Fact]
        public void PaintingFrameAfterMultiByteText()
        {
            _FileEmployee employee = Index("#1@10ms\nInfo 測試\n01,02,03\n#2@20ms\nInfo 測試\n0A,0B,0C\n");

            List<byte> paint;
            Assert.True(new ParseLog().Transfer_Painting(employee, 2, out paint));
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C }, paint);
        }

        /// <summary>
        /// Frame 2 is missing from the log: frame 1's read stops at frame 3, so a block frame 1
        /// lacks stays empty.
        /// </summary>
        [Fact]
        public void CdcFrameBeforeMissingFrame_TakesNoBlockOfTheNextFrame()
        {
            _FileEmployee employee = Index("#1@10ms\n[MC:\n1,2\n#3@30ms\n[MC:\n5,6\n[SC-X:\n7,8\n");

            ParseLog._CDC_Datas cdc = new ParseLog._CDC_Datas();
            Assert.True(new ParseLog().Transfer_CDC(employee, 1, ref cdc));
            Assert.Equal(new short[] { 1, 2 }, cdc.CDC);
            Assert.Empty(cdc.Self_X);
        }
    }
}
