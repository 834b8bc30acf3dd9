/*
 * Runs two panel sensor tests, micro open and uniformity, as one part of SensorTestTool: each
 * reads its enables and limits from the item's SPEC, captures or replays raw frames, computes
 * per-node results through GenLog.SensorTest, then judges them and reports. Both tests cache
 * captured frames in RawDataCollections, keyed by a CDC data type chosen from the protocol (V3 or
 * V6), so a frame type is captured at most once per collection. Results move through a TestStatus
 * read from ArrTestResult, updated locally and written back before reporting. Progress goes to the
 * main form as THREAD_MAX_STEP and THREAD_STEP_INFO messages. Parameters hold the FunType at [0],
 * the judge conditions at [1], the report raw-data list at [2] and an optional fixture number at
 * [3].
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Management;
using CommonExt;
using System.Windows.Forms;
using ThirdPartyTools;
using static FuncMethodCmd.GenLog;
using System.Security.Cryptography;


namespace FuncMethodCmd
{
    public partial class SensorTestTool
    {
        /// <summary>
        /// Entry for the micro open test: builds per-item enable flags and golden lists from SPEC,
        /// runs MicroOpenTest, shows and stores the result, and logs PASS or FAIL.
        /// </summary>
        private bool MicroOpenTest_Action(params object[] Parameters)
        {
            FunType act = (FunType)Parameters[0];
            string FixtureNum = Parameters.Length > 3 ? (string)Parameters[3] : "";
            // Announces six progress steps for this device; the step messages below send 0 through
            // 6 in order.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_MAX_STEP, (IntPtr)6, (IntPtr)m_iSelectedDev);
            string ProgressName = string.Format("{0}:{1}", TestItemNameDefine.enMicroOpenTest, m_iSelectedDev);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)0, ProgressName);

            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enMicroOpenTest];
            // Starts at -1 so that an early return inside MicroOpenTest, before it sets the count
            // to 0, still reads as a failure: -1 is not 0, so the log below prints FAIL.
            NowTestitem.iFailCnts = -1;

            // Both dictionaries get one entry for each MicroOpen_TestItems member and are passed
            // to MicroOpenTest as plain objects, which casts them back.
            Dictionary<MicroOpen_TestItems, bool> Spec_Ens = new Dictionary<MicroOpen_TestItems, bool>();
            Dictionary<MicroOpen_TestItems, List<MultiSenTest_VAR._RawGolden_>> Spec_Tmps = new Dictionary<MicroOpen_TestItems, List<MultiSenTest_VAR._RawGolden_>>();
            foreach (MicroOpen_TestItems it in EnumTool.EnumToList<MicroOpen_TestItems>())
            {
                string TxtEn = string.Format("{0}_En", it);
                bool Enable = false;

                // The enable key is the item name plus "_En", so RX_Delta is read from
                // "RX_Delta_En".
                GetSpecData(NowTestitem.SPEC, TxtEn, out Enable);

                if (m_AutoGen.m_setting.enable)
                {
                    // Under auto generation the TX average delta item is forced on whatever SPEC
                    // says; apart from this, both branches fill the dictionaries the same way.
                    if (TxtEn == "TX_Avg_Delta_En")
                        Enable = true;
                    Spec_Ens.Add(it, Enable);

                    List<MultiSenTest_VAR._RawGolden_> temp;
                    GetSpecData(NowTestitem.SPEC, it.ToString(), out temp);
                    Spec_Tmps.Add(it, temp);
                }
                else
                {
                    Spec_Ens.Add(it, Enable);

                    List<MultiSenTest_VAR._RawGolden_> temp;
                    GetSpecData(NowTestitem.SPEC, it.ToString(), out temp);
                    Spec_Tmps.Add(it, temp);
                }
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)1, ProgressName);

            // The bool returned here is what the caller gets; pass or fail is carried separately
            // in NowTestitem.iFailCnts.
            bool bResult = MicroOpenTest(act, ref NowTestitem, Spec_Ens, Spec_Tmps, Parameters);

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)6, ProgressName);

            //autogen test not check raw data
            if (m_AutoGen.m_setting.enable)
                vfTestDataGridShowResult(act, TestItemNameDefine.enMicroOpenTest, 0, true);
            else
                vfTestDataGridShowResult(act, TestItemNameDefine.enMicroOpenTest, NowTestitem.iFailCnts, true, FixtureNum);

            // Writes the updated status back so later tests and reporting read this run's result.
            ArrTestResult[TestItemNameDefine.enMicroOpenTest] = NowTestitem;

            if (NowTestitem.iFailCnts == 0)
                StaticVar.LogWrite(ConsoleLogType.Run, "Result: PASS\r\n");
            else
                StaticVar.LogWrite(ConsoleLogType.Run, "Result: FAIL\r\n");

            return bResult;
        }
        /// <summary>
        /// Captures or reuses the micro open frame, averages it, feeds it to the GenLog handle,
        /// reads RX delta and TX average delta results, then judges each requested condition.
        /// Returns false only when report setup fails or, in normal mode, when an error code was
        /// set; otherwise true.
        /// </summary>
        private bool MicroOpenTest(FunType _Act, ref MultiSenTest_VAR.TestStatus NowTestitem, object _Ens, object _Tmp, params object[] Parameters)
        {
            Dictionary<MicroOpen_TestItems, bool> Spec_Ens = (Dictionary<MicroOpen_TestItems, bool>)_Ens;
            string ProgressName = string.Format("{0}:{1}", TestItemNameDefine.enMicroOpenTest, m_iSelectedDev);
            int Frame_Cnt = 0;
            // Frame_Cnt is used only by the RX delta judgement; capture uses iFrameDelay below.
            GetSpecData(NowTestitem.SPEC, INI_Name_MicroOpenTest.Frame_Cnt.ToString(), out Frame_Cnt);

            List<RawDataJudgeCondition> rawdata_judge_condition = (List<RawDataJudgeCondition>)Parameters[1];
            List<Report_RawDataFormat> data_rawdatas = (List<Report_RawDataFormat>)Parameters[2];

            int iFrameDelay = 1;
            GetSpecData(NowTestitem.SPEC, INI_Name_MicroOpenTest.Frame_Delay.ToString(), out iFrameDelay);
            // Clamps to at least 1, so a SPEC value of 0 or less becomes 1; this value is also
            // what GetRAW_Data receives as its frame argument.
            iFrameDelay = iFrameDelay < 1 ? 1 : iFrameDelay;

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)2, ProgressName);

            // A failed report setup returns before iFailCnts is reset, leaving the caller's -1 in
            // place.
            if (!Data_ReportInit(_Act, data_rawdatas, iFrameDelay, ref NowTestitem))
                return false;

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)3, ProgressName);

            // Counting restarts here; every fail added from this point is counted from zero.
            NowTestitem.iFailCnts = 0;
            // The data type doubles as the cache key in RawDataCollections, so V3 and V6 captures
            // never share an entry.
            object DataType = V6_CDC_MODE_Define.CDC_Type_Mutual.MICRO_OPEN;
            if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
                DataType = V3_CDC_MODE_Define.CDC_Type_Mutual.MICRO_OPEN;

            if (_Act == FunType.Para_Normal)
            {
                // Captures only when no frame of this type is cached yet; if the capture fails
                // nothing is added and the check below records "No Data".
                if (!RawDataCollections.ContainsKey(DataType))
                {
                    double[][,] rawdata;
                    if (GetRAW_Data(DataType, iFrameDelay, ref NowTestitem, out rawdata))
                        RawDataCollections.Add(DataType, rawdata);
                }
                else
                {
                    // When the frame is already cached, each frame table of the enOpenTest result
                    // is copied into this item's DT_FramDataArr at the same index.
                    MultiSenTest_VAR.TestStatus MicroOpen_Item = ArrTestResult[TestItemNameDefine.enOpenTest];
                    int count = 0;
                    foreach (DataTable dt in MicroOpen_Item.DT_FramDataArr)
                    {
                        NowTestitem.DT_FramDataArr[count] = dt.Copy();
                        count++;
                    }
                }

                // Covers both a failed capture and a cached entry with zero frames.
                if (!RawDataCollections.ContainsKey(DataType) || RawDataCollections[DataType].Length == 0)
                {
                    NowTestitem.strErrCode += "No Data";
                    NowTestitem.iFailCnts++;
                }

                // Any error text, including text GetRAW_Data may have added through the ref
                // parameter, stops the test before averaging.
                if (!string.IsNullOrEmpty(NowTestitem.strErrCode))
                    return false;
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)4, ProgressName);

            #region //Golden & Threshold
            // Golden modes take their data from a replayed log instead of the cache; "No Data" is
            // recorded only when neither RX_Delta nor TX_Avg_Delta data came back.
            if (_Act == FunType.Para_GetGolden || _Act == FunType.Para_ReGolden)
            {
                Dictionary<MicroOpen_TestItems, double[,]> sector_data = (Dictionary<MicroOpen_TestItems, double[,]>)ProcessingRawData_Calculate_ReplayLog(Spec_Ens, TestItemNameDefine.enMicroOpenTest);

                if (!sector_data.ContainsKey(MicroOpen_TestItems.RX_Delta) && !sector_data.ContainsKey(MicroOpen_TestItems.TX_Avg_Delta))
                {
                    NowTestitem.strErrCode += "No Data";
                    NowTestitem.iFailCnts++;
                }
            }
            else
                LocalVariable.VarSenTest_Multi.MOpen.frame_raw = ReturnAverageFrame(LocalVariable.Var_Multi.DevPanelInfo.iAA_X, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, RawDataCollections[DataType]);

            // Getting a golden skips all calculation, so the delta arrays keep whatever they held
            // before.
            if (_Act != FunType.Para_GetGolden)
            {
                // The averaged frame is handed to the GenLog handle first; the result getters
                // below read what that call computed, so this order must stay.
                if (LocalVariable.VarSenTest_Multi.MOpen.frame_raw != null)
                    GenLog.SensorTest.MicroOpenTest(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.MOpen.frame_raw);

                // RX deltas compare adjacent RX columns, giving one fewer column: with AA_X = 30
                // and AA_Y = 18 that is 29 × 18 = 522 entries.
                LocalVariable.VarSenTest_Multi.MOpen.rx_delta = new int[(LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1) * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y];
                LocalVariable.VarSenTest_Multi.MOpen.rx_delta_node_failed = new bool[(LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1) * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y];
                LocalVariable.VarSenTest_Multi.MOpen.rx_delta_pass = GenLog.SensorTest.Get_MicroOpen_RxDelta_Result(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.MOpen.rx_delta, LocalVariable.VarSenTest_Multi.MOpen.rx_delta_node_failed);

                // One TX average delta per adjacent pair of TX rows: AA_Y = 18 gives 17 entries.
                LocalVariable.VarSenTest_Multi.MOpen.tx_avg_delta = new int[LocalVariable.Var_Multi.DevPanelInfo.iAA_Y - 1];
                LocalVariable.VarSenTest_Multi.MOpen.tx_avg_delta_node_failed = new bool[LocalVariable.Var_Multi.DevPanelInfo.iAA_Y - 1];
                LocalVariable.VarSenTest_Multi.MOpen.tx_avg_delta_pass = GenLog.SensorTest.Get_MicroOpen_TxAvgDelta_Result(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.MOpen.tx_avg_delta, LocalVariable.VarSenTest_Multi.MOpen.tx_avg_delta_node_failed);

            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)5, ProgressName);

            int iTmpFailCount;
            int i = 0;
            // Conditions are judged in the order the caller listed them; any condition without a
            // case is ignored.
            foreach (RawDataJudgeCondition JudgeCondition in rawdata_judge_condition)
            {
                iTmpFailCount = 0;
                switch (JudgeCondition)
                {
                    case RawDataJudgeCondition.RX_Delta:
                        // In golden mode an item is judged only when enabled; in other modes it is
                        // always judged, and the enable flag is passed so the judgement can treat
                        // disabled items differently.
                        if (_Act != FunType.Para_GetGolden || Spec_Ens[MicroOpen_TestItems.RX_Delta])
                        {
                            // Index 0 is this item's report page and result slot; TX average delta
                            // uses 1.
                            i = 0;
                            iTmpFailCount = NowTestitem.iFailCnts;
                            Judgement.Judge_Rx_Delta(Spec_Ens[MicroOpen_TestItems.RX_Delta], LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1, LocalVariable.Var_Multi.DevPanelInfo.iAA_Y, LocalVariable.VarSenTest_Multi.MOpen.rx_delta, LocalVariable.VarSenTest_Multi.MOpen.rx_delta_node_failed, i, Frame_Cnt, ref NowTestitem);
                            // A disabled item's report page is marked empty.
                            NowTestitem.IsReportNull[i] = !Spec_Ens[MicroOpen_TestItems.RX_Delta];

                            // Under auto generation any fails this judgement added are undone by
                            // restoring the count saved before it.
                            if (m_AutoGen.m_setting.enable)
                            {
                                if (iTmpFailCount != NowTestitem.iFailCnts)
                                    NowTestitem.iFailCnts = iTmpFailCount;
                            }
                        }
                        break;
                    case RawDataJudgeCondition.TX_Average_Delta:
                        if (_Act != FunType.Para_GetGolden || Spec_Ens[MicroOpen_TestItems.TX_Avg_Delta])
                        {
                            i = 1;
                            bool HWShort = false;
                            // HWShort is read from SPEC but not passed to the TX judgement.
                            GetSpecData(NowTestitem.SPEC, INI_Name_MicroOpenTest.Enable_HWShortToRx.ToString(), out HWShort);

                            Judgement.Judge_Tx_Delta(Spec_Ens[MicroOpen_TestItems.TX_Avg_Delta], LocalVariable.Var_Multi.DevPanelInfo.iAA_Y - 1, LocalVariable.VarSenTest_Multi.MOpen.tx_avg_delta, LocalVariable.VarSenTest_Multi.MOpen.tx_avg_delta_node_failed, i, ref NowTestitem);
                            NowTestitem.IsReportNull[i] = !Spec_Ens[MicroOpen_TestItems.TX_Avg_Delta];

                            // iTmpFailCount is still 0 from the start of this loop pass, so under
                            // auto generation any nonzero count is set back to 0 here.
                            if (m_AutoGen.m_setting.enable)
                            {
                                if (iTmpFailCount != NowTestitem.iFailCnts)
                                    NowTestitem.iFailCnts = iTmpFailCount;
                            }
                        }
                        break;
                }
            }

            #endregion

            // Reached in all modes once judging ends; fails are reported through iFailCnts, not
            // through this value.
            return true;
        }

        /// <summary>
        /// Public dispatcher for the uniformity test: Para_Init builds SPEC entries and report
        /// tables, the three run modes execute the test, and any other FunType returns true without
        /// doing anything.
        /// </summary>
        public bool vbUniformityTest_API(params object[] Parameters)
        {
            bool Result = true;
            FunType act = (FunType)Parameters[0];

            string FixtureNum = Parameters.Length > 3 ? (string)Parameters[3] : "";

            switch (act)
            {
                case FunType.Para_Init:
                    Result &= vbUniformityTest_Init((List<Report_RawDataFormat>)Parameters[2]);
                    break;
                case FunType.Para_Normal:
                case FunType.Para_GetGolden:
                case FunType.Para_ReGolden:
                    if (act == FunType.Para_Normal)
                        StaticVar.LogWrite(ConsoleLogType.Mark, "\r\n************Sensor Test - Uniformity_Test************\r\n");
                    Result &= vbUniformityTest_Test(Parameters);
                    break;
            }

            return Result;
        }

        /// <summary>
        /// Declares every SPEC entry the uniformity test reads: general switches, then per sector
        /// an enable, thresholds, tolerances and a golden entry. Being virtual, a derived tool can
        /// replace the set.
        /// </summary>
        protected virtual void AddUniformityTestItem(ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            AddTestItemAttributes(ref NowTestitem.SPEC, "Detail_Log", false, "{0}", enSPECShowType.HIDE, enSPECFormat._Bool, enSPECVisible.Hide, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, "OpenFail_DontTestUniformity", false, "{0}", enSPECShowType.HIDE, enSPECFormat._Bool, enSPECVisible.Disable, 0, 0);
            AddTestItemAttributes(ref NowTestitem.SPEC, "Frame_Count", 0, "{0}", enSPECShowType.HEX, enSPECFormat.Value, enSPECVisible.Disable, 0, 100);

            //SectorTest
            foreach (Uniformity_SectorName sector in EnumTool.EnumToList<Uniformity_SectorName>())
            {
                //En
                AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_En", sector), false, "", enSPECShowType.HIDE, enSPECFormat._Bool, enSPECVisible.Hide, 0, 0);

                //Threshold info
                string[] names = Enum.GetNames(typeof(Uniformity_TestItems));
                // Picks the Uniformity_TestItems names that contain the sector name; matching is
                // by substring, so a sector whose name appears inside another name also picks up
                // that name's items.
                List<string> testItemNames = names.Where<string>(x => x.Contains(sector.ToString())).Select<string, string>(x => x.ToString()).ToList<string>();
                foreach (string itemName in testItemNames)
                {
                    // Thresholds are declared only for RawData MinMax items and for names
                    // containing KeyRawData.
                    if ((sector == Uniformity_SectorName.RawData && itemName.Contains("MinMax")) || itemName.Contains("KeyRawData"))
                        AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_Threshold", itemName), 0, "", enSPECShowType.HEX, enSPECFormat.Value, enSPECVisible.Normal, 5000, 1000);

                    //Not need to set tolerance value of RawData MinMax_Min
                    if (!itemName.Contains("MinMax_Min") && sector != Uniformity_SectorName.KeyRawData && sector != Uniformity_SectorName.PanelDiff_Tx && sector != Uniformity_SectorName.PanelDiff_Rx)
                        AddTestItemAttributes(ref NowTestitem.SPEC, string.Format("{0}_Threshold_Tolerance", itemName), 0, "", enSPECShowType.HEX, enSPECFormat.Value, enSPECVisible.Hide, 0, 0);
                }

                //Golden
                AddTestItemAttributes(ref NowTestitem.SPEC, sector.ToString(), null, "", enSPECShowType.HEX2, enSPECFormat.Data, enSPECVisible.Normal);
            }

            // A single data entry for the whole test's golden, besides the per-sector golden
            // entries above.
            AddTestItemAttributes(ref NowTestitem.SPEC, "Uniformity_Golden", null, "", enSPECShowType.HEX2, enSPECFormat.Data, enSPECVisible.Disable);
        }
        /// <summary>
        /// Prepares the uniformity result slot: SPEC entries, one report page and table per
        /// Uniformity_TestItems member, all marked empty until a test fills them.
        /// </summary>
        private bool vbUniformityTest_Init(List<Report_RawDataFormat> Parameters)
        {
            MultiSenTest_VAR.TestStatus initTestItem = ArrTestResult[TestItemNameDefine.enUniformityTest];

            AddUniformityTestItem(ref initTestItem);
            initTestItem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enUniformityTest);

            List<Uniformity_TestItems> list_itemName = EnumTool.EnumToList<Uniformity_TestItems>().ToList();

            // Page names drop the "Uniformity_" prefix, and iResultCnts follows from their number,
            // so every array sized below has one slot per test item.
            initTestItem.ReportPageName = list_itemName.Select<Uniformity_TestItems, string>(x => x.ToString().Replace("Uniformity_", "")).ToArray<string>();
            initTestItem.iResultCnts = initTestItem.ReportPageName.Length;

            initTestItem.RowHeaderName = new string[initTestItem.iResultCnts][];
            initTestItem.DT_ReportArr = new DataTable[initTestItem.iResultCnts];
            for (int i = 0; i < initTestItem.iResultCnts; i++)
                initTestItem.DT_ReportArr[i] = new DataTable();
            initTestItem.IsReportNull = Enumerable.Repeat(true, initTestItem.iResultCnts).ToList();

            ArrTestResult[TestItemNameDefine.enUniformityTest] = initTestItem;

            return true;
        }
        /// <summary>
        /// Runs the uniformity test: optional skip on open fail, enable flags, report setup, frame
        /// capture or replay, per-node calculation, then judging through JudgeUniformity. Returns
        /// false only when report setup fails; every other path returns true and reports fails
        /// through iFailCnts.
        /// </summary>
        public bool vbUniformityTest_Test(params object[] Parameters)
        {
            FunType act = (FunType)Parameters[0];
            string FixtureNum = Parameters.Length > 3 ? (string)Parameters[3] : "";
            bool isSupportHWKey = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            // Without hardware keys the key count is taken as 0, which drops the KeyRawData sector
            // below.
            int iKeyAmounts = isSupportHWKey ? LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts : 0;

            // i is the AA_X size and j the AA_Y size; all node arrays below are sized from them.
            int i = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int j = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enUniformityTest];
            // Cleared so a frame from an earlier run is never logged if this run captures nothing.
            LocalVariable.VarSenTest_Multi.Uniformity.frame_raw = null;

            NowTestitem.iFailCnts = 0;

            //If open fail, don't do uniformity test
            if (act == FunType.Para_Normal || act == FunType.Para_ReGolden)
            {
                bool IsBreakTestForOpenFail = false;

                GetSpecData(NowTestitem.SPEC, "OpenFail_DontTestUniformity", out IsBreakTestForOpenFail);

                // When SPEC asks to skip uniformity after an open failure and the open test has
                // fails, one fail and an error text are recorded, the result is shown and stored,
                // and the test ends without capturing.
                if (IsBreakTestForOpenFail && ArrTestResult[TestItemNameDefine.enOpenTest].iFailCnts > 0)
                {
                    NowTestitem.iFailCnts++;
                    NowTestitem.strErrCode += string.Format("Open Test Fail (Not test Uniformity)");

                    vfTestDataGridShowResult(act, TestItemNameDefine.enUniformityTest, NowTestitem.iFailCnts, true, FixtureNum);
                    ArrTestResult[TestItemNameDefine.enUniformityTest] = NowTestitem;
                    return true;
                }
            }

            // Four fixed progress steps plus one per enabled sector: three enabled sectors give
            // seven.
            int BaseThreadProgCnt = 4;
            Dictionary<Uniformity_SectorName, bool> Spec_Ens = new Dictionary<Uniformity_SectorName, bool>();
            List<Uniformity_SectorName> UniformityNames = EnumTool.EnumToList<Uniformity_SectorName>().ToList();
            
            if (iKeyAmounts == 0)
                UniformityNames.Remove(Uniformity_SectorName.KeyRawData);

            // V3 has no panel diff sectors, matching the txdiff and rxdiff results that are only
            // computed for other protocols.
            if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
            {
                UniformityNames.Remove(Uniformity_SectorName.PanelDiff_Tx);
                UniformityNames.Remove(Uniformity_SectorName.PanelDiff_Rx);
            }

            foreach (Uniformity_SectorName name in UniformityNames)
            {
                string TxtEn = string.Format("{0}_En", name);

                bool Enable = false;

                // Auto generation turns every remaining sector on, ignoring the SPEC enables.
                if (m_AutoGen.m_setting.enable)
                    Enable = true;
                else
                    GetSpecData(NowTestitem.SPEC, TxtEn, out Enable);
                Spec_Ens.Add(name, Enable);
                if (Enable)
                    BaseThreadProgCnt++;
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_MAX_STEP, (IntPtr)BaseThreadProgCnt, (IntPtr)m_iSelectedDev);

            string ProgressName = string.Format("{0}:{1}", TestItemNameDefine.enUniformityTest, m_iSelectedDev);

            int ThreadProgCnt = 0;
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)ThreadProgCnt, ProgressName);

            // Post-increment: this sends 0 again and leaves the counter at 1; the next three
            // messages send 1, 2 and 3, leaving 4 for JudgeUniformity.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)(ThreadProgCnt++), ProgressName);
            int Frame_Cnt = 1;
            GetSpecData(NowTestitem.SPEC, INI_Name_UniformityTest.Frame_Count.ToString(), out Frame_Cnt);
            // A Frame_Count of 0 or less becomes 1, so at least one frame is captured.
            Frame_Cnt = Frame_Cnt < 1 ? 1 : Frame_Cnt;
            if (!UniformityTest_ReportInit(act, Frame_Cnt, ref NowTestitem))
                return false;

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)(ThreadProgCnt++), ProgressName);

            object DataType = null;
            if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
            {
                ThirdPartyTools.INI_Tool INI = new ThirdPartyTools.INI_Tool(LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);                
                // On V3 the INI setting V3_BK_Enable, which defaults to true when absent, picks
                // between the BK and WAKEUP uniformity data types.
                DataType = INI.IniReadBool("Uniformity_Test", "V3_BK_Enable", true) ? V3_CDC_MODE_Define.CDC_Type_Mutual.UNIFORMITY_BK : V3_CDC_MODE_Define.CDC_Type_Mutual.UNIFORMITY_WAKEUP;
            }
            else
                DataType = V6_CDC_MODE_Define.CDC_Type_Mutual.UNIFORMITY;

            #region //Catch Uniformity Data
            if (act == FunType.Para_GetGolden || act == FunType.Para_ReGolden)
            {
                // In golden modes the replayed RawData sector becomes a single cached frame,
                // stored only if the type is not cached yet; an empty replay result adds nothing.
                double[][,] tmp_rawdata_data = new double[1][,];
                Dictionary<Uniformity_SectorName, double[,]> sector_data = (Dictionary<Uniformity_SectorName, double[,]>)ProcessingRawData_Calculate_ReplayLog(Spec_Ens, TestItemNameDefine.enUniformityTest);

                if (sector_data.Count != 0)
                {
                    tmp_rawdata_data[0] = sector_data[Uniformity_SectorName.RawData];

                    if (!RawDataCollections.ContainsKey(DataType))
                        RawDataCollections.Add(DataType, tmp_rawdata_data);
                }
            }
            else
            {
                // A live capture happens only in normal mode and only once per data type; other
                // modes use whatever is already cached.
                if (!RawDataCollections.ContainsKey(DataType) && act == FunType.Para_Normal)
                {
                    double[][,]	rawdata;
                    if (GetRAW_Data(DataType, Frame_Cnt, ref NowTestitem, out rawdata))
                        RawDataCollections.Add(DataType, rawdata);
                }

                if (RawDataCollections.ContainsKey(DataType))
                    LocalVariable.VarSenTest_Multi.Uniformity.frame_raw = ReturnAverageFrame(i, j, RawDataCollections[DataType]);
            }
            #endregion

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)(ThreadProgCnt++), ProgressName);

            #region //Calculate
            // Getting a golden skips all calculation; ReGolden still computes results from the
            // replayed frame.
            if (act != FunType.Para_GetGolden)
            {
                bool isSupportHWKeys = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
                // Key node arrays are null when the panel has no hardware keys.
                LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_max_node_failed = isSupportHWKeys ? new bool[LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts] : null;
                LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_min_node_failed = isSupportHWKeys ? new bool[LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts] : null;
                
                LocalVariable.VarSenTest_Multi.Uniformity.rawdata_max_node_failed = new bool[i * j];
                LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_node_failed = new bool[i * j];

                // With i = 30 and j = 18, win1 has 30 × 17 = 510 entries and win2 has 29 × 17 =
                // 493.
                LocalVariable.VarSenTest_Multi.Uniformity.win1 = new int[i * (j - 1)];
                LocalVariable.VarSenTest_Multi.Uniformity.win1_node_failed = new bool[i * (j - 1)];
                LocalVariable.VarSenTest_Multi.Uniformity.win2 = new int[(i - 1) * (j - 1)];
                LocalVariable.VarSenTest_Multi.Uniformity.win2_node_failed = new bool[(i - 1) * (j - 1)];

                if (LocalVariable.Var_Multi.ProtocolType != enPROTOCOL.V3)
                {
                    // Same example: txdiff has 510 entries and rxdiff 29 × 18 = 522.
                    LocalVariable.VarSenTest_Multi.Uniformity.txdiff = new double[i * (j - 1)];
                    LocalVariable.VarSenTest_Multi.Uniformity.txdiff_node_failed = new bool[i * (j - 1)];
                    LocalVariable.VarSenTest_Multi.Uniformity.rxdiff = new double[(i - 1) * j];
                    LocalVariable.VarSenTest_Multi.Uniformity.rxdiff_node_failed = new bool[(i - 1) * j];
                }

                if (RawDataCollections.ContainsKey(DataType) || act == FunType.Para_ReGolden)
                {
                    // The frame is given to the GenLog handle only when one exists; the result
                    // getters below still run and read from the handle either way.
                    if (LocalVariable.VarSenTest_Multi.Uniformity.frame_raw != null)
                        GenLog.SensorTest.UniformityTest(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.Uniformity.frame_raw);
                }

                // The max and min node arrays allocated above are passed in to receive per-node
                // fail flags, and the pass flags come back through out parameters.
                GenLog.SensorTest.Get_Uniformity_RawData_Result(LocalVariable.VarSenTest_Multi.handle, out LocalVariable.VarSenTest_Multi.Uniformity.rawdata_max_pass, out LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_pass,
                                                      out LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_max_pass, out LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_max_data,
                                                      LocalVariable.VarSenTest_Multi.Uniformity.rawdata_max_node_failed, LocalVariable.VarSenTest_Multi.Uniformity.rawdata_min_node_failed);

                GenLog.SensorTest.Get_Uniformity_Key_RawData_Result(LocalVariable.VarSenTest_Multi.handle, out LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_max_pass, out LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_min_pass,
                                                      LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_max_node_failed, LocalVariable.VarSenTest_Multi.Uniformity.key_rawdata_min_node_failed);

                LocalVariable.VarSenTest_Multi.Uniformity.win1_pass = GenLog.SensorTest.Get_Uniformity_Win1_Result(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.Uniformity.win1, LocalVariable.VarSenTest_Multi.Uniformity.win1_node_failed);
                LocalVariable.VarSenTest_Multi.Uniformity.win2_pass = GenLog.SensorTest.Get_Uniformity_Win2_Result(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.Uniformity.win2, LocalVariable.VarSenTest_Multi.Uniformity.win2_node_failed);

                if (LocalVariable.Var_Multi.ProtocolType != enPROTOCOL.V3)
                {
                    LocalVariable.VarSenTest_Multi.Uniformity.txdiff_pass = GenLog.SensorTest.Get_Uniformity_TxDiff_Result(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.Uniformity.txdiff, LocalVariable.VarSenTest_Multi.Uniformity.txdiff_node_failed);
                    LocalVariable.VarSenTest_Multi.Uniformity.rxdiff_pass = GenLog.SensorTest.Get_Uniformity_RxDiff_Result(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.Uniformity.rxdiff, LocalVariable.VarSenTest_Multi.Uniformity.rxdiff_node_failed);
                }
            }
            #endregion

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)(ThreadProgCnt++), ProgressName);

            #region //Golden & Threshold
            // Receives the current progress step, 4 here, so the per-sector judgement steps
            // continue from it.
            JudgeUniformity(act, Spec_Ens, ref NowTestitem, ThreadProgCnt, ProgressName);
            // Sends the full step count so the progress display ends at its maximum.
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.THREAD_STEP_INFO, (IntPtr)BaseThreadProgCnt, ProgressName);
            #endregion

            // Shows the fail count in the data grid, then stores the status and logs PASS only
            // when no fails were counted.
            vfTestDataGridShowResult(act, TestItemNameDefine.enUniformityTest, NowTestitem.iFailCnts, true, FixtureNum);
            ArrTestResult[TestItemNameDefine.enUniformityTest] = NowTestitem;

            if (NowTestitem.iFailCnts == 0)
                StaticVar.LogWrite(ConsoleLogType.Run, "Result: PASS\r\n");
            else
                StaticVar.LogWrite(ConsoleLogType.Run, "Result: FAIL\r\n");

            return true;
        }
    }
}
