using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CommonExt;

namespace FuncMethodCmd
{
    /// <summary>
    /// Least-squares line y = Slope * x + YIntercept through the points.
    /// </summary>
    public class LSM
    {
        public double Slope { get; private set; }
        public double YIntercept { get; private set; }

        public LSM(double[] X, double[] Y)
        {
            int n = Math.Min(X.Length, Y.Length);
            double mx = X.Take(n).Average(), my = Y.Take(n).Average();
            double sxx = 0, sxy = 0;
            for (int i = 0; i < n; i++)
            {
                sxx += (X[i] - mx) * (X[i] - mx);
                sxy += (X[i] - mx) * (Y[i] - my);
            }
            Slope = sxx == 0 ? 0 : sxy / sxx;
            YIntercept = my - Slope * mx;
        }
    }

    /// <summary>
    /// Total-least-squares line (smallest perpendicular distances) y = Slope * x + YIntercept.
    /// </summary>
    public class TLS
    {
        public double Slope { get; private set; }
        public double YIntercept { get; private set; }

        public TLS(double[] X, double[] Y)
        {
            int n = Math.Min(X.Length, Y.Length);
            double mx = X.Take(n).Average(), my = Y.Take(n).Average();
            double sxx = 0, syy = 0, sxy = 0;
            for (int i = 0; i < n; i++)
            {
                sxx += (X[i] - mx) * (X[i] - mx);
                syy += (Y[i] - my) * (Y[i] - my);
                sxy += (X[i] - mx) * (Y[i] - my);
            }
            Slope = sxy == 0 ? 0 : (syy - sxx + Math.Sqrt((syy - sxx) * (syy - sxx) + 4 * sxy * sxy)) / (2 * sxy);
            YIntercept = my - Slope * mx;
        }
    }

    /// <summary>
    /// Panel-test members that its other parts call and no part holds: the linearity
    /// parameters, the pattern pictures of the report and the rows of its checklist sheets.
    /// </summary>
    public partial class PanelTestTool
    {
        /// <summary>
        /// From the lines of a horizontal (Y) or vertical (X) pattern, fits the reported raw
        /// position against the drawn position in mm: the visible area is the fitted span of the
        /// panel size, the scale is the fitted slope over the ideal one in 1/1024 units (1024 =
        /// ideal) and the offset the raw position at 0 mm. The other axis is left as it is.
        /// </summary>
        protected void GenLinearityParameter(PatternSetting Pattern, List<MultiPanelTest_VAR.LogFormate> Logs, ref int LCM_VA_X, ref int LCM_VA_Y, ref int LCM_SCALE_X, ref int LCM_SCALE_Y, ref int Offset_X, ref int Offset_Y)
        {
            if (Logs == null || Logs.Count < 2)
                return;
            Setting_Format setting = m_Panel_LocalVar.PanelTestTool_Var.SettingVar;
            bool bHorizontal = Pattern.PatternFormat.PatternStyle == Pattern_Style.Horizontal;
            double[] mm = Logs.Select(x => bHorizontal ? x.StartY_mm : x.StartX_mm).ToArray();
            double[] raw = Logs.Select(x => (double)(bHorizontal ? x.Y_Raw : x.X_Raw)).ToArray();
            LSM fit = new LSM(mm, raw);
            double dSize = bHorizontal ? setting.dHeight : setting.dWidth;
            int iRes = bHorizontal ? setting.iYRes : setting.iXRes;
            if (dSize <= 0 || iRes <= 0)
                return;
            double dIdeal = iRes / dSize;
            int iVA = (int)Math.Round(fit.Slope * dSize);
            int iScale = (int)Math.Round(1024 * fit.Slope / dIdeal);
            int iOffset = (int)Math.Round(fit.YIntercept);
            if (bHorizontal)
            {
                LCM_VA_Y = iVA;
                LCM_SCALE_Y = iScale;
                Offset_Y = iOffset;
            }
            else
            {
                LCM_VA_X = iVA;
                LCM_SCALE_X = iScale;
                Offset_X = iOffset;
            }
        }

        /// <summary>
        /// Saves the pattern picture (_OriginalBitmap.png) and the same picture with the touched
        /// points drawn iDotSize pixels wide (_Bitmap.png) into the log folder, under the names the
        /// Excel log reads.
        /// </summary>
        protected void SaveBMP(int iDotSize, PatternSetting Pattern)
        {
            string strDir = sPath + _sFolderName + @"\";
            if (!Directory.Exists(strDir))
                Directory.CreateDirectory(strDir);
            string strName = strDir + sProjectName + "_" + Pattern.PatternFormat.PatternStyle.ToString() + "_" + m_Panel_LocalVar.PanelTestTool_Var.StartTime.ToString("yyyy_MM_dd_HH_mm_ss");
            using (Bitmap original = GetPanelBitmap(Pattern.PatternFormat))
            {
                original.Save(strName + "_OriginalBitmap.png", ImageFormat.Png);
                using (Bitmap touched = new Bitmap(original))
                using (Graphics g = Graphics.FromImage(touched))
                {
                    List<MultiPanelTest_VAR.PointData> points;
                    if (m_Panel_LocalVar.VarPanelTest_Multi.AllPatternTestRawData.TryGetValue(Pattern, out points))
                    {
                        Setting_Format setting = m_Panel_LocalVar.PanelTestTool_Var.SettingVar;
                        double dScaleX = setting.iXRes > 0 ? (double)touched.Width / setting.iXRes : 1;
                        double dScaleY = setting.iYRes > 0 ? (double)touched.Height / setting.iYRes : 1;
                        foreach (MultiPanelTest_VAR.PointData point in points)
                        {
                            float x = (float)(point.pointX * dScaleX) - iDotSize / 2f;
                            float y = (float)(point.pointY * dScaleY) - iDotSize / 2f;
                            g.FillEllipse(Brushes.Red, x, y, iDotSize, iDotSize);
                        }
                    }
                    touched.Save(strName + "_Bitmap.png", ImageFormat.Png);
                }
            }
        }

