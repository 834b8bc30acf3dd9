/*
 * Holds a numeric range from start to end, an integer count and a proportion.
 */
using System;

namespace LogAnalysisTool_Lib.Func
{
    public class distribute
    {
        public Double start;
        public Double end;
        public Int32 mount;
        public Double proportion;
    }
}
