/*
 * Declares value structs for per-station settings: a file name, a station-one flag and one set of
 * numeric and string thresholds.
 */
using System.Windows.Forms.DataVisualization.Charting;

using LogAnalysisTool_Lib.Func;


namespace LogAnalysis_Tool.Forms
{
    public struct keep_item
    {
        public string name;
        public int i_open_thr;
        public string str_open_thr;
        public int micro_delta_rx, micro_delta_tx_avg;
        public int short_thr;
        public string str_uni_max;
        public string str_uni_max_edge;
        public string str_uni_min;
        public string str_uni_min_edge;
        public string str_uni_rxdiff;
        public string str_uni_rxdiff_edge;
        public string str_uni_txdiff;
        public string str_uni_txdiff_edge;
        public int win2, win2_tol;
    }
    public struct station
    {
        public bool is_station1;
        public string fn;
        /// <summary>
        /// Because keep_item is a struct, _item is copied along with any station copy, so edits to
        /// a copy never reach the original.
        /// </summary>
        public keep_item _item;
    }
}
