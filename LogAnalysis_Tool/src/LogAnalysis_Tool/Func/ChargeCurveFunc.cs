/*
 * Picks the first charge-curve setting, from start to end in the configured step, at which the
 * largest deviation found in any valid log reaches a suggested value. The range comes from the
 * m_chargecurve_db entry at m_chargecurve_db_id, and the logs come from m_AllLogs, both on the
 * shared StatisticsFunc. For each setting, every log gives the largest of six percentage
 * deviations, each taken between a channel and channel 1, 4 or 7.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LogAnalysis_Tool.Func
{
    class ChargeCurveFunc
    {
        StatisticsFunc m_st;

        public ChargeCurveFunc(StatisticsFunc st)
        {
            m_st = st;
        }

        /// <summary>
        /// Returns the first qualifying setting i, or 0 when no setting in the range qualifies.
        /// </summary>
        public int GetResult(double suggest_value)
        {
            int start = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istart;
            int step = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].istep;
            int end = m_st.m_chargecurve_db[m_st.m_chargecurve_db_id].iend;

            for (int i = start; i <= end; i += step)
            {
                // j turns the setting into a column index, so start 10 and step 5 at i = 20 give j
                // = 2; step must be positive and every data row needs a column for each step.
                int j = (i - start) / step;
                List<double> arr = new List<double>();
                List<double> Curve;

                foreach (var Log in m_st.m_AllLogs)
                {
                    if (Log.Value._ChargeCurve.valid && Log.Value.isValidFile)
                    {
                        Curve = new List<double>();
                        Curve.Add(this.Bias(Log.Value._ChargeCurve.data[0][0][j], Log.Value._ChargeCurve.data[0][1][j]));
                        Curve.Add(this.Bias(Log.Value._ChargeCurve.data[0][2][j], Log.Value._ChargeCurve.data[0][1][j]));

                        Curve.Add(this.Bias(Log.Value._ChargeCurve.data[0][3][j], Log.Value._ChargeCurve.data[0][4][j]));
                        Curve.Add(this.Bias(Log.Value._ChargeCurve.data[0][5][j], Log.Value._ChargeCurve.data[0][4][j]));

                        Curve.Add(this.Bias(Log.Value._ChargeCurve.data[0][6][j], Log.Value._ChargeCurve.data[0][7][j]));
                        Curve.Add(this.Bias(Log.Value._ChargeCurve.data[0][8][j], Log.Value._ChargeCurve.data[0][7][j]));

                        Curve.Sort();
                        // Sorting puts the largest deviation last, so each log adds only its
                        // maximum to arr.
                        arr.Add(Curve.ElementAt(Curve.Count() - 1));
                    }
                }

                arr.Sort();
                // If no log is valid, arr is empty and no setting qualifies.
                if (arr.Count() > 0 && arr.ElementAt(arr.Count() - 1) >= suggest_value)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Gives the percentage difference relative to the smaller value: a = 90, b = 100 gives
        /// 10/90*100 ≈ 11.1, and a = 110, b = 100 gives 10.
        /// </summary>
        private double Bias(int a, int b)
        {
            if (a < b)
            {
                return ((double)(b - a) / (double)a) * 100;
            }
            else
            {
                return ((double)(a - b) / (double)b) * 100;
            }
        }
    }
    
}
