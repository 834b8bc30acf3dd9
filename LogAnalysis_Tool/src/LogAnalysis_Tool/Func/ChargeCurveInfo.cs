/*
 * Describes a charge-curve sweep by start, step and end plus a count. Equality compares only the
 * three sweep values, and a match also increments the count of the instance whose Equals was
 * called.
 */
using System;

namespace LogAnalysis_Tool.Func
{
    public class ChargeCurveInfo : IEquatable<ChargeCurveInfo>
    {

        public ChargeCurveInfo(int start, int step, int end, int cnt)
        { 
            istart = start;
            istep = step;
            iend = end;
            icnt = cnt;
        }

        public int istart { get; set; }

        public int istep { get; set; }

        public int iend { get; set; }

        public int icnt { get; set; }

        public bool Equals(ChargeCurveInfo other)
        {
            if (this.istart == other.istart && this.istep == other.istep && this.iend == other.iend)
            {
                // The comparison has a side effect: each successful match tallies one more
                // occurrence on this instance.
                this.icnt = this.icnt + 1;
                return true;
            }
            return false;
        }
    }
}