        private static CheckList_Format CheckItem(string strItem, string strSub, object Value, string strUnit)
        {
            return new CheckList_Format() { sItemName = strItem, sSubItemName = strSub, sValue = Value == null ? "" : Value.ToString(), sUnit = strUnit };
        }

        /// <summary>
        /// Test condition rows of the data sheet: the machine and pattern settings of the run.
        /// </summary>
        protected List<CheckList_Format> AddTestConditionItem()
        {
            Setting_Format setting = m_Panel_LocalVar.PanelTestTool_Var.SettingVar;
            return new List<CheckList_Format>()
            {
                CheckItem("Machine", "", (Machine)setting.iMachineSelectedIndex, ""),
                CheckItem("Pattern", "Columns", setting.iColumns, ""),
                CheckItem("Pattern", "Rows", setting.iRows, ""),
                CheckItem("Resolution", "X", setting.iXRes, ""),
                CheckItem("Resolution", "Y", setting.iYRes, ""),
                CheckItem("Panel size", "Width", setting.dWidth, "mm"),
                CheckItem("Panel size", "Height", setting.dHeight, "mm"),
                CheckItem("Border", "Width", setting.dBorderWidth, "mm"),
                CheckItem("Border", "Height", setting.dBorderHeight, "mm"),
                CheckItem("Limit", "Edge", setting.dEdgeLimit, "mm"),
                CheckItem("Limit", "Center", setting.dCenterLimit, "mm"),
                CheckItem("Judgement", "", (Judgemant_Criteria)setting.iJudgementSelectedIndex, ""),
                CheckItem("Holding time", "", setting.dHoldingTime, "s"),
            };
        }

        /// <summary>
        /// Checklist sheet rows: general, dimension and electrical data of the panel under test.
        /// The three section titles become heading rows.
        /// </summary>
        protected List<CheckList_Format> AddCheckListData()
        {
            Setting_Format setting = m_Panel_LocalVar.PanelTestTool_Var.SettingVar;
            Panel_Info info = m_Panel_LocalVar.Var_Multi.DevPanelInfo;
            return new List<CheckList_Format>()
            {
                new CheckList_Format() { sItemName = "General" },
                CheckItem("Project", "", sProjectName, ""),
                CheckItem("Test date", "", m_Panel_LocalVar.PanelTestTool_Var.StartTime.ToString("yyyy/MM/dd HH:mm:ss"), ""),
                CheckItem("IC", "", info == null ? "" : info.MCU, ""),
                new CheckList_Format() { sItemName = "Dimensions" },
                CheckItem("Active area width", "", setting.dWidth, "mm"),
                CheckItem("Active area height", "", setting.dHeight, "mm"),
                CheckItem("Resolution X", "", setting.iXRes, ""),
                CheckItem("Resolution Y", "", setting.iYRes, ""),
                new CheckList_Format() { sItemName = "Electrical" },
                CheckItem("X channels", "", info == null ? 0 : info.iAA_X, ""),
                CheckItem("Y channels", "", info == null ? 0 : info.iAA_Y, ""),
                CheckItem("Keys", "", info == null ? 0 : info.iKeyAmounts, ""),
            };
        }

        /// <summary>
        /// Verification rows: the verdict and worst precision and jitter of each tested pattern.
        /// </summary>
        protected List<CheckList_Format> AddVerificationItem()
        {
            List<CheckList_Format> ls = new List<CheckList_Format>();
            ls.Add(new CheckList_Format() { sItemName = "Verification" });
            foreach (KeyValuePair<PatternSetting, List<MultiPanelTest_VAR.LogFormate>> result in m_Panel_LocalVar.VarPanelTest_Multi.AllPatternTestResultData)
            {
                List<MultiPanelTest_VAR.LogFormate> logs = result.Value ?? new List<MultiPanelTest_VAR.LogFormate>();
                CheckList_Format item = CheckItem(result.Key.PatternFormat.PatternStyle.ToString(), "Precision", logs.Count == 0 ? 0 : logs.Max(x => x.PrecisionMax_mm), "mm");
                item.sSubItemName_2 = "Jitter";
                item.sSubValue = (logs.Count == 0 ? 0 : logs.Max(x => x.JitterMax_mm)).ToString();
                item.sResult = logs.All(x => x.isPass) ? "PASS" : "FAIL";
                ls.Add(item);
            }
            return ls;
        }
    }
}
