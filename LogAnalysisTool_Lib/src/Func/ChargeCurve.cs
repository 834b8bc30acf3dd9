/*
 * Holds charge-curve results in public fields: two flags that start false, integer counts and
 * settings, a two-slot array of integer-list dictionaries, and coordinate strings.
 */
using System;
using System.Collections.Generic;

namespace LogAnalysisTool_Lib.Func
{
    public class ChargeCurve
    {
        public bool exist = false;
        public bool valid = false;
        public int frm_cnt;
        public int iStart;
        public int iEnd;
        public int iStep;
        public int shot_cnt;
        /// <summary>
        /// The array has exactly two slots, and both dictionaries stay null until they are
        /// assigned.
        /// </summary>
        public Dictionary<int, List<int>>[] data = new Dictionary<int, List<int>>[2];
        public List<string> NodeCoord = new List<string>();

    }
}
