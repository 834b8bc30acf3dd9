/*
 * Identifies a log layout by channel counts, IC type and ini file name, and keeps an id and a
 * count. Equality ignores the id and count, and a match increments the count of the instance whose
 * Equals was called.
 */
using System;

namespace LogAnalysis_Tool.Func
{
    public class LogInfo : IEquatable<LogInfo>
    {

        public LogInfo(int x, int y, string t, int cnt, int id , string FN)
        {
            iChannelX = x;
            iChannelY = y;
            IC_type = t;
            icnt = cnt;
            iId = id;
            Ini_FN = FN;
        }

        public int iChannelX { get; set; }

        public int iChannelY { get; set; }

        public string IC_type { get; set; }

        public string Ini_FN { get; set; }

        public int icnt { get; set; }

        public int iId { get; set; }

        public bool Equals(LogInfo other)
        {
            // iId is not compared, so two entries with different ids still match and the match is
            // tallied on this instance.
            if (this.iChannelX == other.iChannelX && this.iChannelY == other.iChannelY && this.IC_type == other.IC_type && this.Ini_FN == other.Ini_FN)
            {
                this.icnt = this.icnt + 1;
                return true;
            }
            return false;
        }
    }
}
