using CommonExt;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ThirdPartyTools;

namespace FuncMethodCmd
{
    #region Developer 自訂測項流程
    public partial class SensorTestTool
    {
        #region OpenTest用到的Function
        public bool vbOpenTest_Init(List<Report_RawDataFormat> Parameters)
        {
            // Open settings depend on the station. FPC mode adds channel limits only, and its
            // report pages are built later, at test time. Module mode builds one report page per
            // requested raw data format.
            MultiSenTest_VAR.TestStatus NowTestitem = this.ArrTestResult[TestItemNameDefine.enOpenTest];
            if (LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.FPC)
            {
                this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_OpenTest.Report_Col, 1, "{0}", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Keep_Hide, 10, 1);
                this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_OpenTest.FPC_Threshold, 1, "{0}", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Show, int.MaxValue, int.MinValue);
                this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_OpenTest.FPC_Fail_Limit, 1, "{0}", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Show, int.MaxValue, int.MinValue);
                this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_OpenTest.FPC_LowLimit, 1, "{0}", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Show, int.MaxValue, int.MinValue);
                this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_OpenTest.FPC_Open_Limit, 1, "{0}", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Show, int.MaxValue, int.MinValue);
                NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enOpenTest);
            }
            else
            {
                NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enOpenTest);
                List<string> lsAdd = new List<string>();
                foreach (Report_RawDataFormat CurFormat in Parameters)
                {
                    // The page name drops "_2D", so RawData_2D appears as RawData.
                    lsAdd.Add(CurFormat.ToString().Replace("_2D", ""));
                    // iResultCnts is increased once per format and sizes every report array below,
                    // so it has to match lsAdd.Count.
                    NowTestitem.iResultCnts++;
                }

                NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];  //iTotalCnt, X軸分類
                NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
                NowTestitem.IsReportNull = Enumerable.Repeat(true, NowTestitem.iResultCnts).ToList();
                NowTestitem.ReportPageName = lsAdd.ToArray();
                for (int i = 0; i < lsAdd.Count; i++)                
                {
                    NowTestitem.DT_ReportArr[i] = new DataTable();
                }
                this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_OpenTest.Report_Col, 1, "{0}", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Keep_Hide, 50, 1);
                this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_OpenTest.ST_Open_ShortRateLimit, 0, "{0}", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Show, int.MaxValue, int.MinValue);
                this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_OpenTest.ST_Open_ShortCntLimit, 0, "{0}", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Show_Edit, int.MaxValue, int.MinValue);
            }
            // Stores the edited item back so the changes are kept in ArrTestResult.
            this.ArrTestResult[TestItemNameDefine.enOpenTest] = NowTestitem;  //回存
            return true;
        }
        public bool vbOpenTest_Test(params Object[] Parameters)
        {
            FunType _Act = (FunType)Parameters[0];
            // The fourth parameter is an optional result message; without it, an empty string is
            // passed to the grid.
            string strResultMsg = Parameters.Length > 3 ? (string)Parameters[3] : "";

            #region FPC 提示
            // The FPC tip is shown only on a real test, not on retest or log replay.
            if (_Act == FunType.Real_Test && LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.FPC)
            {
                string strTips = LocalVariable.VarSenTest_Multi.lsFPC_Warning[1];
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_SHOW_MASSAGE_BOX, "Tip", strTips);
            }
            #endregion

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_ChangeTotalProcessBar, (IntPtr)TestItemNameDefine.enOpenTest, (IntPtr)(this.m_iSelectedDev));
            string handleAddr = $@"{TestItemNameDefine.enOpenTest}:{this.m_iSelectedDev}";
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)EventParam.Start_Test, handleAddr);

            MultiSenTest_VAR.TestStatus NowTestitem = this.ArrTestResult[TestItemNameDefine.enOpenTest];
            // -1 marks the item as not yet judged. MODULE mode resets it to 0 before counting. A
            // value left at -1 is logged as FAIL below.
            NowTestitem.iFailCnts = -1;

            int VarTmp = 0;
            Dictionary<INI_Name_OpenTest, int> Limit = new Dictionary<INI_Name_OpenTest, int>();

            // Reads one limit for every INI_Name_OpenTest member, including those not added for
            // the current station, so both station paths can index Limit by any member.
            foreach (INI_Name_OpenTest _x in EnumTool.EnumToList<INI_Name_OpenTest>())
            {
                VarTmp = 0;
                this.GetSpecData(NowTestitem.SPEC, _x.ToString(), out VarTmp);  //把規格丟到暫存陣列裡
                Limit.Add(_x, VarTmp);
            }

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)EventParam.End_Test, handleAddr);
            bool bResult = false;
            switch (LocalVariable.VarSenTest_Multi.NowStation)
            {
                case SensorTestStation.FPC:
                    bResult = this.FPC_Mode_OpenTest(ref NowTestitem, Limit);                    
                    break;
                default:
                    bResult = this.MODULE_Mode_OpenTest(_Act, ref NowTestitem, Limit, Parameters);
                    break;
            }
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)TestItemNameDefine.enOpenTest, handleAddr);
            vfTestDataGridShowResult(_Act, TestItemNameDefine.enOpenTest, NowTestitem.iFailCnts, true, strResultMsg);
            this.ArrTestResult[TestItemNameDefine.enOpenTest] = NowTestitem;  //回存
            if (_Act == FunType.Real_Test)
            {
                // Only an exact fail count of 0 logs PASS. The -1 sentinel and any positive count
                // both log FAIL.
                StaticVar.LogWrite(ConsoleLogType.Normal, (NowTestitem.iFailCnts == 0) ? "Result: PASS\r\n" : "Result: FAIL\r\n");
            }

            return bResult;
        }

        protected bool MODULE_Mode_OpenTest(FunType _Act, ref MultiSenTest_VAR.TestStatus NowTestitem, Dictionary<INI_Name_OpenTest, int> _Limit, params Object[] Parameters)
        {

            List<Report_RawDataFormat> CurReportType = (List<Report_RawDataFormat>)Parameters[2];
            List<RawDataJudgeCondition> lsJudgeCondition = (List<RawDataJudgeCondition>)Parameters[1];

            #region 1.Init Variable.
            int iSetFrame = 1;
            this.GetSpecData(NowTestitem.SPEC, INI_Name_OpenTest.Report_Col.ToString(), out iSetFrame);
            // Report_Col gives the frame count. Values below 1 are forced to 1 so at least one
            // frame is read and allocated.
            iSetFrame = iSetFrame < 1 ? 1 : iSetFrame;

            string handleAddr = $@"{TestItemNameDefine.enOpenTest}:{this.SelectedDev}";
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)TestItem.Open_Test, handleAddr);

            #endregion

            #region 2.Init Report_Type
            // Report tables must exist before raw data is read. A false return stops the test
            // before any device access.
            if (!this.Data_ReportInit(_Act, CurReportType, iSetFrame, ref NowTestitem)) { return false; }
            #endregion

            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)TestItem.Alloc_Buffer, handleAddr);

            #region 3.RawData
            NowTestitem.iFailCnts = 0;
            object _Cdc_t = null;
            if (LocalVariable.Var_Multi.ProtocolType == enPROTOCOL.V3)
            {
                _Cdc_t = V3_CDC_MODE_Define.CDC_Type_Mutual.Cap_MUTUAL_OPEN;
            }
            else
            {
                _Cdc_t = V6_CDC_MODE_Define.CDC_Type_Mutual.Open;
            }
            // Raw frames are read from the device only on a real test and only once per CDC type.
            // A cached entry is reused, and a failed read adds nothing.
            if (!RawDataCollections.ContainsKey(_Cdc_t) && (_Act == FunType.Real_Test) && this.GetRAW_Data(_Cdc_t, iSetFrame, ref NowTestitem, out double[][,] _dumpdata))
            {
                RawDataCollections.Add(_Cdc_t, _dumpdata);
            }

            // Any error code set during the read ends the test with false before averaging is
            // attempted.
            if (!string.IsNullOrEmpty(NowTestitem.strErrCode)) { return false; }
            #endregion

            #region 4.OpenTest_Calculte_MicroOpen
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)TestItem.Calc_OpenTest, handleAddr);
            int iAA_X = LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
            int iAA_Y = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
            bool bKeyMode = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            int  iKeyAmounts = bKeyMode ? LocalVariable.Var_Multi.DevPanelInfo.iKeyAmounts : 0;
            bool bIsHW_Key = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            
            // Replay and retest rebuild a single frame from the logged data instead of the device.
            // That frame is cached only when no frame is already stored for this CDC type.
            if (_Act == FunType.ReplayLog || _Act == FunType.ReTest)
            {
                double[][,] _dumpRawData = new double[1][,];
                _dumpRawData[0] = (double[,])this.ProcessingRawData_Calculate_ReplayLog(null, TestItemNameDefine.enOpenTest);
                if (!RawDataCollections.ContainsKey(_Cdc_t))
                {
                    RawDataCollections.Add(_Cdc_t, _dumpRawData);
                }
            }
            else
            {
                ReturnAverageFrame(
                    LocalVariable.Var_Multi.DevPanelInfo.iAA_X ,
                    LocalVariable.Var_Multi.DevPanelInfo.iAA_Y ,
                    RawDataCollections[_Cdc_t]
                );

                // The averaged frame is what the DLL test reads below. If it stays null, the test
                // ends with "No Data".
                LocalVariable.VarSenTest_Multi.Open.frame_raw = ReturnAverageFrame(
                        LocalVariable.Var_Multi.DevPanelInfo.iAA_X ,
                        LocalVariable.Var_Multi.DevPanelInfo.iAA_Y ,
                        RawDataCollections[_Cdc_t]
                );
            }
            #endregion            

            #region 5.Call DLL
            // Replay skips the DLL call, so node_failed keeps whatever it last held.
            if (_Act != FunType.ReplayLog) 
            {
                // The failure map has one entry per active-area node, plus one per key when
                // hardware keys exist. For example, 10 x 16 nodes with 3 keys gives 163 entries.
                LocalVariable.VarSenTest_Multi.Open.node_failed = bIsHW_Key ? new bool[iAA_X * iAA_Y + iKeyAmounts] : new bool[iAA_X * iAA_Y];
                if (LocalVariable.VarSenTest_Multi.Open.frame_raw != null) GenLog.SensorTest.OpenTest(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.Open.frame_raw);
                GenLog.SensorTest.Get_Open_Result(LocalVariable.VarSenTest_Multi.handle, LocalVariable.VarSenTest_Multi.Open.node_failed);
            }
            #endregion
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)TestItem.Judge_OpenTest, handleAddr);

            // A missing frame counts as one failure and appends "No Data" to any existing error
            // code.
            if (LocalVariable.VarSenTest_Multi.Open.frame_raw == null) { NowTestitem.strErrCode = NowTestitem.strErrCode + "No Data"; NowTestitem.iFailCnts++; return false; }

            #region 6.Judgement
            foreach (RawDataJudgeCondition _Cond_item in lsJudgeCondition)
            {
                // Only the low-limit condition is judged for Open; other conditions in the list
                // are ignored.
                if (_Cond_item == RawDataJudgeCondition.Judge_LowLimit) this.Judgement.Judge_Open_LowLimit_Test(0, ref NowTestitem);
            }

            #endregion

            return true;
        }

        protected bool FPC_Mode_OpenTest(ref MultiSenTest_VAR.TestStatus NowTestitem, Dictionary<INI_Name_OpenTest, int> Limit)
        {
            double Dump_time = m_GBV_globe._CDCTool_.ReadResDumpTime();
            string handleAddr = $@"{TestItemNameDefine.enOpenTest}:{this.m_iSelectedDev}";

            #region 1.Init
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)TestItem.Open_Test, handleAddr);
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)TestItem.Alloc_Buffer, handleAddr);
            // Page count is the Y-to-GND passes plus the X-to-GND passes. For example,
            // FPC_LowLimit 2 and FPC_Fail_Limit 3 give 5 report pages: YtoGND_1, YtoGND_2,
            // XtoGND_1, XtoGND_2, XtoGND_3.
            NowTestitem.iResultCnts = Limit[INI_Name_OpenTest.FPC_LowLimit] + Limit[INI_Name_OpenTest.FPC_Fail_Limit];
            NowTestitem.ReportPageName = new string[NowTestitem.iResultCnts];
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.IsReportNull = Enumerable.Repeat(true, NowTestitem.iResultCnts).ToList();
            NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
            for (int i = 0; i < NowTestitem.iResultCnts; i++) { NowTestitem.DT_ReportArr[i] = new DataTable(); }
            NowTestitem.iFailCnts = 0; NowTestitem.strErrCode = "";
            bool IsFirstTimeRead18AB = true;
            #endregion

            #region 2.Process
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)TestItem.Calc_OpenTest, handleAddr);
            enShortChannel LastChannelType = default(enShortChannel);
            int ChannelTypeCnts = 0;
            for (int i = 0; i < NowTestitem.iResultCnts; i++)
            {

                // When both counts are non-zero, the first FPC_LowLimit passes are Y-to-GND and
                // the rest are X-to-GND. When one count is zero, every pass uses the other type.
                // When both are zero, iResultCnts is 0, so this loop never runs.
                if (Limit[INI_Name_OpenTest.FPC_LowLimit] != 0 && Limit[INI_Name_OpenTest.FPC_Fail_Limit] != 0)
                    LocalVariable.ShortChannelType = (i < Limit[INI_Name_OpenTest.FPC_LowLimit]) ? enShortChannel.YtoGND : enShortChannel.XtoGND;
                else if (Limit[INI_Name_OpenTest.FPC_LowLimit] == 0 && Limit[INI_Name_OpenTest.FPC_Fail_Limit] != 0)
                    LocalVariable.ShortChannelType = enShortChannel.XtoGND;
                else if (Limit[INI_Name_OpenTest.FPC_Fail_Limit] == 0 && Limit[INI_Name_OpenTest.FPC_LowLimit] != 0)
                    LocalVariable.ShortChannelType = enShortChannel.YtoGND;
                else
                    LocalVariable.ShortChannelType = enShortChannel.Note;

                // The per-type counter restarts at 1 whenever the channel type changes. That
                // numbers the page names within each type, for example XtoGND_1 after YtoGND_2.
                ChannelTypeCnts = (LocalVariable.ShortChannelType == LastChannelType) ? ++ChannelTypeCnts : 1;

                // The operator prompt is shown before every pass except the first. The first pass
                // relies on the tip already shown in vbOpenTest_Test.
                if (!IsFirstTimeRead18AB)
                {
                    string strTips = LocalVariable.VarSenTest_Multi.lsFPC_Warning[2];
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_SHOW_MASSAGE_BOX, "Tip", strTips);
                }
                // Page name, columns and rows must exist before FPC_TestOpen runs, because the
                // test writes into DT_ReportArr[i].
                FPC_OpenTest_ReportFormatInit(LocalVariable.ShortChannelType, i, ChannelTypeCnts, ref NowTestitem);     //Report KeyName
                // A failing pass is counted but does not stop the loop. Every configured pass
                // always runs.
                if (!FPC_TestOpen(i, ChannelTypeCnts, Dump_time, Limit, ref NowTestitem))
                {
                    NowTestitem.iFailCnts++;
                }

                LastChannelType = LocalVariable.ShortChannelType;
                IsFirstTimeRead18AB = false;
                // Each pass marks its page as filled, even when that pass failed.
                NowTestitem.IsReportNull[i] = false;
            }
            #endregion
            LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.MainFormHandle, enWM_MSG.WM_UpdateTestProcessBar, (IntPtr)TestItem.Judge_OpenTest, handleAddr);

            #region 3.Judgement
            // The FPC result passes only when no pass failed.
            bool bJD = NowTestitem.iFailCnts > 0 ? false : true;                
            string _str = GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "{0}\n\n\n", NowTestitem.strErrCode);
            // For each page, the log gets two lines: the page name followed by the column names,
            // then the first row header followed by the first data row. Only Rows[0] is written,
            // so every page needs at least one row here.
            for (int row = 0; row < NowTestitem.iResultCnts; row++) { 
                _str += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "      {0,-14},", NowTestitem.ReportPageName[row]); // RowName
                for (int column = 0; column < NowTestitem.DT_ReportArr[row].Columns.Count; column++) {
                    string _str_column = $@"({NowTestitem.DT_ReportArr[row].Columns[column].ToString()})" ;
                    _str += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "{0,-7},", _str_column);          // Col. Name
                }
                _str += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "\n");     // Switch Line.
                _str += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "      {0,-14},", NowTestitem.RowHeaderName[row][0]);     // X_
                for (int column = 0; column < NowTestitem.DT_ReportArr[row].Columns.Count; column++)                
                {
                    _str += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "{0,-7},", NowTestitem.DT_ReportArr[row].Rows[0][column].ToString()); // Rdata.
                }
                _str += GenLog.format_str_helper(GenLog.SensorTest.SENSORTEST_ITEM.ST_OPEN_TEST, "\n\n");      // Switch Line.
            }
            GenLog.SensorTest.AddTestLogStr(LocalVariable.VarSenTest_Multi.handle, _str, _str.Length);
            GenLog.SensorTest.FPC_OpenTest(LocalVariable.VarSenTest_Multi.handle, bJD);
            #endregion
            return bJD;
        }
        /// <summary>
        /// The base version always returns false, so every FPC pass counts as a failure unless a
        /// derived class overrides this.
        /// </summary>
        public virtual bool FPC_TestOpen(int iTestCnt, int iChTypeCnts, double Dump_time, Dictionary<INI_Name_OpenTest, int> Limit, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            return false;
        }

        #region Tool
        //根據需求來初始化Datatable
        protected bool Data_ReportInit(FunType _Act, List<Report_RawDataFormat> lsReportType, int iFrameCount, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            bool bIsKeyExist = LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode);
            var lsFormat = EnumTool.EnumToList<Report_RawDataFormat>();
            int iCnt = 0;
            
            // iCnt moves forward only for the three handled formats. An unhandled format leaves
            // its DataTable slot reused by the next one.
            foreach (Report_RawDataFormat item in lsReportType) //根據Lsit有的元素當作為
            {

                int iLength = 0;
                // Each table is rebuilt on every run, so columns from an earlier run do not build
                // up.
                NowTestitem.DT_ReportArr[iCnt] = new DataTable();
                switch (item)
                {
                    case Report_RawDataFormat.RawData_2D:

                        //Create column name
                        for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; i++)
                        {
                            NowTestitem.DT_ReportArr[iCnt].Columns.Add($@"X_{i + 1}", typeof(string));
                        }

                        // With hardware keys, one extra row is added after the Y rows and labelled
                        // Key_1. For example, iAA_Y 16 gives rows Y_1 to Y_16, then Key_1.
                        iLength = bIsKeyExist ? LocalVariable.Var_Multi.DevPanelInfo.iAA_Y + 1 : LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

                        //Create row name
                        NowTestitem.RowHeaderName[iCnt] = new string[iLength];
                        for (int i = 0; i < iLength; i++)                            
                        {
                            DataRow dataRow = NowTestitem.DT_ReportArr[iCnt].NewRow();
                            for (int c = 0; c < dataRow.ItemArray.Length; c++) {
                                // 將當初開出的空間填滿為 Empty, 我們待會填空時才能知道正確的長度,否則One Dim 填滿為 [empty]
                                dataRow[c] = "";
                            }
                            NowTestitem.DT_ReportArr[iCnt].Rows.Add(dataRow);
                            if (bIsKeyExist && (i == LocalVariable.Var_Multi.DevPanelInfo.iAA_Y))   // 完成Data後補上Key
                            {
                                NowTestitem.RowHeaderName[iCnt][i] = $@"Key_{1}";
                            }
                            else                                                                    // 處理Y軸
                            {
                                NowTestitem.RowHeaderName[iCnt][i] = $@"Y_{i + 1}";
                            }
                        }
                        iCnt++;
                        break;

                    case Report_RawDataFormat.RawData_1D:

                        //Create column name
                        for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_X - 1; i++)
                        {
                            NowTestitem.DT_ReportArr[iCnt].Columns.Add($@"D_{i + 1}", typeof(string));
                        }
                        iLength = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

                        NowTestitem.RowHeaderName[iCnt] = new string[iLength];
                        for (int i = 0; i < iLength; i++)
                        {
                            DataRow dataRow = NowTestitem.DT_ReportArr[iCnt].NewRow();
                            for (int c = 0; c < dataRow.ItemArray.Length; c++)
                            {
                                // 將當初開出的空間填滿為 Empty, 我們待會填空時才能知道正確的長度,否則One Dim 填滿為 [empty]
                                dataRow[c] = "";
                            }
                            NowTestitem.DT_ReportArr[iCnt].Rows.Add(dataRow);
                            if (bIsKeyExist && (i == LocalVariable.Var_Multi.DevPanelInfo.iAA_Y))   // 完成Data後補上Key
                            {
                                NowTestitem.RowHeaderName[iCnt][i] = $@"Key_{1}";
                            }
                            else                                                                    // 處理Y軸
                            {
                                NowTestitem.RowHeaderName[iCnt][i] = $@"Y_{i + 1}";
                            }
                        }
                        iCnt++;
                        break;

                    case Report_RawDataFormat.Avg_1D:
                        NowTestitem.DT_ReportArr[iCnt].Columns.Add("Avg_D", typeof(string));
                        iLength = LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                        // The Avg_1D view has one row fewer than the Y count. For example, iAA_Y
                        // 16 gives rows D_1 to D_15 in a single Avg_D column.
                        iLength -= 1;
                        NowTestitem.RowHeaderName[iCnt] = new string[iLength];

                        for (int i = 0; i < iLength; i++)
                        {
                            DataRow dataRow = NowTestitem.DT_ReportArr[iCnt].NewRow();
                            for (int c = 0; c < dataRow.ItemArray.Length; c++)
                            {
                                // 將當初開出的空間填滿為 Empty, 我們待會填空時才能知道正確的長度,否則One Dim 填滿為 [empty]
                                dataRow[c] = "";
                            }
                            NowTestitem.DT_ReportArr[iCnt].Rows.Add(dataRow);
                            NowTestitem.RowHeaderName[iCnt][i] = $@"D_{i + 1}";
                        }
                        iCnt++;
                        break;
                }
            }
            // Replay and retest need no per-frame tables, because no frames are read from the
            // device.
            if (_Act == FunType.ReplayLog || _Act == FunType.ReTest)
            {
                return true;
            }

            // Record Mutiframe Data, in frame tables sized by the frame count of this run.
            if (NowTestitem.DT_FramDataArr == null || NowTestitem.DT_FramDataArr.Length < iFrameCount)
                NowTestitem.DT_FramDataArr = new DataTable[iFrameCount];
            for (int _frame = 0; _frame < iFrameCount; _frame++)
            {
                // DataTable內部一個Datarow代表一個table List.
                // DataTable[0].NewRow(); --> Y1, Y2 ~ Yn.
                // DataTable[1].NewRow(); --> Y1, Y2 ~ Yn.
                // DataTable[2].NewRow(); --> Y1, Y2 ~ Yn.
                // DataTable[3] ... 
                // DataTable[4] ...                                
                NowTestitem.DT_FramDataArr[_frame] = new DataTable();
                for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; i++)
                {
                    NowTestitem.DT_FramDataArr[_frame].Columns.Add($@"X_{i + 1:0}", typeof(string));
                }
                // Frame tables use the same Y length as the 2D view, with the key row included
                // when keys exist.
                int iYLength = bIsKeyExist ? LocalVariable.Var_Multi.DevPanelInfo.iAA_Y + 1 : LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

                for (int j = 0; j < iYLength; j++)                
                {
                    DataRow dataRow = NowTestitem.DT_FramDataArr[_frame].NewRow();
                    for (int c = 0; c < dataRow.ItemArray.Length; c++)
                    {
                        dataRow[c] = "";
                    }
                    NowTestitem.DT_FramDataArr[_frame].Rows.Add(dataRow);                    
                }
            }

            return true;
        }
        public void FPC_OpenTest_ReportFormatInit(enShortChannel _Ch_Type, int iReportCnts, int _Ch_Type_Cnt, ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            // Row headers are taken from the shared header list and filtered by axis below.
            List<string> lsRowHeader = GetShortRowHeader(TestItemNameDefine.enOpenTest);

            // 依照底下的資訊會寫成
            /*
             *     Ch_1, Ch_2, Ch_3, Ch_4,
             * X_CH,
             * X_1,
             * X_2,
             * X_3,
             * ...
             * Write to Excel是用以下方式產生,
             * sheet name: KeyName_1
            */

            NowTestitem.ReportPageName[iReportCnts] = $@"{_Ch_Type}_{_Ch_Type_Cnt}";
            // A Y-to-GND page has one column per Y channel. An X-to-GND page has one column per X
            // channel.
            if (_Ch_Type == enShortChannel.YtoGND)  // Y軸短y短GND
            {
                for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_Y; i++)
                {
                    NowTestitem.DT_ReportArr[iReportCnts].Columns.Add($@"Ch_{i + 1:0}", typeof(string));
                }

                /*
                 *   Y_CH
                 * Y_1,
                 * Y_2,
                 * Y_3,  
                 * 為Y_1 Y_2 Y_3 因為開頭會有Y_CH
                 * 且不為Y_CH 所以寫成Func();
                */
                NowTestitem.RowHeaderName[iReportCnts] = lsRowHeader.FindAll(
                    (string x) => { return x.Contains("Y_") && (!string.Equals(x, "Y_CH", StringComparison.OrdinalIgnoreCase)); }
                ).ToArray();

                NowTestitem.ReportPageName[iReportCnts] = $@"{_Ch_Type}_{_Ch_Type_Cnt}";
                for (int i = 0; i < NowTestitem.RowHeaderName[iReportCnts].Length; i++)
                {
                    // Rows are added empty. FPC_TestOpen fills them later.
                    DataRow _Row = NowTestitem.DT_ReportArr[iReportCnts].NewRow();
                    NowTestitem.DT_ReportArr[iReportCnts].Rows.Add(_Row);
                }
            }
            else if (_Ch_Type == enShortChannel.XtoGND) // X軸短y短GND
            {
                for (int i = 0; i < LocalVariable.Var_Multi.DevPanelInfo.iAA_X; i++)
                {
                    NowTestitem.DT_ReportArr[iReportCnts].Columns.Add($@"Ch_{i + 1:0}", typeof(string));
                }

                /*
                 *   X_CH
                 * X_1,
                 * X_2,
                 * X_3,
                 * 為X_1 X_2 X_3 因為開頭會有X_CH
                 * 且不為X_CH 所以寫成Func();
                */
                NowTestitem.RowHeaderName[iReportCnts] = lsRowHeader.FindAll(
                    (string x) => { return x.Contains("X_") && (!string.Equals(x, "X_CH", StringComparison.OrdinalIgnoreCase)); }
                ).ToArray();

                NowTestitem.ReportPageName[iReportCnts] = $@"{_Ch_Type}_{_Ch_Type_Cnt}";
                for (int i = 0; i < NowTestitem.RowHeaderName[iReportCnts].Length; i++)
                {
                    DataRow _Row = NowTestitem.DT_ReportArr[iReportCnts].NewRow();
                    NowTestitem.DT_ReportArr[iReportCnts].Rows.Add(_Row);
                }
            }
        }
        #endregion

        #endregion

        #region public method, duplicated from Dictionary_SensorTest_Multi.

        #region OpenTest
        /// <summary>
        /// Initial sets up the micro-open spec items. The three test actions all run the same
        /// routine, and only a real test writes the banner to the console.
        /// </summary>
        public bool MicroOpenTest_API(params Object[] Parameters)
        {
            bool bResult = true;
            FunType _Act = (FunType)Parameters[0];
            switch (_Act)
            {
                case FunType.Initial:
                    bResult &= this.MicroOpenTest_Init((List<Report_RawDataFormat>)Parameters[2]);
                    break;
                case FunType.Real_Test:
                case FunType.ReTest:
                case FunType.ReplayLog:
                    if (_Act == FunType.Real_Test) StaticVar.LogWrite(ConsoleLogType.Test, "\r\n************Sensor Test - MicroOpen_Test************\r\n");
                    bResult &= this.MicroOpenTest_Action(Parameters);
                    break;
            }
            return bResult;
        }
        private bool MicroOpenTest_Init(List<Report_RawDataFormat> Parameters)
        {
            // FPC mode has no micro-open item, so setup reports success without changing anything.
            if (LocalVariable.VarSenTest_Multi.NowStation == SensorTestStation.FPC)
            {
                return true;
            }
            else
            {
                MultiSenTest_VAR.TestStatus NowTestitem = this.ArrTestResult[TestItemNameDefine.enMicroOpenTest];
                this.AddMicroOpenTestItem(ref NowTestitem);
                NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enMicroOpenTest);

                var _EnumList = EnumTool.EnumToList<MicroOpen_TestItems>();
                // One report page per MicroOpen_TestItems member, named after that member, so page
                // order follows the enum order.
                NowTestitem.ReportPageName = _EnumList.Select(x => x.ToString()).ToArray();

                NowTestitem.iResultCnts = NowTestitem.ReportPageName.Length;
                NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];  //iTotalCnt, X軸分類
                NowTestitem.DT_ReportArr = new DataTable[NowTestitem.iResultCnts];
                // The loop header both advances i and creates each DataTable, so the loop has no
                // body.
                for (int i = 0; i < NowTestitem.iResultCnts; NowTestitem.DT_ReportArr[i++] = new DataTable()) ;

                NowTestitem.IsReportNull = Enumerable.Repeat(true, NowTestitem.iResultCnts).ToList();
                this.ArrTestResult[TestItemNameDefine.enMicroOpenTest] = NowTestitem;  //回存
            }

            return true;
        }
        private void AddMicroOpenTestItem(ref MultiSenTest_VAR.TestStatus NowTestitem)
        {
            this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_MicroOpenTest.Report_Col, 1, "", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Keep_Hide, 0, 0);
            foreach (var item in EnumTool.EnumToList<MicroOpen_TestItems>())
            {
                // Each micro-open item gets two spec entries: an enable check box named
                // "<item>_En" and a text value named after the item itself.
                this.AddTestItemAttributes(ref NowTestitem.SPEC, $@"{item.ToString()}_En", false, "", enSPECShowType.Checkbox, enSPECFormat.Boolean, enSPECVisible.Sub_Function_Show_Edit, 0, 0);
                this.AddTestItemAttributes(ref NowTestitem.SPEC, $@"{item.ToString()}"   , null , "", enSPECShowType.Is_TextEdit, enSPECFormat._String , enSPECVisible.Sub_Function_Show, 0, 0);
            }
            this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_MicroOpenTest.ST_UIFixThreshold, 0, "", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Show, 0, 0);
            this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_MicroOpenTest.ST_Fix_Checker, false, "", enSPECShowType.Checkbox, enSPECFormat.Boolean, enSPECVisible.Sub_Function_Show_Edit, 0, 0);
            this.AddTestItemAttributes(ref NowTestitem.SPEC, INI_Name_MicroOpenTest.ST_Threshold, 0, "", enSPECShowType.Show_UerDefine, enSPECFormat.Integer, enSPECVisible.Sub_Function_Show_Edit, 0, 0);

        }
        #endregion
        #endregion
    }
    #endregion
}
