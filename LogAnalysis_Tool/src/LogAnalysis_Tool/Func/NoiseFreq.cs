/*
 * Holds noise-frequency scan results, stored as value maps with a start, end and step, and
 * charge-curve results with frame and shot counts, per-node coordinates and two data maps.
 */
using System;
using System.Collections.Generic;

namespace LogAnalysis_Tool.Func
{
    public class NFData
    {
         public Dictionary<GlobeVariable.Enum_NoiseData, Dictionary<int, int>> data = new Dictionary<GlobeVariable.Enum_NoiseData, Dictionary<int, int>>();
         public int iStart;
         public int iEnd;
         public int iStep;
    }

    public class ChargeCurve
    {
        public bool exist;
        public bool valid;
        public int frm_cnt;
        public int iStart;
        public int iEnd;
        public int iStep;
        public int shot_cnt;
        /// <summary>
        /// The array has two slots that start as null, so each slot must be assigned a dictionary
        /// before it is used.
        /// </summary>
        public Dictionary<int, List<int>>[] data = new Dictionary<int, List<int>>[2];
        public List<string> NodeCoord = new List<string>();        
    }
}
