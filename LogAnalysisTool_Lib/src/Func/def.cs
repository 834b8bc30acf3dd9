/*
 * totaltype ends enDF at 7, the number of kinds before it; strBarData pairs a count with file
 * names.
 */
using System.Collections.Generic;
namespace LogAnalysisTool_Lib.Func
{
    public enum enDF { _Avg, _Max, _Min, _P2P, _RawD, _LimitMax, _LimitMin, totaltype };
    public struct strBarData
    {
        public int iTotalCnt;
        public List<string> filename;
    }
}
