/*
 * Runs the paint-pattern sensor tests against the shared LocalVariable.PaintTool_Var state: it
 * loads pattern colors from a drawing spec, turns semicolon-separated line specs into rectangle or
 * cross line settings, and drives one or more paint rounds per test. Each round follows the same
 * order: optionally show the timeout message, wait 100 ms, call Interface_Init_API and then
 * Parameter_Init_API with PanelSize, clear the result and retry-fail flags, and block on
 * WaitForResult. The text that WaitForResult returns is formatted into a log string, failures are
 * added to NowTestitem.iFailCnts, and the log is written to genlog once at the end. Because the
 * rectangle and cross settings lists, the retry counters and the flags are shared fields, each
 * test overwrites what the previous one left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static FuncMethodCmd.GBV;
using CommonExt;
using ThirdPartyTools;
using Color = System.Drawing.Color;

namespace FuncMethodCmd 
{
	public partial class SensorTestTool
	{
		#region Common

		/// <summary>
		/// Takes the first drawing-spec entry whose Name contains Keyword as a substring. An empty
		/// or null value returns false with White, so callers keep their current color. Otherwise
		/// every "0x" is removed and the first six characters are read as hex RR, GG and BB; for
		/// example "0xFF8000" becomes "FF8000", giving R=255, G=128, B=0 with alpha 255. A value
		/// shorter than six hex digits makes Substring throw, and any characters after the sixth
		/// are ignored.
		/// </summary>
		private bool StringToColor(MultiSenTest_VAR._SPEC_ Pattern, string Keyword, out Color tmpColor)
		{
			string strColor = Pattern.lsDrawingSpec.Find(x => x.Name.Contains(Keyword)).strDefaultValue;

			if (string.IsNullOrEmpty(strColor))
			{
				tmpColor = Color.White;
				return false;
			}

			strColor = strColor.Replace("0x", "");
			int iColor_R = Convert.ToInt32(strColor.Substring(0, 2), 16);
			int iColor_G = Convert.ToInt32(strColor.Substring(2, 2), 16);
			int iColor_B = Convert.ToInt32(strColor.Substring(4, 2), 16);
			tmpColor = Color.FromArgb(iColor_R, iColor_G, iColor_B);
			return true;
		}

		/// <summary>
		/// Copies each configured color into the shared _ComColor set. A key with no value leaves
		/// that color as it was, so colors from an earlier pattern persist. Note that
		/// "Color-PassEllipse" feeds Color_Pass.
		/// </summary>
		private void UpdatePatternColor(MultiSenTest_VAR._SPEC_ Pattern)
		{
			Color tmpColor = Color.White;

			if (StringToColor(Pattern, "Color-Background", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_Background = tmpColor;
			if (StringToColor(Pattern, "Color-FigLocation", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_FigLocation = tmpColor;
			if (StringToColor(Pattern, "Color-Rectangle", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_Rectangle = tmpColor;
			if (StringToColor(Pattern, "Color-StartEllipse", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_StartEllipse = tmpColor;
			if (StringToColor(Pattern, "Color-EndEllipse", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_EndEllipse = tmpColor;
			if (StringToColor(Pattern, "Color-Direction", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_Direction = tmpColor;
			if (StringToColor(Pattern, "Color-PassEllipse", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_Pass = tmpColor;
			if (StringToColor(Pattern, "Color-TestKey", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_TestKey = tmpColor;
			if (StringToColor(Pattern, "Color-TouchKey", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_TouchKey = tmpColor;
			if (StringToColor(Pattern, "Color-PassKey", out tmpColor))
				LocalVariable.PaintTool_Var._ComColor.Color_PassKey = tmpColor;
			
			// Every finger color is reset to Black whatever the spec says, so this always runs
			// after the spec colors are applied.
			for (int i = 0; i < LocalVariable.PaintTool_Var.inFingerColorRBG.Count(); i++)
				LocalVariable.PaintTool_Var.inFingerColorRBG[i] = Color.Black;
		}

        /// <summary>
        /// Parses TestPattern.Name into enPaintTestPattern and builds a
        /// List&lt;LineSetting_Rectangle&gt; for the rectangle families or a
        /// List&lt;LineSetting_Cross&gt; for the cross families. Any other pattern returns null, so
        /// callers that cast the result must only be reached with a matching pattern name. A
        /// pattern with no LinePatterns entries returns an empty list and leaves the retry fields
        /// untouched.
        /// </summary>
        private object AppendLineSetting(MultiSenTest_VAR._SPEC_ TestPattern, List<string> LinePatterns)
        {
            int iRetry = 0;
            object result = null;
			int index = 0;
			switch (EnumTool.ParseEnum<enPaintTestPattern>(TestPattern.Name))
			{
				case enPaintTestPattern.PaintRectangle:
				case enPaintTestPattern.PaintRectangleMulti:
					{
						List<LineSetting_Rectangle> lsLineSetting = new List<LineSetting_Rectangle>();
                        index = 0;
						foreach (string t in LinePatterns)
						{
                            // The retry value is re-read on every line but is the same each time.
                            // If it does not parse, TryParse yields 0 and both inRetry and
                            // inRetryUplimit are set to 0.
                            int.TryParse(TestPattern.lsDrawingSpec.Find(x => x.Name.Contains("Retry")).strDefaultValue, out iRetry);
                            LocalVariable.PaintTool_Var.inRetry = iRetry;
                            LocalVariable.PaintTool_Var.inRetryUplimit = iRetry;
                            
							// The zero-based position of the line is appended as one more comma
							// field before splitting. For example, the second entry "a,b" becomes
							// "a,b,1" and reaches the constructor as three objects.
							string para = t + String.Format(",{0}", index++);
							lsLineSetting.Add(new LineSetting_Rectangle(((string[])para.Split(',')).Cast<object>().ToList()));
						}
						result = lsLineSetting;
						break;
					}
				// Built exactly like the single rectangle case; only the enum values differ.
				case enPaintTestPattern.PaintRectangle3:
				case enPaintTestPattern.PaintRectangle3Multi:
					{
						List<LineSetting_Rectangle> lsLineSetting = new List<LineSetting_Rectangle>();
                        index = 0;
						foreach (string t in LinePatterns)
						{
                            int.TryParse(TestPattern.lsDrawingSpec.Find(x => x.Name.Contains("Retry")).strDefaultValue, out iRetry);
                            LocalVariable.PaintTool_Var.inRetry = iRetry;
                            LocalVariable.PaintTool_Var.inRetryUplimit = iRetry;
                            
							string para = t + String.Format(",{0}", index++);
							lsLineSetting.Add(new LineSetting_Rectangle(((string[])para.Split(',')).Cast<object>().ToList()));
						}
						result = lsLineSetting;
						break;
					}
				// Same construction as the rectangle branches, but it produces cross settings.
				case enPaintTestPattern.PaintCross:
				case enPaintTestPattern.PaintCrossMulti:
					{
						List<LineSetting_Cross> lsLineSetting = new List<LineSetting_Cross>();
                        index = 0;
						foreach (string t in LinePatterns)
						{
                            int.TryParse(TestPattern.lsDrawingSpec.Find(x => x.Name.Contains("Retry")).strDefaultValue, out iRetry);
                            LocalVariable.PaintTool_Var.inRetry = iRetry;
							LocalVariable.PaintTool_Var.inRetryUplimit = iRetry;
							
							string para = t + String.Format(",{0}", index++);
							lsLineSetting.Add(new LineSetting_Cross(((string[])para.Split(',')).Cast<object>().ToList()));
						}
						result = lsLineSetting;
						break;
					}
				case enPaintTestPattern.PaintCross3:
				case enPaintTestPattern.PaintCross3Multi:
					{
						List<LineSetting_Cross> lsLineSetting = new List<LineSetting_Cross>();
                        index = 0;
						foreach (string t in LinePatterns)
						{
                            int.TryParse(TestPattern.lsDrawingSpec.Find(x => x.Name.Contains("Retry")).strDefaultValue, out iRetry);
                            LocalVariable.PaintTool_Var.inRetry = iRetry;
							LocalVariable.PaintTool_Var.inRetryUplimit = iRetry;
                            
							string para = t + String.Format(",{0}", index++);
							lsLineSetting.Add(new LineSetting_Cross(((string[])para.Split(',')).Cast<object>().ToList()));
						}
						result = lsLineSetting;
						break;
					}
			}
			return result;
		}

		/// <summary>
		/// 指尖偵測 Test && 繪畫按鈕偵測 Test
		/// </summary>
		/// <param name="NowTestitem"></param>
		/// <param name="genlog"></param>
		/// <returns>bool 測試結果</returns>
		private bool DetectFingersTest(ref MultiSenTest_VAR.TestStatus NowTestitem, IntPtr genlog)
		{
			string genlogmsg = "";
			
			// Cleared before the wait so that this run's finger detection starts from false.
			LocalVariable.PaintTool_Var.bDetect_FingerPass = false;

			// Unlike the line tests, the timeout message is sent here without checking inTimeOut.
			LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MY_SHOW_TIMEOUT, (IntPtr)0, (IntPtr)m_iSelectedDev);

			MyTool.Delay_ms(100);
			m_GBV_globe._PaintTool.Interface_Init_API();
			m_GBV_globe._PaintTool.Parameter_Init_API(LocalVariable.PaintTool_Var.PanelSize);

			bool bReInit = false;

			LocalVariable.PaintTool_Var.bPaintingTestTestResult = false;
			LocalVariable.PaintTool_Var.bPaintingTestRetryFail = false;
			genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, 
				"({0})\n", LocalVariable.PaintTool_Var.g_NowTestPattern.Desc()); 
			string onTimeStrLog = "";
			// A null line setting is passed because finger and key detection have no line to
			// trace. bReInit is passed by ref, but its value is not read afterwards.
			bool bRet = LocalVariable.PaintTool_Var.WaitForResult(null, ref onTimeStrLog, ref bReInit);
			genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, onTimeStrLog); 
			// Stops the read monitor once the wait has returned, before the result is interpreted.
			m_GBV_globe.m_Flow.g_StopReadMonitor(100);

			// For InputTest and PaintKey, the wait result only counts when bClickResultButton is
			// set. For example, if the wait returns false and the button was not clicked, bRet
			// becomes true and no failure is counted.
			switch (LocalVariable.PaintTool_Var.g_NowTestPattern)
			{
				case enPaintTestPattern.InputTest:
				case enPaintTestPattern.PaintKey:
					bRet = (LocalVariable.PaintTool_Var.bClickResultButton ? bRet : true);
					break;
			}

			// On failure the same onTimeStrLog text is appended a second time, followed by a
			// newline.
			if (!bRet)
			{
				NowTestitem.iFailCnts += 1;
				genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, onTimeStrLog); 
				genlogmsg += "\n";
			}
			// The whole accumulated message is written in one call, with its character length.
			GenLog.SensorTest.AddTestLogStr(genlog, genlogmsg, genlogmsg.Length);
			return bRet;
		}

		/// <summary>
		/// 0202-一筆劃 繪畫直線 單points 
		/// </summary>
		/// <param name="NowTestitem"></param>
		/// <param name="genlog"></param>
		/// <returns></returns>
		private bool TrajectoryTest(MultiSenTest_VAR._SPEC_ Now_TestPattern, ref MultiSenTest_VAR.TestStatus NowTestitem, IntPtr genlog)
		{
			string genlogmsg = "";
			bool bRet = true;
			// The timeout message is shown only when a positive timeout is configured.
			if (LocalVariable.PaintTool_Var.inTimeOut > 0)
				LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MY_SHOW_TIMEOUT, (IntPtr)0, (IntPtr)m_iSelectedDev);

			MyTool.Delay_ms(100);
			m_GBV_globe._PaintTool.Interface_Init_API();
			m_GBV_globe._PaintTool.Parameter_Init_API(LocalVariable.PaintTool_Var.PanelSize);

			bool bReInit = false;

			LocalVariable.PaintTool_Var.bPaintingTestTestResult = false;
			LocalVariable.PaintTool_Var.bPaintingTestRetryFail = false;
			genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, 
				"({0})\n", LocalVariable.PaintTool_Var.g_NowTestPattern.Desc()); 
			string onTimeStrLog = "";
			// bRet starts true, so the &= leaves it equal to the single wait result.
			bRet &= LocalVariable.PaintTool_Var.WaitForResult(null, ref onTimeStrLog, ref bReInit);
			genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, onTimeStrLog); 
			m_GBV_globe.m_Flow.g_StopReadMonitor(100);

			// When bPaintingTestRetryFail is set and the run failed, this adds one count and the
			// check below adds another, so iFailCnts grows by 2. A failure without the retry flag
			// adds 1.
			if (LocalVariable.PaintTool_Var.bPaintingTestRetryFail && !bRet)
				NowTestitem.iFailCnts += 1;
				
			genlogmsg += "\n";
			GenLog.SensorTest.AddTestLogStr(genlog, genlogmsg, genlogmsg.Length);
			if (!bRet)
				NowTestitem.iFailCnts += 1;
			return bRet;
		}

		/// <summary>
		/// RectangleLineTest 測試1顆 繪畫矩形
		/// </summary>
		/// <param name="NowTestitem"></param>
		/// <param name="genlog"></param>
		/// <returns></returns>
		private bool RectangleLineTest(MultiSenTest_VAR._SPEC_ Now_TestPattern, ref MultiSenTest_VAR.TestStatus NowTestitem, IntPtr genlog)
		{
			// Uses the first spec entry whose name contains the LineSetting enum name and splits
			// its value on ';' into one string per line.
			List<string> lsLinePattern = Now_TestPattern.lsDrawingSpec.Find(x => x.Name.Contains(INI_Name_PaintRectangle.LineSetting.ToString())).strDefaultValue.Split(';').ToList();
			// The cast relies on AppendLineSetting returning a rectangle list for this pattern
			// name.
			List<LineSetting_Rectangle> lsLineSetting = (List<LineSetting_Rectangle>)AppendLineSetting(Now_TestPattern, lsLinePattern);

			bool bRet = true;

			// TestIndex is one-based and advances once per foreach step, so step n looks for
			// settings whose NameID is "Line_n".
			int TestIndex = 1;
			string genlogmsg = GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, 
				"({0})\n", LocalVariable.PaintTool_Var.g_NowTestPattern.Desc()); 
			foreach (LineSetting_Rectangle stOneLineSetting in lsLineSetting)
			{
				// Clear empties the list object left over from the previous step before the field
				// is replaced by the FindAll result. Any other holder of that old list also sees
				// it empty.
				LocalVariable.PaintTool_Var.lsRectangleLineSetting.Clear();
				LocalVariable.PaintTool_Var.lsRectangleLineSetting = lsLineSetting.FindAll(x => x.NameID == String.Format("Line_{0}", TestIndex));
				// If no setting has the expected NameID, the step is skipped without a paint
				// round, but TestIndex still advances.
				if (LocalVariable.PaintTool_Var.lsRectangleLineSetting.Count <= 0)
				{
					TestIndex++;
					continue;
				}

				if (LocalVariable.PaintTool_Var.inTimeOut > 0)
					LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MY_SHOW_TIMEOUT, (IntPtr)0, (IntPtr)m_iSelectedDev);

				MyTool.Delay_ms(100);
				m_GBV_globe._PaintTool.Interface_Init_API();
				m_GBV_globe._PaintTool.Parameter_Init_API(LocalVariable.PaintTool_Var.PanelSize);

				bool bReInit = false;

				LocalVariable.PaintTool_Var.bPaintingTestTestResult = false;
				LocalVariable.PaintTool_Var.bPaintingTestRetryFail = false;
				string onTimeStrLog = "";
				// The current foreach item is passed to WaitForResult, while
				// lsRectangleLineSetting holds every setting with the matching NameID. Because of
				// &=, one failed round keeps bRet false for the rest of the loop.
				bRet &= LocalVariable.PaintTool_Var.WaitForResult(stOneLineSetting, ref onTimeStrLog, ref bReInit);
				genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, onTimeStrLog);

				// A retry failure ends the loop at once. One fail count is added only if bRet is
				// already false; if bRet is still true, the loop ends with no count.
				if (LocalVariable.PaintTool_Var.bPaintingTestRetryFail)
				{
					if (bRet)
						break;
					else
					{
						NowTestitem.iFailCnts += 1;
						break;
					}
				}
				if (TestIndex == lsLineSetting.Count && !bRet) 
					NowTestitem.iFailCnts += 1;

				TestIndex++;
			}
			genlogmsg += "\n";
			GenLog.SensorTest.AddTestLogStr(genlog, genlogmsg, genlogmsg.Length);
			return bRet;
		}

		/// <summary>
		/// RectangleLineTest3 測試3顆 繪畫矩形
		/// </summary>
		/// <param name="NowTestitem"></param>
		/// <param name="genlog"></param>
		/// <returns></returns>
		private bool RectangleLineTest3(MultiSenTest_VAR._SPEC_ Now_TestPattern, ref MultiSenTest_VAR.TestStatus NowTestitem, IntPtr genlog)
		{
			string _Name = INI_Name_PaintRectangle.LineSetting.ToString();
			List<string> lsLinePattern = Now_TestPattern.lsDrawingSpec.Find(x => x.Name.Contains(_Name)).strDefaultValue.Split(';').ToList();
			List<LineSetting_Rectangle> lsLineSetting = (List<LineSetting_Rectangle>)AppendLineSetting(Now_TestPattern, lsLinePattern);

			bool bRet = true;

			int TestIndex = 1;
			string genlogmsg = GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, 
				"({0})\n", LocalVariable.PaintTool_Var.g_NowTestPattern.Desc()); 
			// The shared three-point rectangle list is rebuilt from the profile INI rather than
			// from the drawing spec.
			LocalVariable.PaintTool_Var.lsRectangle3LineSetting.Clear();
			INI_Tool ini = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
			// Reads section Paint_PaintRectangle3, key LineSetting_Rect3, with an empty default.
			// Each ';'-separated group is split on ',' into one LineSetting_Rectangle3.
			string areaOfPoints = ini.IniReadValue("Paint_PaintRectangle3", "LineSetting_Rect3", "");
			List<string> lsLinePattern2 = areaOfPoints.Split(';').ToList(); ;

			foreach (string t in lsLinePattern2)
			{
				LocalVariable.PaintTool_Var.lsRectangle3LineSetting.Add(new LineSetting_Rectangle3(((string[])t.Split(',')).Cast<object>().ToList()));
			}
			// Returns false without logging or counting a failure. The local TestIndex increment
			// has no effect after the return.
			if (LocalVariable.PaintTool_Var.lsRectangle3LineSetting.Count <= 0)
			{
				TestIndex++;
				return false;
			}

			if (LocalVariable.PaintTool_Var.inTimeOut > 0)
				LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MY_SHOW_TIMEOUT, (IntPtr)0, (IntPtr)m_iSelectedDev);

			MyTool.Delay_ms(100);
			m_GBV_globe._PaintTool.Interface_Init_API();
			m_GBV_globe._PaintTool.Parameter_Init_API(LocalVariable.PaintTool_Var.PanelSize);

			{
				bool bReInit = false;

				LocalVariable.PaintTool_Var.bPaintingTestTestResult = false;
				LocalVariable.PaintTool_Var.bPaintingTestRetryFail = false;
				{
					string onTimeStrLog = "";
					// A single paint round covers the whole pattern. The first spec-built setting
					// is passed to the wait, while the INI points stay in lsRectangle3LineSetting.
					bRet &= LocalVariable.PaintTool_Var.WaitForResult(lsLineSetting[0], ref onTimeStrLog, ref bReInit);
					genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, onTimeStrLog);

					m_GBV_globe.m_Flow.g_StopReadMonitor(100);
					// At most one failure is counted, because there is only one round.
					if (!bRet)
						NowTestitem.iFailCnts += 1;
					TestIndex++;
				}
			}
			genlogmsg += "\n";
			GenLog.SensorTest.AddTestLogStr(genlog, genlogmsg, genlogmsg.Length);
			return bRet;
		}

		/// <summary>
		/// CrossLineTest 測試1顆 CrossLine 繪畫線段
		/// et.:直線3次左右上下線(4), (左2次右2次上2次下2次)
		/// </summary>
		/// <param name="NowTestitem"></param>
		/// <param name="genlog"></param>
		/// <returns></returns>
		private bool CrossLineTest(MultiSenTest_VAR._SPEC_ Now_TestPattern, ref MultiSenTest_VAR.TestStatus NowTestitem, IntPtr genlog)
		{
			// Matches the first spec entry whose name contains "LineSetting", so the order of
			// entries decides which one is used if several match.
			List<string> lsLinePattern = Now_TestPattern.lsDrawingSpec.Find(x => x.Name.Contains("LineSetting")).strDefaultValue.Split(';').ToList();
			List<LineSetting_Cross> lsLineSetting = (List<LineSetting_Cross>)AppendLineSetting(Now_TestPattern, lsLinePattern);

			bool bRet = true;

			int TestIndex = 1;
			string genlogmsg = ""; 
			genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, 
				"({0})\n", LocalVariable.PaintTool_Var.g_NowTestPattern.Desc());
			foreach (LineSetting_Cross stOneLineSetting in lsLineSetting)
			{
				string TestName = String.Format("Line_{0}", TestIndex);

				LocalVariable.PaintTool_Var.lsCrossLineSetting.Clear();
				// Replaces the shared cross list with all settings named "Line_n" for the current
				// step, after emptying the previous list object.
				LocalVariable.PaintTool_Var.lsCrossLineSetting = lsLineSetting.FindAll(x => x.NameID == TestName);
				if (LocalVariable.PaintTool_Var.lsCrossLineSetting.Count <= 0)
				{
					TestIndex++;
					continue;
				}

				if (LocalVariable.PaintTool_Var.inTimeOut > 0)
					LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MY_SHOW_TIMEOUT, (IntPtr)0, (IntPtr)m_iSelectedDev);

				MyTool.Delay_ms(100);
				m_GBV_globe._PaintTool.Interface_Init_API();
				m_GBV_globe._PaintTool.Parameter_Init_API(LocalVariable.PaintTool_Var.PanelSize);

				bool bReInit = false;

				LocalVariable.PaintTool_Var.bPaintingTestTestResult = false;
				LocalVariable.PaintTool_Var.bPaintingTestRetryFail = false;
				string onTimeStrLog = "";
				bRet &= LocalVariable.PaintTool_Var.WaitForResult(stOneLineSetting, ref onTimeStrLog, ref bReInit);
				genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, onTimeStrLog);

				// Same exit rule as the rectangle loop: a retry failure stops further lines, and a
				// fail count is added only when bRet is false.
				if (LocalVariable.PaintTool_Var.bPaintingTestRetryFail)
				{
					if (bRet)
						break;
					else
					{
						NowTestitem.iFailCnts += 1;
						break;
					}
				}
				// A failure is counted once, at the step whose index equals the total number of
				// settings.
				if (TestIndex == lsLineSetting.Count && !bRet) 
					NowTestitem.iFailCnts += 1;

				TestIndex++;
			}
			genlogmsg += "\n";
			GenLog.SensorTest.AddTestLogStr(genlog, genlogmsg, genlogmsg.Length);
			return bRet;
		}

		/// <summary>
		/// CrossLineTest3 測試3顆 CrossLine 繪畫線段
		/// et.:十字實線(X:6 y:2)3次 (有 落下起點 中間點 落下結束點)
		/// </summary>
		/// <param name="NowTestitem"></param>
		/// <param name="genlog"></param>
		/// <returns></returns>
		private bool CrossLineTest3(MultiSenTest_VAR._SPEC_ Now_TestPattern, ref MultiSenTest_VAR.TestStatus NowTestitem, IntPtr genlog)
		{
			List<string> lsLinePattern = Now_TestPattern.lsDrawingSpec.Find(x => x.Name.Contains("LineSetting")).strDefaultValue.Split(';').ToList();
			List<LineSetting_Cross> lsLineSetting = (List<LineSetting_Cross>)AppendLineSetting(Now_TestPattern, lsLinePattern);

			bool bRet = true;

			string genlogmsg = ""; ;
			genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, 
				"({0})\n", LocalVariable.PaintTool_Var.g_NowTestPattern.Desc()); 
			{
				// Fills the same shared lsCrossLineSetting that CrossLineTest uses, this time from
				// section Paint_PaintCross3, key LineSetting_Cross3 in the profile INI.
				LocalVariable.PaintTool_Var.lsCrossLineSetting.Clear();
				INI_Tool ini = new INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
				string areaOfPoints = ini.IniReadValue("Paint_PaintCross3", "LineSetting_Cross3", "");
				List<string> lsLinePattern2 = areaOfPoints.Split(';').ToList(); ;

				foreach (string t in lsLinePattern2)
				{
					LocalVariable.PaintTool_Var.lsCrossLineSetting.Add(new LineSetting_Cross(((string[])t.Split(',')).Cast<object>().ToList()));
				}

				// Returns false with no log entry and no fail count.
				if (LocalVariable.PaintTool_Var.lsCrossLineSetting.Count <= 0)
				{
					return false;
				}

				if (LocalVariable.PaintTool_Var.inTimeOut > 0)
					LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MY_SHOW_TIMEOUT, (IntPtr)0, (IntPtr)m_iSelectedDev);

				MyTool.Delay_ms(100);
				m_GBV_globe._PaintTool.Interface_Init_API();
				m_GBV_globe._PaintTool.Parameter_Init_API(LocalVariable.PaintTool_Var.PanelSize);

				bool bReInit = false;
				LocalVariable.PaintTool_Var.bPaintingTestTestResult = false;
				LocalVariable.PaintTool_Var.bPaintingTestRetryFail = false;
					string onTimeStrLog = "";
					// One wait covers the three-point cross, and lsLineSetting[0] is passed as its
					// setting.
					bRet &= LocalVariable.PaintTool_Var.WaitForResult(lsLineSetting[0], ref onTimeStrLog, ref bReInit);
					genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, onTimeStrLog);

					m_GBV_globe.m_Flow.g_StopReadMonitor(100);
					// As in TrajectoryTest, a failed run with the retry flag set adds 2 to
					// iFailCnts, and a plain failure adds 1.
					if (LocalVariable.PaintTool_Var.bPaintingTestRetryFail && !bRet)
						NowTestitem.iFailCnts += 1;
					if (!bRet)
						NowTestitem.iFailCnts += 1;
			}
            
			genlogmsg += "\n";
			GenLog.SensorTest.AddTestLogStr(genlog, genlogmsg, genlogmsg.Length);
			return bRet;
		}

		/// <summary>
		/// //按鍵按下測試 = PaintKeyTest 按鍵繪畫按下扣分 
		/// </summary>
		/// <param name="NowTestitem"></param>
		/// <param name="genlog"></param>
		/// <returns></returns>
		private bool PaintKeyTest(ref MultiSenTest_VAR.TestStatus NowTestitem, IntPtr genlog)
		{
			string genlogmsg = ""; ;

			// Reset before the wait, as in DetectFingersTest.
			LocalVariable.PaintTool_Var.bDetect_FingerPass = false;

			// The timeout message is always sent here, with no inTimeOut check.
			LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_MY_SHOW_TIMEOUT, (IntPtr)0, (IntPtr)m_iSelectedDev);

			MyTool.Delay_ms(100);
			m_GBV_globe._PaintTool.Interface_Init_API();
			m_GBV_globe._PaintTool.Parameter_Init_API(LocalVariable.PaintTool_Var.PanelSize);

			bool bReInit = false;

			LocalVariable.PaintTool_Var.bPaintingTestTestResult = false;
			LocalVariable.PaintTool_Var.bPaintingTestRetryFail = false;
			genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, 
				"({0})\n", LocalVariable.PaintTool_Var.g_NowTestPattern.Desc()); 
			string onTimeStrLog = "";
			// Unlike DetectFingersTest, the wait result is used as returned, without the
			// bClickResultButton override.
			bool bRet = LocalVariable.PaintTool_Var.WaitForResult(null, ref onTimeStrLog, ref bReInit);
			genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, onTimeStrLog); 

			m_GBV_globe.m_Flow.g_StopReadMonitor(100);
			// On failure this adds one count and repeats the wait's log text, then a newline,
			// before the log is written.
			if (!bRet)
			{
				NowTestitem.iFailCnts += 1; 
				genlogmsg += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_DRAW_TEST, onTimeStrLog); 
				genlogmsg += "\n";
			}
			GenLog.SensorTest.AddTestLogStr(genlog, genlogmsg, genlogmsg.Length);
			return bRet;
		}
		#endregion Common

	}
}
