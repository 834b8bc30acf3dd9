/*
 * Builds and applies the set of V6 CDC modes for one device and reads back short-test, key and pen
 * data for the chosen mode. The constructor fills CDC_Style from the CDC_Type_Mutual enum through
 * CDC_Contain_Init and preselects Mutual_Delta. NowSelect_CDC and SetDefault_CDC_Type_Base later
 * replace that choice in LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC. CDCTool_Init resets the
 * flow buffer and, for a connected device, calls vfSetAllParameter, which turns the selected entry
 * into a delay time, a chart title, per-mode test info and the command arrays for mutual, self,
 * key and pen nodes. AssignDiffArray and AssignShortArray read the X_SLK/Y_SLK short values.
 * KeyCDC_Main fetches key CDC, and PenDataClassification_API cuts pen CDC into per-mode X/Y arrays
 * using ranges parsed from the text that Desc() returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Reflection;
using CommonExt;
using ThirdPartyTools;
using FuncMethodCmd.CommandFlow;

namespace FuncMethodCmd.V6
{
    /// <summary>
    /// V6 specialisation of CDCTool. Most state lives in the shared LocalVariable object, so a
    /// change made here is seen by every holder of the same FlowClass variables.
    /// </summary>
    public class CDCTool_V6 : CDCTool
    {
        #region  [Definition - Var]

        /// <summary>
        /// Selectable modes, one per CDC_Type_Mutual value, in the order Enum.GetValues returns
        /// them. NowSelect_CDC searches this list by its display text.
        /// </summary>
        List<CommonExt.V6_CDC_MODE_Define.CDC_Contain> CDC_Style = new      List<CommonExt.V6_CDC_MODE_Define.CDC_Contain>();

        #endregion
     
        #region [Constructor]

        /// <summary>
        /// Fills CDC_Style and sends it to the UI before selecting a default, because the default
        /// is taken by position from the list that has just been built.
        /// </summary>
        public CDCTool_V6(int inIndex, FlowClass _FlowClass)
            : base(inIndex, _FlowClass)
        {

            m_iDev = inIndex;
            LocalVariable = _FlowClass.LocalVariable;

            // The field's list is passed by reference as an object. CDC_Contain_Init appends to
            // that same list instance, which is how CDC_Style gets filled.
            object o_CDC_Style = CDC_Style;
            #region -----Init CDC Mode Definition-----

            // Passing true also posts the menu entries to the CDC tool form.
            this.CDC_Contain_Init(ref o_CDC_Style, true);

            ////再設定 V6 專用
            LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC = CDC_Style[ThirdPartyTools.EnumTool.GetEnumIndex(CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Delta)];

            #endregion
        }

        #endregion

        #region [public Property]

        /// <summary>
        /// Gives the firmware packet size. USB devices use the size held in LocalVariable, and
        /// every other interface type gets a fixed 1024 size.
        /// </summary>
        protected override CommonExt.PacketSz ReturnFW_PrePacketSize
        {
            get
            {
                if (StaticVar.lsMain_USBDevInfo[m_iDev].stuDeviceType == CommonExt.DEV_INTERFACE_TYPE.USB)
                {
                    return LocalVariable.iFW_PrePacketSize;
                }
                else
                {

                    return CommonExt.PacketSz.PacketSz_1024_;
                }
            }
        }

        #endregion

        #region [public Method]

        /// <summary>
        /// Appends the X_SLK and then the Y_SLK short values, as doubles, to the caller's lists. It
        /// returns false if either list is empty. If only Y is empty, the X values have already
        /// been appended when false comes back.
        /// </summary>
        public override bool AssignDiffArray(ref List<double> X_DIFF_Array, ref List<double> Y_DIFF_Array)
        {

            if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[CommonExt.SHORT_NAME.X_SLK].ListArray.Count == 0)
            {
                return false;
            }

            // AddRange adds to the existing contents; it does not replace them. Calling this twice
            // with the same lists duplicates the values.
            X_DIFF_Array.AddRange(from x in LocalVariable.VarCDCTool_Multi.Dic_ShortValue[CommonExt.SHORT_NAME.X_SLK].ListArray select (double)x);

            if (LocalVariable.VarCDCTool_Multi.Dic_ShortValue[CommonExt.SHORT_NAME.Y_SLK].ListArray.Count == 0)
            {
                return false;
            }

            Y_DIFF_Array.AddRange(from x in LocalVariable.VarCDCTool_Multi.Dic_ShortValue[CommonExt.SHORT_NAME.Y_SLK].ListArray select (double)x);

            return true;

        }

        /// <summary>
        /// Returns a new list for one short name. PHY_ADDR gives the stored values as doubles.
        /// IIR_Readable passes each value through ConvertRes with the given INI section. Any other
        /// format, or a name other than X_SLK/Y_SLK, gives an empty list.
        /// </summary>
        public override List<double> AssignShortArray(ThirdPartyTools.INI_Tool INI, string SectorName, CommonExt.SHORT_NAME _SHORT_NAME, CommonExt.enShortDataFormat _ShortDataFormat)
        {

            List<double> ret_Ary = new List<double>();

            switch (_ShortDataFormat)
            {
                case CommonExt.enShortDataFormat.PHY_ADDR:
                    if (_SHORT_NAME == CommonExt.SHORT_NAME.X_SLK)
                    {
                        ret_Ary = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[CommonExt.SHORT_NAME.X_SLK].ListArray.Select(x => (double)x).ToList();
                    }
                    if (_SHORT_NAME == CommonExt.SHORT_NAME.Y_SLK)
                    {
                        ret_Ary = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[CommonExt.SHORT_NAME.Y_SLK].ListArray.Select(x => (double)x).ToList();
                    }
                    break;
                // Same source data as PHY_ADDR, converted value by value, so the output keeps the
                // input order and count.
                case CommonExt.enShortDataFormat.IIR_Readable:
                    if (_SHORT_NAME == CommonExt.SHORT_NAME.X_SLK)
                    {
                        List<double> source = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[CommonExt.SHORT_NAME.X_SLK].ListArray.Select(x => (double)x).ToList();

                        foreach (double d in source)
                        {
                            ret_Ary.Add(this.ConvertRes(INI, SectorName, d));
                        }
                    }
                    if (_SHORT_NAME == CommonExt.SHORT_NAME.Y_SLK)
                    {
                        List<double> source = LocalVariable.VarCDCTool_Multi.Dic_ShortValue[CommonExt.SHORT_NAME.Y_SLK].ListArray.Select(x => (double)x).ToList();

                        foreach (double d in source)
                        {
                            ret_Ary.Add(this.ConvertRes(INI, SectorName, d));
                        }
                    }
                    break;
            }

            return ret_Ary;
        }

        /// <summary>
        /// Creates one CDC_Contain per CDC_Type_Mutual value and appends them to the list passed
        /// in. It appends and does not clear, so callers hand in an empty list to avoid duplicates.
        /// When bUpdateUI_Menu is true, it then posts the whole list to the form.
        /// </summary>
        public override void CDC_Contain_Init(ref object inputArr, bool bUpdateUI_Menu)
        {

            List<CommonExt.V6_CDC_MODE_Define.CDC_Contain> o_CDC_Style = (List<CommonExt.V6_CDC_MODE_Define.CDC_Contain>)inputArr;

            string[] sNamesCDCType = Enum.GetNames(typeof(CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual));

            // The array is sized by the enum's name count, and the loop below visits each value of
            // the same enum, so localCDC_idx stays inside the array.
            CommonExt.V6_CDC_MODE_Define.CDC_Contain[] myLocalStructAry = new CommonExt.V6_CDC_MODE_Define.CDC_Contain[sNamesCDCType.Length];

            int localCDC_idx = 0;

            CommonExt.V6_CDC_MODE_Define.CDC_Type_Self Self_idx = CommonExt.V6_CDC_MODE_Define.CDC_Type_Self.None;
            CommonExt.V6_CDC_MODE_Define.CDC_Type_MutualKey KeyMutual_idx = CommonExt.V6_CDC_MODE_Define.CDC_Type_MutualKey.None;
            CommonExt.V6_CDC_MODE_Define.CDC_Type_SelfKey KeySelf_idx = CommonExt.V6_CDC_MODE_Define.CDC_Type_SelfKey.None;
            CommonExt.V6_CDC_MODE_Define.CDC_Type_Pen Pen_idx = CommonExt.V6_CDC_MODE_Define.CDC_Type_Pen.None;

            foreach (CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual CDC_Name in (CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual[])Enum.GetValues(typeof(CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual)))
            {
                #region -----建立 CDC Style Item-----


                // The Self, MutualKey, SelfKey and Pen enums are matched by name against the
                // mutual mode. When TryParse fails, it leaves default(T) in the out variable, and
                // the checks below only compare against None.
                Enum.TryParse(CDC_Name.ToString(), out Self_idx);
                
                ////V6 FW 不分短路 Self、Mutual
                bool bMySelfNodeContained = (Self_idx != CommonExt.V6_CDC_MODE_Define.CDC_Type_Self.None) ? true : false;

                // Without a self node, the second operand is Mutual | Mutual, which is just
                // Mutual. A self-contained mode also carries SelfContained.
                CommonExt.enCDCSMStyle tmpFlag = bMySelfNodeContained ? CommonExt.enCDCSMStyle.SelfContained | CommonExt.enCDCSMStyle.Mutual : CommonExt.enCDCSMStyle.Mutual | CommonExt.enCDCSMStyle.Mutual;

                // A mutual mode whose name also exists in CDC_Type_MutualKey gets the Key flag.
                Enum.TryParse(CDC_Name.ToString(), out KeyMutual_idx);
                bool bMyKeyNodeContained = (KeyMutual_idx != CommonExt.V6_CDC_MODE_Define.CDC_Type_MutualKey.None) ? true : false;

                if (bMyKeyNodeContained) tmpFlag = tmpFlag | CommonExt.enCDCSMStyle.Key;

                // KeySelf_idx is only stored in the item. Unlike Self, MutualKey and Pen, it does
                // not add a flag to tmpFlag.
                Enum.TryParse(CDC_Name.ToString(), out KeySelf_idx);

                // A mutual mode whose name also exists in CDC_Type_Pen gets the Pen flag.
                Enum.TryParse(CDC_Name.ToString(), out Pen_idx);
                bool bMyPenNodeContained = (Pen_idx != CommonExt.V6_CDC_MODE_Define.CDC_Type_Pen.None) ? true : false;

                if (bMyPenNodeContained) tmpFlag = tmpFlag | CommonExt.enCDCSMStyle.Pen;


                // The item's index is its position in this batch. The constructor's GetEnumIndex
                // lookup and the WM_VCHECK_SEND message in vfSetAllParameter both rely on this
                // position.
                myLocalStructAry[localCDC_idx] = new CommonExt.V6_CDC_MODE_Define.CDC_Contain(new Object[]  {
                                                                                localCDC_idx,                                //index  
                                                                                CDC_Name.Desc(),                            //CDC Format Show Name ,                                                         
                                                                                CDC_Name,                                   //enum value  CDC_MODE_Define.CDC_Type_Mutual
                                                                                CDC_Name,                                   //Show Mutual CDC Name
                                                                                Self_idx,                                   //Show Self CDC Name
                                                                                KeyMutual_idx,
                                                                                KeySelf_idx,
                                                                                Pen_idx,
                                                                                tmpFlag 
                                                                   });

                localCDC_idx++;
                #endregion
            }

            // The items are added to the caller's list object, so a field passed in by reference,
            // like CDC_Style, is filled in place.
            o_CDC_Style.AddRange(myLocalStructAry);

            // The form first receives the entry count in wParam, then one message per entry with
            // its index and its mutual mode as an int. Count includes anything that was already in
            // the list.
            if (bUpdateUI_Menu)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, CommonExt.enWM_MSG.WM_DATA_SEND, (IntPtr)o_CDC_Style.Count, System.IntPtr.Zero);
                foreach (CommonExt.V6_CDC_MODE_Define.CDC_Contain tmp in o_CDC_Style)
                {
                    LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, CommonExt.enWM_MSG.WM_DATA_SEND, (IntPtr)tmp.index, (IntPtr)(int)tmp.Mutual_CDC_Name);
                }

            }

        }

        /// <summary>
        /// Prepares a capture. It always resets the CDC buffer. For a disconnected device it stops
        /// there and returns true without applying any parameters. It returns false only when the
        /// ready step fails, and the error text from that step is not returned.
        /// </summary>
        public override bool CDCTool_Init(ThirdPartyTools.INI_Tool INI, bool bStripMenuItemCheck, int? iFrameCount, bool FromSenTest_V6, bool isHopping = false, bool is_commonflow = false)
        {

            string strErrCode = "";
            // The reset runs before the connection check, so the buffer is cleared even when
            // nothing else is done.
            m_FlowClass.CDC_Buff_Reset();

            if (StaticVar.lsMain_USBDevInfo[m_iDev].NowDevStatus != CommonExt.DevStatus.Disconnect)
            {
                // Calls coming from the V6 sensor test skip CDC_GetReady and go straight to
                // applying the parameters.
                if (!FromSenTest_V6)
                {
                    if (!m_FlowClass.CDC_GetReady(true, ref strErrCode))
                    {
                        return false;
                    }
                }

                // Applies the current V6_NowSelect_CDC, so the selection must be set before this
                // call.
                this.vfSetAllParameter(INI, bStripMenuItemCheck, iFrameCount, FromSenTest_V6, isHopping, is_commonflow);
                
            }

            return true;
        }

        /// <summary>
        /// Selects the mode whose display text equals the menu text exactly. Text that is not in
        /// CDC_Style gives FindIndex -1, and the list indexer then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override void NowSelect_CDC(string MenuItemText)
        {
            int iMenuIndex = CDC_Style.FindIndex(delegate(CommonExt.V6_CDC_MODE_Define.CDC_Contain x) { return x.strCDCFormatText.Equals(MenuItemText); });
            LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC = CDC_Style[iMenuIndex];
        }

        /// <summary>
        /// Only a Short selection is changed: it becomes Mutual_Raw. Every other selection is left
        /// as it is.
        /// </summary>
        public override void SetDefault_CDC_Type_Base()
        {

            object o_CDC_Style = null;
            #region --- 2015/8/10 上午 09:53:43 To V6 ----

            if (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name == CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.Short)
            {
                o_CDC_Style = new List<CommonExt.V6_CDC_MODE_Define.CDC_Contain>();
                // The default is taken from a freshly built list, without UI messages, rather than
                // from CDC_Style, so the form's menu is not re-sent.
                this.CDC_Contain_Init(ref o_CDC_Style, false);

                LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC = ((List<CommonExt.V6_CDC_MODE_Define.CDC_Contain>)o_CDC_Style)[
                    ThirdPartyTools.EnumTool.GetEnumIndex(CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Raw)];

            }

            #endregion
        }

        /// <summary>
        /// Turns the selected mode into flow settings: delay, menu check, chart title, per-mode
        /// test info, data style and the init command arrays for each node kind.
        /// </summary>
        public override void vfSetAllParameter(INI_Tool INI, bool bStripMenuItemCheck, int? iFrameCnt, bool FromSenTest_V6, bool isHopping = false, bool is_commonflow = false)
        {
            // The delay is 3000 per requested frame. For example, 4 frames gives 12000. Without a
            // frame count it is 10000.
            if (iFrameCnt != null)
            {
                m_FlowClass.CDCDelayTime = iFrameCnt.Value * 3000;
            }
            else
            {
                m_FlowClass.CDCDelayTime = 10000;
            }


            CommonExt.V6_CDC_MODE_Define.CDC_Contain CDC_Select = LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC;

            #region [Check menu item]

            // Posts the selected entry's index so the form can mark the matching menu item.
            if (bStripMenuItemCheck)
            {
                LocalVariable.Var_Multi.MultiDev_SendMSG(StaticVar.CDCToolformHandle, CommonExt.enWM_MSG.WM_VCHECK_SEND, (IntPtr)CDC_Select.index, (IntPtr) 0);
            }

            #endregion

            ////設定tChart要顯示的 title 文字敘述
            LocalVariable._CDCTool_VAR.strTChartTitle = CDC_Select.strCDCFormatText;

            // In common flow, the Short, FastP2P and OpenDelta setup below is skipped, but the
            // command arrays are still written.
            if (!is_commonflow)
            {
                switch (CDC_Select.Mutual_CDC_Name)
                {
                    case CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.Short:
                        // The INI section name depends on the caller: "Short_Test" from the V6
                        // sensor test, "ShortTest" otherwise.
                        m_FlowClass.Set_ShortTestInfo(INI, FromSenTest_V6 ? "Short_Test" : "ShortTest", FromSenTest_V6, isHopping);
                        break;
                    case CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.FastP2P:
                        // The frame count defaults to 1. The count is converted by MyTool.DecToHex
                        // before it reaches Set_P2PInfo.
                        int iP2PCnt = 0;

                        if (iFrameCnt != null)
                        {
                            iP2PCnt = (int)iFrameCnt;
                        }
                        else
                        {
                            iP2PCnt = 1;
                        }

                        int[] iP2PInfo = MyTool.DecToHex(iP2PCnt, 2, HEX_TYPE.Hex);
                        m_FlowClass.Set_P2PInfo(iP2PInfo);
                        // This replaces the title set above and adds the frame count on a second
                        // line. For example, 3 frames gives the mode text followed by
                        // "Frame_Counts = 3".
                        LocalVariable._CDCTool_VAR.strTChartTitle = string.Format("{0}\r\nFrame_Counts = {1}", CDC_Select.strCDCFormatText, iP2PCnt);
                        break;
                    // Both open modes share the same setup; only the INI section differs by
                    // caller.
                    case CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.OpenMicroDelta:
                    case CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.OpenDelta:
                        m_FlowClass.Set_OpenDeltaInfo(INI, FromSenTest_V6 ? "Open_Test" : "OpenDelta_Info");
                        break;
                }
            }

            #region --- 2015/6/26 上午 10:54:45 To V6 -----

            // Copies the data style from the selected entry into the shared variables, so readers
            // of CDC_Data_Style follow this selection.
            LocalVariable.VarCDCTool_Multi.CDC_Data_Style = CDC_Select.CDC_Data_Style;

            #region --- 2015/10/7 下午 01:27:34 To V8 -----
            // Only Mutual_Raw_VerifyMode_16 with the new frequency scan sends a second value,
            // BG_SelectedParam, after the mutual command. All other cases send the mutual command
            // alone.
            if (CDC_Select.Mutual_CDC_Name == V6_CDC_MODE_Define.CDC_Type_Mutual.Mutual_Raw_VerifyMode_16)
            {
                if (LocalVariable.Var_Multi.bUseNewFrequencyScan)
                {
                    LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual = new int[] { CDC_Select.MutualCDC_CMD,
                                                                                                 (int)LocalVariable.VarCDCTool_Multi.BG_SelectedParam };
                }
                else
                {
                    LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual = new int[] { CDC_Select.MutualCDC_CMD };
                }

            }
            else
            {
                LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_mutual = new int[] { CDC_Select.MutualCDC_CMD };
            }
            #endregion
            // The self command is always written, whatever the selected mode.
            LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Self = new int[] { CDC_Select.SelfCDC_CMD };

            // Key commands are written only when the panel has key info and its key mode passes
            // IsHW_Key. Otherwise the key arrays keep their earlier contents.
            if (LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo != null)
            {

                if (LocalVariable.VarCDCTool_Multi.IsHW_Key(LocalVariable.Var_Multi.DevPanelInfo.g_KeyInfo.Key_Mode))
                {
                    LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_M_key = new int[] { CDC_Select.MutualKey_CDC_CMD };

                    // A zero self-key command leaves iSetAllNodeInitParameter_S_key unchanged
                    // rather than setting it to zero.
                    if (CDC_Select.SelfKey_CDC_CMD != 0)
                    {
                        LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_S_key = new int[] { CDC_Select.SelfKey_CDC_CMD };
                    }
                }
            }

            // The pen command is written only for panels that support a pen type. It is assigned
            // as is, not wrapped in a new array.
            if (LocalVariable.Var_Multi.DevPanelInfo.SupportPenType != CommonExt.Pen_CDC_Format.enPenType.None)
            {
                LocalVariable.VarCDCTool_Multi.iSetAllNodeInitParameter_Pen = CDC_Select.Pen_CDC_CMD;
            }


            #endregion
        }

        /// <summary>
        /// Reads mutual-key CDC from the flow and returns the combined result of the calls that
        /// count. Short uses one counted call.
        /// </summary>
        protected override bool KeyCDC_Main(ref string strErrCode)
        {
            bool bRet = true;

            if (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name == CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.Short)
            {
                bRet &= this.m_FlowClass.Get_KeyCDC(CommonExt.enCDC_DecodeType.MUTUAL_KEY, ref strErrCode);
            }
            else
            {

                // In non-Short modes this first call's result is discarded.
                this.m_FlowClass.Get_KeyCDC(CommonExt.enCDC_DecodeType.MUTUAL_KEY, ref strErrCode);

                // OpenDelta skips the second, counted call. For OpenDelta the method therefore
                // returns true whatever the flow reports.
                if (LocalVariable.VarCDCTool_Multi.V6_NowSelect_CDC.Mutual_CDC_Name != CommonExt.V6_CDC_MODE_Define.CDC_Type_Mutual.OpenDelta)
                {
                    bRet &= this.m_FlowClass.Get_KeyCDC(CommonExt.enCDC_DecodeType.MUTUAL_KEY, ref strErrCode);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Splits the current pen CDC into per-mode X and Y arrays. The runtime type of
        /// PenMode_SubName picks the USI, WGP or MPP branch, and any other type does nothing. Each
        /// slice's offset and length come from a "Range:a~b," pattern in the text that Desc()
        /// returns, scaled by the panel's AA size on that axis.
        /// </summary>
        protected override void PenDataClassification_API()
        {

            object o_PenMode_SubName = LocalVariable.VarCDCTool_Multi.PenMode_SubName;

            int _Offset = 0;
            int _length = 0;

            #region [ USI ]
            // For every USI mode, the X part is looked up by the same name first and then by name
            // plus "_X". The Y part is looked up the same way with "_Y".
            if (o_PenMode_SubName is CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI)
            {
                foreach (CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI mUSI in ThirdPartyTools.EnumTool.EnumToList<CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI>())
                {
                    string strMyEnum_X = mUSI.ToString();

                    //Type2 Pen 會有_X and _Y, 需要此判斷 
                    bool bNeed_X2 = Enum.IsDefined(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_X), strMyEnum_X);

                    // The "_X" suffix is tried only when the bare name is not defined in the X
                    // enum.
                    if (!bNeed_X2)
                    {
                        strMyEnum_X = string.Format("{0}_X", mUSI);
                        bNeed_X2 |= Enum.IsDefined(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_X), strMyEnum_X);
                    }

                    if (bNeed_X2)
                    {
                        CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_X my_X = (CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_X)
                                                           Enum.Parse(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_X), strMyEnum_X);

                        string tmp_x = my_X.Desc();
                        // The groups are greedy, so they stretch to the last '~' and the last ','
                        // in the text. A text without the pattern, or with extra commas after the
                        // range, leaves non-numeric groups, and int.Parse then throws
                        // FormatException.
                        Match match_x = Regex.Match(tmp_x, "Range:(.*)~(.*)\\,");
                        _Offset = int.Parse(match_x.Groups[1].ToString());
                        // The range is inclusive. For example, "Range:2~4," gives offset 2 and
                        // length 3.
                        _length = (int.Parse(match_x.Groups[2].ToString()) - _Offset) + 1;

                        // Scaling by iAA_X turns the range into a position and length in the data.
                        // With iAA_X = 10, offset 2 and length 3 become 20 and 30.
                        _Offset = _Offset * LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                        _length = _length * LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                        short[] x1 = { };
                        // The slice is stored at [0] only when GetNowPenValue succeeds. Otherwise
                        // the previous X data for this mode is kept.
                        if (GetNowPenValue(CommonExt.enPenCDC.X_pen_CDC, _Offset, _length,ref x1))
                        {
                            LocalVariable.VarCDCTool_Multi.USI_PenData[mUSI][0] = x1;
                        }
                    }

                    // The name is reset because the X lookup may have added "_X" to it.
                    strMyEnum_X = mUSI.ToString();

                    //Type2 Pen 會有_X and _Y, 需要此判斷 
                    bool bNeed_Y2 = Enum.IsDefined(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_Y), strMyEnum_X);

                    if (!bNeed_Y2)
                    {
                        strMyEnum_X = string.Format("{0}_Y", mUSI);
                        bNeed_Y2 |= Enum.IsDefined(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_Y), strMyEnum_X);
                    }
                    if (bNeed_Y2)
                    {
                        CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_Y my_Y = (CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_Y)
                                                           Enum.Parse(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_USI_Y), strMyEnum_X);

                        string tmp_y = my_Y.Desc();
                        Match match_y = Regex.Match(tmp_y, "Range:(.*)~(.*)\\,");
                        _Offset = int.Parse(match_y.Groups[1].ToString());
                        _length = (int.Parse(match_y.Groups[2].ToString()) - _Offset) + 1;

                        // Y ranges are scaled by iAA_Y, and the result is stored at slot [1].
                        _Offset = _Offset * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                        _length = _length * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                        short[] x2 = { };
                        if (GetNowPenValue(CommonExt.enPenCDC.Y_pen_CDC, _Offset, _length, ref x2))
                        {
                            LocalVariable.VarCDCTool_Multi.USI_PenData[mUSI][1] = x2;
                        }
                    }
                }
            }
            #endregion
            #region [ WGP ]
            else if (o_PenMode_SubName is CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP)
            {
                // Same flow as USI, but with the WGP enums and WGP_PenData.
                foreach (CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP mWGP in ThirdPartyTools.EnumTool.EnumToList<CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP>())
                {
                    string strMyEnum_X = mWGP.ToString();

                    //Type2 Pen 會有_X and _Y, 需要此判斷 
                    bool bNeed_X2 = Enum.IsDefined(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_X), strMyEnum_X);

                    if (!bNeed_X2)
                    {
                        strMyEnum_X = string.Format("{0}_X", mWGP);
                        bNeed_X2 |= Enum.IsDefined(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_X), strMyEnum_X);
                    }

                    if (bNeed_X2)
                    {
                        CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_X my_X = (CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_X)
                                                           Enum.Parse(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_X), strMyEnum_X);

                        string tmp_x = my_X.Desc();
                        Match match_x = Regex.Match(tmp_x, "Range:(.*)~(.*)\\,");
                        _Offset = int.Parse(match_x.Groups[1].ToString());
                        _length = (int.Parse(match_x.Groups[2].ToString()) - _Offset) + 1;

                        _Offset = _Offset * LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                        _length = _length * LocalVariable.Var_Multi.DevPanelInfo.iAA_X;

                        short[] x1 = { };
                        if (GetNowPenValue(CommonExt.enPenCDC.X_pen_CDC, _Offset, _length, ref x1))
                        {
                            LocalVariable.VarCDCTool_Multi.WGP_PenData[mWGP][0] = x1;
                        }
                    }

                    // The name is reset here because the X lookup may have added "_X" to it.
                    strMyEnum_X = mWGP.ToString();

                    //Type2 Pen 會有_X and _Y, 需要此判斷 
                    bool bNeed_Y2 = Enum.IsDefined(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_Y), strMyEnum_X);

                    if (!bNeed_Y2)
                    {
                        strMyEnum_X = string.Format("{0}_Y", mWGP);
                        bNeed_Y2 |= Enum.IsDefined(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_Y), strMyEnum_X);
                    }
                    if (bNeed_Y2)
                    {
                        CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_Y my_Y = (CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_Y)
                                                           Enum.Parse(typeof(CommonExt.Pen_CDC_Format.TEST_MODE_PEN_WGP_Y), strMyEnum_X);

                        string tmp_y = my_Y.Desc();
                        Match match_y = Regex.Match(tmp_y, "Range:(.*)~(.*)\\,");
                        _Offset = int.Parse(match_y.Groups[1].ToString());
                        _length = (int.Parse(match_y.Groups[2].ToString()) - _Offset) + 1;

                        _Offset = _Offset * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                        _length = _length * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

                        short[] x1 = { };
                        if (GetNowPenValue(CommonExt.enPenCDC.Y_pen_CDC, _Offset, _length, ref x1))
                        {
                            LocalVariable.VarCDCTool_Multi.WGP_PenData[mWGP][1] = x1;
                        }

                    }

                }

            }
            #endregion
            #region [ MPP ]
            else if (o_PenMode_SubName is CommonExt.Pen_CDC_Format.TEST_MODE_PEN_MPP)
            {
                // MPP finds its X and Y entries through EnumTool's description lookup using the
                // MPP name, and has no "_X"/"_Y" suffix retry.
                foreach (CommonExt.Pen_CDC_Format.TEST_MODE_PEN_MPP mMPP in ThirdPartyTools.EnumTool.EnumToList<CommonExt.Pen_CDC_Format.TEST_MODE_PEN_MPP>())
                {

                    string strMyEnum_X = mMPP.ToString();

                    //MPP Pen 是 _X and _Y, 所以需要加上[0] [1]  , 找出Enum變量位置
                    if (EnumTool.IsContainsDescription<CommonExt.Pen_CDC_Format.TEST_MODE_PEN_MPP_X>(strMyEnum_X))
                    {
                        #region [Pen X]

                        // The range is then parsed from the matched value's Desc(), using the same
                        // greedy pattern and inclusive arithmetic as above.
                        CommonExt.Pen_CDC_Format.TEST_MODE_PEN_MPP_X pen_x = EnumTool.GetValueFromDescription<CommonExt.Pen_CDC_Format.TEST_MODE_PEN_MPP_X>(strMyEnum_X);

                        string tmp_x = pen_x.Desc();
                        Match match_x = Regex.Match(tmp_x, "Range:(.*)~(.*)\\,");
                        _Offset = int.Parse(match_x.Groups[1].ToString());
                        _length = (int.Parse(match_x.Groups[2].ToString()) - _Offset) + 1;

                        _Offset = _Offset * LocalVariable.Var_Multi.DevPanelInfo.iAA_X;
                        _length = _length * LocalVariable.Var_Multi.DevPanelInfo.iAA_X;

                        short[] x1 = { };
                        // On success the slice goes to slot [0] of MPP_PenData for this mode.
                        if (GetNowPenValue(CommonExt.enPenCDC.X_pen_CDC, _Offset, _length, ref x1))
                        {
                            LocalVariable.VarCDCTool_Multi.MPP_PenData[mMPP][0] = x1;
                        }
                        #endregion
                    }

                    //MPP Pen 是 _X and _Y, 所以需要加上[0] [1]  , 找出Enum變量位置
                    strMyEnum_X = mMPP.ToString();
                    // The Y part uses the same description lookup against the Y enum, and its
                    // offset and length are scaled by iAA_Y.
                    if (EnumTool.IsContainsDescription<CommonExt.Pen_CDC_Format.TEST_MODE_PEN_MPP_Y>(strMyEnum_X))
                    {

                        #region [Pen Y]
                        CommonExt.Pen_CDC_Format.TEST_MODE_PEN_MPP_Y pen_Y = EnumTool.GetValueFromDescription<CommonExt.Pen_CDC_Format.TEST_MODE_PEN_MPP_Y>(strMyEnum_X);

                        string tmp_x = pen_Y.Desc();
                        Match match_y = Regex.Match(tmp_x, "Range:(.*)~(.*)\\,");
                        _Offset = int.Parse(match_y.Groups[1].ToString());
                        _length = (int.Parse(match_y.Groups[2].ToString()) - _Offset) + 1;

                        _Offset = _Offset * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;
                        _length = _length * LocalVariable.Var_Multi.DevPanelInfo.iAA_Y;

                        short[] x1 = { };
                        // On success the slice goes to slot [1]. On failure the earlier Y data for
                        // this mode is left in place.
                        if (GetNowPenValue(CommonExt.enPenCDC.Y_pen_CDC, _Offset, _length, ref x1))
                        {
                            LocalVariable.VarCDCTool_Multi.MPP_PenData[mMPP][1] = x1;
                        }
                        #endregion
                    }
                }
            }

            #endregion
        }

        #endregion

    }
}
