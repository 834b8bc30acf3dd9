/*
 * Plain data holder without methods: an index, a Block_TH, two doubles and a LogList list.
 */
using System.Collections.Generic;

namespace LogAnalysisTool_Lib.Func
{
    public class OneNodeInfo
    {
        public int block_idx;
        public Block_TH thr = new Block_TH();
        public double dmax_val;
        public double dmin_val;
        public List<LogList> _list;
    }
}
