/*
 * Declares a small constant set, where 0 and 1 sit beside a page row count of 34, plus plain
 * string-holding structs.
 */
using System;

namespace LogAnalysisTool_Lib.Func
{
    public enum Const
    {
        Without_Ouliter = 0,
        With_Ouliter,

        Page_Row_Cnt = 34,
    }

    public struct Report_Fmt
    {
        public string Name;
        public string Value0;
        public string Value1;
    }

    public struct _Value
    {
        public string Value0;
        public string Value1;
    }
}
