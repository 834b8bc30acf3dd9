/*
 * Holds one block index, a list of LogList entries and a Block_TH threshold.
 */
using System.Collections.Generic;
using GlobeVariable;

namespace LogAnalysis_Tool.Func
{
    public class OneNodeInfo
    {
        public int block_idx;
        public List<LogList> _list;

        public Block_TH thr = new Block_TH();
    }
}
