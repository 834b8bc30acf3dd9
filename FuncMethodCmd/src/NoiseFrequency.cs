/*
 * Holds the noise-frequency scan settings and results for one device index, reading and writing
 * them through the NoiseFrqVar part of the flow class's shared LocalVariable. A live scan works
 * through a native handle from GenLog.NoiseFrequence: vbStartNoiseFre creates it, get_Freq_Result
 * and Gen_NoiseFre_Report read or write through it, and vbExitNoiseFre releases it. Saved reports
 * go the other way: LoadReport cuts a CSV report into per-type line lists in _Report.
 * SetAllDataFromReport then clears every type record and refills its maximum, average and
 * frame-count lists from those lists. SetParams and LoadXML_Params fill the scan settings and
 * per-type defaults, and several virtual methods have empty or default bodies here for derived
 * classes to override.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Security.AccessControl;

using ThirdPartyTools;
using FuncMethodCmd.CommandFlow;
using CommonExt;
using ItemType = CommonExt.NoiseFrqVariable._NoiseData_;
using DataType = CommonExt.NoiseFrqVariable.enDataType;

namespace FuncMethodCmd
{
    /// <summary>
    /// Noise-frequency scan state for one device index. All scan settings and parsed results live
    /// in the flow class's shared LocalVariable, not in this object, so they are visible to every
    /// holder of that flow class.
    /// </summary>
    public class NoiseFrequency
    {
        #region !!!!!!!!!!!!!!!!!!! Declare Global Variable
        private System.Version MinSupportVersion = new System.Version(0, 0, 0, 3);

        /// <summary>
        /// Used for all NoiseFrqVar, Var_Multi and VarSenTest_Multi access in this class.
        /// vbStopNoiseFre reaches its flags through m_FlowClass.LocalVariable instead.
        /// </summary>
        protected CommonExt.NotStaticVar LocalVariable;
        /// <summary>
        /// Used only to run the tool's initialization API and to clear the running flags in
        /// vbStopNoiseFre.
        /// </summary>
        protected FuncMethodCmd.CommandFlow.FlowClass m_FlowClass;

        /// <summary>
        /// Maps each report type found by LoadReport to that section's lines. It is null until
        /// LoadReport first runs, so LoadReport must be called before SetAllDataFromReport or
        /// either parser. Each LoadReport call replaces the dictionary.
        /// </summary>
        public Dictionary<CommonExt.enFrqDataType, List<string>> _Report;

        #region //-> Primary Argument
        public bool isForPenTest;
        /// <summary>
        /// Device index given to the constructor. Gen_NoiseFre_Report uses it to pick this device's
        /// entry in CommonFlow.info, so it must lie within that collection. The constructor
        /// overwrites the -1 default before any other method can run.
        /// </summary>
        protected int m_iDev = -1;

        public FrqValue m_FrequencyLimit;
        public FrqValue m_FrequencyDefault;
        public FrqValue m_FrequencyReplay;
        /// <summary>
        /// Backing store for ProtectShowCountDown. Only writes through the property are capped at
        /// 9. For example, setting the property to 12 stores 9, while 5 and -2 are stored as given.
        /// </summary>
        private int ShowCountDown = 0;
        /// <summary>
        /// Values above 9 are stored as 9. Negative values are stored unchanged.
        /// </summary>
        public int ProtectShowCountDown { get { return ShowCountDown; } set { ShowCountDown = value > 9 ? 9 : value; } }
        public int iPenDefaultStartFreq;
        public int iPenDefaultEndFreq;

        public string[] ls_SineFreqStep;
        public string[] ls_SWCapStep;
        public string[] ls_SelfStepFre;
        public string[] ls_Dump1StepFre;
        public string[] ls_Dump2StepFre;
        #endregion
        #endregion

        /// <summary>
        /// NoiseFrequency Class initialize.
        /// </summary>
        /// <param name="inIndex"></param>
        /// <param name="_FlowClass"></param>
        public NoiseFrequency(int inIndex, ref FlowClass _FlowClass)
        {
            // The flow class arrives by ref, but the constructor only reads it and never reassigns
            // the caller's variable.
            m_iDev = inIndex;
            m_FlowClass = _FlowClass;
            // Caching this reference lets the other methods reach NoiseFrqVar directly instead of
            // going through m_FlowClass on each access.
            LocalVariable = _FlowClass.LocalVariable;
        }
        /// <summary>
        /// Noise Frequence Tool Initial
        /// </summary>
        public void NoiseFreTool_Init()
        {
            // All setup happens in the flow class and no field of this object changes. The native
            // handle is still created separately by vbStartNoiseFre.
            m_FlowClass.NoiseFreTool_Init_API();
        }
        /// <summary>
        /// Reads only its argument and writes no shared state. The bool overload below differs: it
        /// also updates SelectDataType and iScanDataRet.
        /// </summary>
        public int Judge_ScanDataType(CommonExt.NoiseFrqVariable.enDataType _Type)
        {
            // Folds every flag set in _Type into one int. With Max and Avg both set, the result is
            // their OR.
            var SelectDataTypes = EnumTool.GetFlags(_Type);
            // Starting from 0 means an argument with no flags set yields 0.
            int value = 0;

            foreach (CommonExt.NoiseFrqVariable.enDataType item in SelectDataTypes)
                value |= (int)item;

            return value;
        }
        /// <summary>
        /// Judge_ScanDataType
        /// </summary>
        /// <param name="max"></param>
        /// <param name="avg"></param>
        /// <param name="frame_cnt"></param>
        /// <returns></returns>
        public int Judge_ScanDataType(bool max,bool avg,bool frame_cnt)
        {
            // Counter rises by one per true flag. For example, max=true, avg=false, frame_cnt=true
            // returns 2 and leaves iScanDataRet holding only the Maximum and FrequencyCnts bits.
            int Counter = 0;
            // Rebuilt from zero on every call, so only the three flags passed here remain.
            // SelectDataType keeps any other bits it already had.
            LocalVariable.NoiseFrqVar.iScanDataRet = 0;
            // Each of the three flags is handled the same way. When the flag is true, its bit is
            // ORed into both SelectDataType and iScanDataRet; when it is false, the bit is masked
            // out of both with its complement.
            if (max)
            {
                LocalVariable.NoiseFrqVar.SelectDataType |= CommonExt.NoiseFrqVariable.enDataType.Maximum;
                LocalVariable.NoiseFrqVar.iScanDataRet |= (int)CommonExt.NoiseFrqVariable.enDataType.Maximum;
                Counter++;
            }
            else
            {
                // SelectDataType is not zeroed at the top, so this mask is what removes a Maximum
                // bit left over from an earlier call.
                LocalVariable.NoiseFrqVar.SelectDataType &= ~CommonExt.NoiseFrqVariable.enDataType.Maximum;
                LocalVariable.NoiseFrqVar.iScanDataRet &= ~(int)CommonExt.NoiseFrqVariable.enDataType.Maximum;
            }
            // Average follows the same pattern, so after the call its bit in SelectDataType
            // matches the avg argument.
            if (avg)
            {
                LocalVariable.NoiseFrqVar.SelectDataType |= CommonExt.NoiseFrqVariable.enDataType.Average;
                LocalVariable.NoiseFrqVar.iScanDataRet |= (int)CommonExt.NoiseFrqVariable.enDataType.Average;
                Counter++;
            }
            else
            {
                LocalVariable.NoiseFrqVar.SelectDataType &= ~CommonExt.NoiseFrqVariable.enDataType.Average;
                LocalVariable.NoiseFrqVar.iScanDataRet &= ~(int)CommonExt.NoiseFrqVariable.enDataType.Average;
            }
            // FrequencyCnts is the third and last flag. After this block, all three bits in both
            // fields match the arguments.
            if (frame_cnt)
            {
                LocalVariable.NoiseFrqVar.SelectDataType |= CommonExt.NoiseFrqVariable.enDataType.FrequencyCnts;
                LocalVariable.NoiseFrqVar.iScanDataRet |= (int)CommonExt.NoiseFrqVariable.enDataType.FrequencyCnts;
                Counter++;
            }
            else
            {
                LocalVariable.NoiseFrqVar.SelectDataType &= ~CommonExt.NoiseFrqVariable.enDataType.FrequencyCnts;
                LocalVariable.NoiseFrqVar.iScanDataRet &= ~(int)CommonExt.NoiseFrqVariable.enDataType.FrequencyCnts;
            }

            // Number of selected data types, from 0 to 3.
            return Counter;
        }
        /// <summary>
        /// Copies the scan settings of each non-null argument into its matching NoiseFrqVar record:
        /// Sine, SWCap, Self, Dump1, Dump2 or Pen. iTotalCount and the three result lists are not
        /// touched here; only the report parsers and ClearAllFrequenceData set them.
        /// </summary>
        public void SetParams(CommonExt.NoiseFrqVariable.FrqParams DataSine, CommonExt.NoiseFrqVariable.FrqParams DataSWCap, CommonExt.NoiseFrqVariable.FrqParams DataSelf, CommonExt.NoiseFrqVariable.FrqParams DataDump1, CommonExt.NoiseFrqVariable.FrqParams DataDump2, CommonExt.NoiseFrqVariable.FrqParams DataPen)
        {
            // Floor for every minimum signal passed to SetParams. Any iMinSignal below 7 is raised
            // to 7, for example 3 becomes 7 while 12 stays 12.
            int frmStart = 7;

            // A null argument leaves that type's previous settings untouched, so callers can
            // update one scan type at a time.
            if (DataSine != null)
            {
                // Start, end and step are stored as given, with no check on their order or sign.
                // For example, a start of 200 with an end of 100 is kept as is.
                LocalVariable.NoiseFrqVar.Sine._params.iStart = DataSine.iStart;
                LocalVariable.NoiseFrqVar.Sine._params.iEnd = DataSine.iEnd;
                LocalVariable.NoiseFrqVar.Sine._params.iStep = DataSine.iStep;
                LocalVariable.NoiseFrqVar.Sine._params.iMinSignal = DataSine.iMinSignal;
                // The floor is applied to the stored copy after it is written, so the DataSine
                // object the caller passed keeps its own value.
                if (LocalVariable.NoiseFrqVar.Sine._params.iMinSignal < frmStart)
                {
                    LocalVariable.NoiseFrqVar.Sine._params.iMinSignal = frmStart;
                }
            }
            // SWCap uses the same four fields and the same floor of 7 as Sine.
            if (DataSWCap != null)
            {
                LocalVariable.NoiseFrqVar.SWCap._params.iStart = DataSWCap.iStart;
                LocalVariable.NoiseFrqVar.SWCap._params.iEnd = DataSWCap.iEnd;
                LocalVariable.NoiseFrqVar.SWCap._params.iStep = DataSWCap.iStep;
                LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal = DataSWCap.iMinSignal;
                if (LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal < frmStart)
                {
                    LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal = frmStart;
                }
            }
            // The Self record follows the same pattern. Elsewhere in this class, the report type
            // _SC_SW_Cap_ is stored in this record.
            if (DataSelf != null)
            {
                LocalVariable.NoiseFrqVar.Self._params.iStart = DataSelf.iStart;
                LocalVariable.NoiseFrqVar.Self._params.iEnd = DataSelf.iEnd;
                LocalVariable.NoiseFrqVar.Self._params.iStep = DataSelf.iStep;
                LocalVariable.NoiseFrqVar.Self._params.iMinSignal = DataSelf.iMinSignal;
                if (LocalVariable.NoiseFrqVar.Self._params.iMinSignal < frmStart)
                {
                    LocalVariable.NoiseFrqVar.Self._params.iMinSignal = frmStart;
                }
            }

			// Dump1 copies the same four fields plus iDump, and iDump is written after the floor
			// check.
			if (DataDump1 != null)
            {
                LocalVariable.NoiseFrqVar.Dump1._params.iStart = DataDump1.iStart;
                LocalVariable.NoiseFrqVar.Dump1._params.iEnd = DataDump1.iEnd;
                LocalVariable.NoiseFrqVar.Dump1._params.iStep = DataDump1.iStep;
                LocalVariable.NoiseFrqVar.Dump1._params.iMinSignal = DataDump1.iMinSignal;
                if (LocalVariable.NoiseFrqVar.Dump1._params.iMinSignal < frmStart)
                {
                    LocalVariable.NoiseFrqVar.Dump1._params.iMinSignal = frmStart;
                }
                // Only the two dump types carry iDump. The other types never copy it.
                LocalVariable.NoiseFrqVar.Dump1._params.iDump = DataDump1.iDump;
            }
            // Dump2 repeats the Dump1 steps on its own record. A null DataDump2 leaves Dump2
            // unchanged even when DataDump1 was given.
            if (DataDump2 != null)
            {
                LocalVariable.NoiseFrqVar.Dump2._params.iStart = DataDump2.iStart;
                LocalVariable.NoiseFrqVar.Dump2._params.iEnd = DataDump2.iEnd;
                LocalVariable.NoiseFrqVar.Dump2._params.iStep = DataDump2.iStep;
                LocalVariable.NoiseFrqVar.Dump2._params.iMinSignal = DataDump2.iMinSignal;
                if (LocalVariable.NoiseFrqVar.Dump2._params.iMinSignal < frmStart)
                {
                    LocalVariable.NoiseFrqVar.Dump2._params.iMinSignal = frmStart;
                }
                LocalVariable.NoiseFrqVar.Dump2._params.iDump = DataDump2.iDump;
            }
            if (DataPen != null)
            {
                // Pen is the only type that takes iPenProtocol. Gen_NoiseFre_Report later writes
                // it as the pen type tag when the protocol version allows.
                LocalVariable.NoiseFrqVar.Pen._params.iPenProtocol = DataPen.iPenProtocol;
                LocalVariable.NoiseFrqVar.Pen._params.iStart = DataPen.iStart;
                LocalVariable.NoiseFrqVar.Pen._params.iEnd = DataPen.iEnd;
                LocalVariable.NoiseFrqVar.Pen._params.iStep = DataPen.iStep;
                LocalVariable.NoiseFrqVar.Pen._params.iMinSignal = DataPen.iMinSignal;
                // A null signal list keeps the pen list already stored instead of clearing it.
                if (DataPen.ls_PenSignal != null)
                {
                    LocalVariable.NoiseFrqVar.Pen._params.ls_PenSignal = DataPen.ls_PenSignal;
                }
                // The floor check runs after the signal-list step, so it applies whether or not
                // ls_PenSignal was null. For example, an iMinSignal of 0 becomes 7.
                if (LocalVariable.NoiseFrqVar.Pen._params.iMinSignal < frmStart)
                {
                    LocalVariable.NoiseFrqVar.Pen._params.iMinSignal = frmStart;
                }
            }
        }
        /// <summary>
        /// NoiseFreTool_Start
        /// </summary>
        /// <param name="strError"></param>
        /// <returns></returns>
        public virtual bool NoiseFreTool_Start(ref string strError)
        {
            // The base start only resets the native handle and reports false. Derived classes
            // override it to run an actual scan.
            GenLog.NoiseFrequence.ResetFreqHandle(LocalVariable.NoiseFrqVar.handle);
            // strError is not written by this base version.
            return false;
        }
        /// <summary>
        /// vbStopNoiseFre
        /// </summary>
        /// <returns></returns>
        public bool vbStopNoiseFre()
        {
            // Clears the running flags of the CDC multi tool and the tuning tool. Always returns
            // true.
            m_FlowClass.LocalVariable.VarCDCTool_Multi.bRunningStatus = false;
            // Neither flag lives in NoiseFrqVar, and the native handle is left in place, so
            // vbExitNoiseFre is still needed to release it.
            m_FlowClass.LocalVariable.TuningVar.bRunningStatus = false;
            return true;
        }
        /// <summary>
        /// vbStartNoiseFre
        /// </summary>
        public void vbStartNoiseFre()
        {
            // Later report, result and reset calls all use this handle. vbExitNoiseFre releases
            // it.
            LocalVariable.NoiseFrqVar.handle = GenLog.NoiseFrequence.CreateFreqHandle();
        }
        /// <summary>
        /// vbExitNoiseFre
        /// </summary>
        public void vbExitNoiseFre()
        {
            // Setting the handle back to Zero after removal makes a repeated exit call a no-op, so
            // a handle is never removed twice.
            if (LocalVariable.NoiseFrqVar.handle != System.IntPtr.Zero)
            {
                // RemoveFreqHandle gets the stored handle before the field is cleared. Swapping
                // these two lines would pass IntPtr.Zero instead.
                GenLog.NoiseFrequence.RemoveFreqHandle(LocalVariable.NoiseFrqVar.handle);
                // Once the field is cleared, later report or result calls pass IntPtr.Zero until
                // vbStartNoiseFre creates a new handle.
                LocalVariable.NoiseFrqVar.handle = System.IntPtr.Zero;
            }
        }
        /// <summary>
        /// UpdateJudgement
        /// </summary>
        /// <returns></returns>
        public virtual bool UpdateJudgement()
        {
            // The base version makes no judgement and reports false. Derived classes can override
            // it.
            return false;
        }
        /// <summary>
        /// get_Freq_Result
        /// </summary>
        /// <param name="SelectType"></param>
        /// <param name="type"></param>
        /// <param name="node_failed"></param>
        /// <returns></returns>
        public bool get_Freq_Result(enFrqDataType SelectType, DataType type, ref bool[] node_failed)
        {
            // Passes three things to the library: the index for SelectType, the numeric data type,
            // and node_failed, whose contents the library fills. The return value is the library's
            // own result. The default branch returns before the call, so select holds a value from
            // 0 to 5 whenever the library is reached. A null node_failed throws from Count()
            // before the library is called.
            int select;
            // Maps the report type to the index the native library expects. The order is Sine 0,
            // SWCap 1, Self 2, Pen 3, Dump1 4, Dump2 5, so Pen comes before the dump types.
            // Changing this order would read another type's results.
            switch (SelectType)
            {
                case enFrqDataType._MC_SINE_:
                    select = 0;
                    break;

                case enFrqDataType._MC_SW_Cap_:
                    select = 1;
                    break;

                // _SC_SW_Cap_ maps to index 2, which is the slot the parsers below store in
                // NoiseFrqVar.Self.
                case enFrqDataType._SC_SW_Cap_:
                    select = 2;
                    break;

                // Pen sits at index 3 even though SetParams and ClearAllFrequenceData handle it
                // last. The two dump types follow at 4 and 5.
                case enFrqDataType._Pen_:
                    select = 3;
                    break;

                case enFrqDataType._SC_Dump1_:
                    select = 4;
                    break;

                case enFrqDataType._SC_Dump2_:
                    select = 5;
                    break;

                // Any other type returns false without querying the library, and node_failed is
                // left unchanged.
                default:
                    return false;
            }

            // The array's own length is passed as its capacity, so the caller sizes node_failed to
            // the node count it wants filled.
            return GenLog.NoiseFrequence.Get_Freq_Data_Result(
                LocalVariable.NoiseFrqVar.handle,
                select,
                (int)type,
                node_failed,
                node_failed.Count());
        }
        /// <summary>
        /// Gen_NoiseFre_Report
        /// </summary>
        /// <param name="NoiseFre_ret"></param>
        /// <returns></returns>
        public bool Gen_NoiseFre_Report(bool NoiseFre_ret)
        {
            bool Result = false;
            string FullPath = "";
            List<string> ls_Fail_List = new List<string>();
            // now is read once, so the CSV file name and the start-time tag in the header carry
            // the same instant.
            DateTime now = DateTime.Now;

            #region Gen Report Dir and File
            // RecordPath is joined without adding a separator, so it must end with a backslash.
            string LocalFolderPath = string.Format(@"{0}Record_NoiseFrq\", ITS_Directory.RecordPath);
            // CreateDirectory also creates any missing parent folders, so the write below can
            // succeed even when the record folder does not exist yet.
            if (!Directory.Exists(LocalFolderPath))
            {
                Directory.CreateDirectory(LocalFolderPath);
            }
            // The file name has one-second resolution. Two reports written within the same second
            // get the same path.
            FullPath = LocalFolderPath + string.Format("NoiseFrequency_{0:yyyy_MM_dd_HHmmss}.csv", now);
            #endregion

            #region Write Log head
            // All header tags are joined into this one string and handed to the library in a
            // single UpdateFreqLogInfo call below.
            string send_info = "";
            // The header time separates hours, minutes and seconds with colons. The file name
            // writes them as HHmmss with no separators.
            send_info += GenLog.format_str_helper(GenLog.NoiseFrequence.FREQ_INFO_TAG.FREQ_INFO_START_TIME, "{0:yyyy_MM_dd_HH:mm:ss}", now);
            // The IC type tag is the MCU string from the device panel info, written with a plain
            // {0} format.
            send_info += GenLog.format_str_helper(GenLog.NoiseFrequence.FREQ_INFO_TAG.FREQ_INFO_IC_TYPE, "{0}", LocalVariable.Var_Multi.DevPanelInfo.MCU);
            // Major, minor and build are each written as uppercase hex with a 0x prefix. For
            // example, Major 1, Minor 10 and Build 255 give 0x1.0xA.0xFF. The revision part is not
            // written.
            send_info += GenLog.format_str_helper(GenLog.NoiseFrequence.FREQ_INFO_TAG.FREQ_INFO_PROTOCOL, "0x{0:X}.0x{1:X}.0x{2:X}",
                LocalVariable.Var_Multi.Protocol_VerNum.Major, LocalVariable.Var_Multi.Protocol_VerNum.Minor, LocalVariable.Var_Multi.Protocol_VerNum.Build);

            // The pen type tag is written only when the protocol version is at least AP_607.
            if (LocalVariable.Var_Multi.Protocol_VerNum >= Ver.AP_607)
            {
                // Unlike the tags above, this call passes no format string, only the tag and the
                // stored iPenProtocol.
                send_info += GenLog.format_str_helper(GenLog.NoiseFrequence.FREQ_INFO_TAG.FREQ_INFO_PEN_TYPE, LocalVariable.NoiseFrqVar.Pen._params.iPenProtocol);
            }
            // The header is passed with its character count. Tags must be appended before this
            // call to reach the file.
            GenLog.NoiseFrequence.UpdateFreqLogInfo(LocalVariable.NoiseFrqVar.handle, send_info, send_info.Length);
            #endregion
            #region Write Log Data
            // Writes the handle's scan data to FullPath. CommonFlow.info is indexed by m_iDev, and
            // both ref arguments let the library change the device info and the shared CDC
            // frequency setting. An m_iDev outside CommonFlow.info throws before the library is
            // called.
            GenLog.NoiseFrequence.WriteFreqData(
                    LocalVariable.NoiseFrqVar.handle,
                    ref CommonFlow.info[m_iDev],
                    FullPath,
                    ref CommonFlow.CDC.setting.freq);
            // Outside auto test, the path is recorded as the final report for later display.
            if (CommonExt.StaticVar._ITSTool_Var != CommonExt.enMode.Auto_Test)
            {
                LocalVariable.VarSenTest_Multi.strFinalReportPath = FullPath;
            }
            #endregion
            #region Print Fail Node List
            // This check is the opposite of the one above. In auto test, the path is not stored
            // and the fail-node list is logged instead.
            if (CommonExt.StaticVar._ITSTool_Var == CommonExt.enMode.Auto_Test)
            {
                int pos;
                foreach (string item in ls_Fail_List)
                {
                    // Only the first comma becomes a colon. For example, "N3,Fail,x" is logged as
                    // "N3:Fail,x".
                    pos = item.IndexOf(',');
                    // Lines without a comma go to the else branch and are logged unchanged.
                    if (pos != -1)
                    {
                        char[] newinfo = item.ToCharArray();
                        newinfo[pos] = ':';
                        string new_value = new string(newinfo);
                        StaticVar.LogWrite(ConsoleLogType.Warning, "{0}\r\n", new_value);
                    }
                    else
                    {
                        StaticVar.LogWrite(ConsoleLogType.Warning, "{0}\r\n", item);
                    }
                }
            }
            #endregion

            return Result;
        }
        /// <summary>
        /// vfNoiseFreFindTheMinValue
        /// </summary>
        /// <param name="ver"></param>
        public virtual void vfNoiseFreFindTheMinValue(System.Version ver) { }
        /// <summary>
        /// vfNoiseFreSetTXPWValue
        /// </summary>
        public virtual void vfNoiseFreSetTXPWValue() { }
        /// <summary>
        /// InitNoiseFreqBuffer
        /// </summary>
        /// <param name="ver"></param>
        public virtual void InitNoiseFreqBuffer(System.Version ver)
        {
        }
        /// <summary>
        /// LoadReport
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="isOldVersion"></param>
        public void LoadReport(string FileName, bool isOldVersion)
        {
            // lsReport is the list of report lines that every search and slice below works on.
            // PickSpecData also receives it.
            Tools.ProcessorTools.Report_Processor rp = new Tools.ProcessorTools.Report_Processor(FileName);

            rp.lsReport.FindAll(
                    x => x.Contains("Report Ver")
                ).Select(
                    x => x.Split(new[] { ',' })[1].Trim().Replace(".", "")
                ).ToList();

            // Each load starts a new dictionary, so sections from an earlier report are dropped.
            _Report = new Dictionary<enFrqDataType, List<string>>();

            // Holds the first line index of each section in the order the sections are found. Both
            // formats cut each section from its entry up to the next entry.
            List<int> KeyWordIndex_SelfFre = new List<int>();
            // Derived classes see the whole unsplit report before it is divided into sections.
            PickSpecData(rp.lsReport);
            // The flag must describe the file. Old reports mark sections with [Name] in the first
            // CSV field. New ones use <Name> marker lines plus loose summary lines that name the
            // type.
            if (isOldVersion)
            {
                // Old format: a section header is the first CSV field of a line containing '['.
                List<string> fn = rp.lsReport.FindAll(
                        x => x.Contains("[")
                    ).Select(
                        x => x.Split(new[] { ',' })[0].Trim()
                    ).ToList();

                // fn keeps the bracketed first fields in file order, so sections are registered in
                // the order they appear in the report.
                foreach (var item in fn)
                {
                    // Both brackets are stripped before matching, so a field such as [A B] is
                    // looked up as the description A B.
                    string Keyword = item.Replace("[", "").Replace("]", "");
                    // Bracketed names that are not a description of enFrqDataType are skipped. A
                    // name that appears twice makes the Add below throw on the duplicate key.
                    if (EnumTool.IsContainsDescription<enFrqDataType>(Keyword))
                    {
                        // FindIndex returns the first line containing the header, so each section
                        // starts at its first occurrence.
                        KeyWordIndex_SelfFre.Add(
                                rp.lsReport.FindIndex(x => x.Contains("[" + Keyword))
                            );

                        // The header text is turned into its enum value. SetAllDataFormOldReport
                        // switches on this key, not on the text.
                        enFrqDataType _Keyword = EnumTool.GetValueFromDescription<enFrqDataType>(Keyword);

                        _Report.Add(_Keyword, new List<string>());
                    }
                }

                // Sections are cut in the order their headers were found, pairing each start index
                // with the next one.
                for (int i = 0; i < KeyWordIndex_SelfFre.Count; i++)
                {
                    int pos = KeyWordIndex_SelfFre[i];
                    int length = 0;

                    // The last section ends just before the first "=====" line after it. Without
                    // such a line the length goes negative and GetRange throws.
                    if (i == KeyWordIndex_SelfFre.Count - 1)
                        length = rp.lsReport.FindIndex(pos, x => x.Contains("=====")) - pos - 1;
                    else
                        length = KeyWordIndex_SelfFre[i + 1] - pos - 1;

                    // The range starts at the header line itself, so each section's first element
                    // is its own [Name] line.
                    var selfInfo = rp.lsReport.GetRange(pos, length);

                    // Sections are filled in the same order the keys were added, by taking the
                    // first key whose list is still empty. This relies on KeyWordIndex_SelfFre and
                    // the dictionary having matching order.
                    var ayCount = _Report.First(
                            x => x.Value.Count == 0
                        );

                    // Replacing the empty list with a filled one marks this key as done for the
                    // next pass of First.
                    _Report[ayCount.Key] = new List<string>(selfInfo);
                }
            }
            else
            {
                // Enum.GetValues returns the values in ascending numeric order, so keys and marker
                // indexes are gathered in that order rather than in file order. The slicing below
                // treats neighbouring entries as neighbouring sections, so the markers must appear
                // in the file in that same order.
                foreach (Enum value in Enum.GetValues(typeof(enFrqDataType)))
                {
                    // New format: a description with spaces is matched with underscores in place
                    // of the spaces.
                    string strVal = ((enFrqDataType)value).Desc();
                    strVal = strVal.Replace(" ", "_");

                    // Lines that name the type but contain no '<' are summary lines. They are kept
                    // ahead of the section body.
                    var FindKeyWord = rp.lsReport.FindAll(
                            x => x.Contains(strVal) && !x.Contains("<")
                        ).ToList();

                    // A type named nowhere outside marker lines gets no key. The new-format parser
                    // then skips it, and its lists stay as ClearAllFrequenceData left them.
                    if (FindKeyWord.Count != 0)
                    {
                        // Summary lines go in before any body lines, so they come first within
                        // each list, in file order.
                        _Report.Add((enFrqDataType)value, new List<string>());
                        _Report[(enFrqDataType)value].AddRange(FindKeyWord);

                        // A section body starts at the first line containing "<" followed by the
                        // type name. Types without such a line keep only their summary lines.
                        if (rp.lsReport.FindIndex(x => x.Contains("<" + strVal)) != -1)
                        {
                            // Only the first marker line for the type is kept. A marker is
                            // recorded only for a type that already has a key, and the body step
                            // below relies on that key existing.
                            KeyWordIndex_SelfFre.Add(
                                    rp.lsReport.FindIndex(x => x.Contains("<" + strVal))
                                );
                        }
                    }
                }

                int range = 0;
                for (int i = 0; i < KeyWordIndex_SelfFre.Count; i++)
                {
                    int pos = KeyWordIndex_SelfFre[i];

                    // The last section marker's body runs to the end of the report. Every other
                    // marker's body ends one line before the next marker.
                    if (i == KeyWordIndex_SelfFre.Count - 1)
                        range = rp.lsReport.Count() - pos;
                    else
                        range = KeyWordIndex_SelfFre[i + 1] - pos - 1;

                    // As in the old format, the range starts at the marker line, so selfInfo[0] is
                    // the marker text decoded next.
                    var selfInfo = rp.lsReport.GetRange(pos, range);

                    // Strips the marker characters and turns underscores back into spaces, so the
                    // text matches the enum description. For example, "<A_B>," becomes "A B".
                    var ka = selfInfo[0].Replace("<", "").Replace(">", "").Replace(" ", "").Replace(",", "").Replace("_", " ");
                    // The type comes from the marker text, not from loop position, so each body is
                    // added under the type its own first line names.
                    var re = EnumTool.GetValueFromDescription<enFrqDataType>(ka);
                    // The body is appended after the summary lines already stored for that type.
                    // Each list therefore holds the summaries, then the marker, then the body.
                    _Report[re].AddRange(selfInfo);
                }
            }
        }
        /// <summary>
        /// PickSpecData
        /// </summary>
        /// <param name="Log"></param>
        public virtual void PickSpecData(List<string> Log) { }
        /// <summary>
        /// SetAllDataFromReport
        /// </summary>
        /// <param name="isOldVersion"></param>
        /// <returns></returns>
        public bool SetAllDataFromReport(bool isOldVersion)
        {
            // Clears every type before parsing, so the lists hold only this report's data and
            // types missing from the report read as zero or empty.
            ClearAllFrequenceData();

            // The flag must match the one given to LoadReport. The old parser expects
            // [Name]-headed sections, and the new one expects summary lines and data-type blocks.
            if (isOldVersion)
            {
                return SetAllDataFormOldReport();
            }
            else
            {
                return SetAllDataFormNewReport();
            }
        }
        /// <summary>
        /// SetAllDataFormOldReport
        /// </summary>
        /// <returns></returns>
        public bool SetAllDataFormOldReport()
        {
            // Each section is searched from its start for its first Interval, Spec, Maximum,
            // Average and Frame Count lines. Each search is independent, so their order within the
            // section does not matter. Minimum signals read here are stored without the floor of 7
            // that SetParams applies, so a report value of 3 stays 3.
            int DataInfoIndex = 0;
            foreach (var frq_par in _Report)
            {
                // Only Sine, SWCap, Self and Pen have cases, and each case runs the same steps on
                // its own NoiseFrqVar record.
                switch (frq_par.Key)
                {
                    case enFrqDataType._MC_SINE_:
                        #region Sine
                        // Expected shape is "Interval: (start;step;end)". For example, "Interval:
                        // (100;5;200)" gives start 100, step 5 and end 200.
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Interval"));
                        if (DataInfoIndex != -1)
                        {
                            // Only the text between the first and second colon is used, so a line
                            // with a further colon keeps only the part before it.
                            var Interval = frq_par.Value[DataInfoIndex].Split(new[] { ':' });

                            // Removing " (" and ")" leaves the three numbers separated by
                            // semicolons, for example 100;5;200.
                            Interval[1] = Interval[1].Replace(" (", "").Replace(")", "");
                            // The middle field is the step and the last is the end. That is why
                            // iEnd reads index 2 and iStep reads index 1.
                            Interval = Interval[1].Split(new[] { ';' });

                            // int.Parse throws on a non-numeric or missing field. That stops the
                            // whole parse, with earlier types already filled.
                            LocalVariable.NoiseFrqVar.Sine._params.iStart = int.Parse(Interval[0]);
                            LocalVariable.NoiseFrqVar.Sine._params.iEnd = int.Parse(Interval[2]);
                            LocalVariable.NoiseFrqVar.Sine._params.iStep = int.Parse(Interval[1]);
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Spec"));
                        if (DataInfoIndex != -1)
                        {
                            // Commas are turned into colons so the third field is the value. For
                            // example, "Spec:Min,30" splits into Spec, Min and 30, and 30 is kept.
                            var Spec = frq_par.Value[DataInfoIndex].Replace(",", ":").Split(new[] { ':' });

                            // A Spec line with fewer than three fields leaves iMinSignal at the 0
                            // that ClearAllFrequenceData set.
                            if (Spec.Length > 2)
                            {
                                LocalVariable.NoiseFrqVar.Sine._params.iMinSignal = int.Parse(Spec[2]);
                            }
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Maximum"));
                        if (DataInfoIndex != -1)
                        {
                            // The frequency row is one line below the "Maximum" title and the
                            // value row is three lines below it. A section cut short here throws.
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            // The line between the frequency row and the value row, at offset 2,
                            // is not read.
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            // Removes "F_" prefixes and '*' marks. The first field is a label and
                            // the last is skipped, so "Freq,F_100,F_105," yields 100 and 105.
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            // Only values lose "*" marks and only frequencies lose "F_". For
                            // example, a value field of *35 parses as 35.
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            // The loop bound comes from the frequency row. A value row with fewer
                            // fields throws on ReArray2[i], and extra value fields are ignored.
                            // Convert.ToInt32 throws on a non-numeric field.
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                // Sine frequencies carry the unit kHz. The other types store no
                                // unit.
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "kHz");
                                // Items are appended, not replaced. Calling this parser without
                                // ClearAllFrequenceData first would add to whatever the lists
                                // already hold.
                                LocalVariable.NoiseFrqVar.Sine.m_listMax.Add(ItemData);
                            }
                            // iTotalCount reflects whichever list was parsed last for this type.
                            LocalVariable.NoiseFrqVar.Sine._params.iTotalCount = LocalVariable.NoiseFrqVar.Sine.m_listMax.Count;
                        }
                        // The Average block repeats the Maximum layout: a title line, the
                        // frequency row one below it and the value row three below it.
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Average"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "kHz");
                                LocalVariable.NoiseFrqVar.Sine.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Sine._params.iTotalCount = LocalVariable.NoiseFrqVar.Sine.m_listAvg.Count;
                        }
                        // Frame Count uses the same layout and fills m_listFrCnt. It runs last, so
                        // when present its count sets iTotalCount.
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Frame Count"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "kHz");
                                LocalVariable.NoiseFrqVar.Sine.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Sine._params.iTotalCount = LocalVariable.NoiseFrqVar.Sine.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // The SWCap case repeats the Sine steps on the SWCap record, including the
                    // Interval and Spec parsing.
                    case enFrqDataType._MC_SW_Cap_:
                        #region SWC
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Interval"));
                        if (DataInfoIndex != -1)
                        {
                            var Interval = frq_par.Value[DataInfoIndex].Split(new[] { ':' });

                            Interval[1] = Interval[1].Replace(" (", "").Replace(")", "");
                            Interval = Interval[1].Split(new[] { ';' });

                            LocalVariable.NoiseFrqVar.SWCap._params.iStart = int.Parse(Interval[0]);
                            LocalVariable.NoiseFrqVar.SWCap._params.iEnd = int.Parse(Interval[2]);
                            LocalVariable.NoiseFrqVar.SWCap._params.iStep = int.Parse(Interval[1]);
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Spec"));
                        if (DataInfoIndex != -1)
                        {
                            var Spec = frq_par.Value[DataInfoIndex].Replace(",", ":").Split(new[] { ':' });

                            if (Spec.Length > 2)
                            {
                                LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal = int.Parse(Spec[2]);
                            }
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Maximum"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                // SWCap items are built from the same frequency and value pair as
                                // Sine; only the unit argument differs.
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.SWCap.m_listMax.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount = LocalVariable.NoiseFrqVar.SWCap.m_listMax.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Average"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.SWCap.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount = LocalVariable.NoiseFrqVar.SWCap.m_listAvg.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Frame Count"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.SWCap.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount = LocalVariable.NoiseFrqVar.SWCap.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // The report type _SC_SW_Cap_ fills the Self record, matching index 2 in
                    // get_Freq_Result.
                    case enFrqDataType._SC_SW_Cap_:
                        #region SelfCap
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Interval"));
                        if (DataInfoIndex != -1)
                        {
                            var Interval = frq_par.Value[DataInfoIndex].Split(new[] { ':' });

                            Interval[1] = Interval[1].Replace(" (", "").Replace(")", "");
                            Interval = Interval[1].Split(new[] { ';' });

                            LocalVariable.NoiseFrqVar.Self._params.iStart = int.Parse(Interval[0]);
                            LocalVariable.NoiseFrqVar.Self._params.iEnd = int.Parse(Interval[2]);
                            LocalVariable.NoiseFrqVar.Self._params.iStep = int.Parse(Interval[1]);
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Spec"));
                        if (DataInfoIndex != -1)
                        {
                            var Spec = frq_par.Value[DataInfoIndex].Replace(",", ":").Split(new[] { ':' });

                            if (Spec.Length > 2)
                            {
                                LocalVariable.NoiseFrqVar.Self._params.iMinSignal = int.Parse(Spec[2]);
                            }
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Maximum"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Self.m_listMax.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Self._params.iTotalCount = LocalVariable.NoiseFrqVar.Self.m_listMax.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Average"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Self.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Self._params.iTotalCount = LocalVariable.NoiseFrqVar.Self.m_listAvg.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Frame Count"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Self.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Self._params.iTotalCount = LocalVariable.NoiseFrqVar.Self.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // For Pen, an old report sets only start, end, step, minimum signal and the
                    // lists. iPenProtocol and ls_PenSignal keep what SetParams last stored, since
                    // they are neither cleared nor parsed.
                    case enFrqDataType._Pen_:
                        #region Pen
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Interval"));
                        if (DataInfoIndex != -1)
                        {
                            var Interval = frq_par.Value[DataInfoIndex].Split(new[] { ':' });

                            Interval[1] = Interval[1].Replace(" (", "").Replace(")", "");
                            Interval = Interval[1].Split(new[] { ';' });

                            LocalVariable.NoiseFrqVar.Pen._params.iStart = int.Parse(Interval[0]);
                            LocalVariable.NoiseFrqVar.Pen._params.iEnd = int.Parse(Interval[2]);
                            LocalVariable.NoiseFrqVar.Pen._params.iStep = int.Parse(Interval[1]);
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Spec"));
                        if (DataInfoIndex != -1)
                        {
                            var Spec = frq_par.Value[DataInfoIndex].Replace(",", ":").Split(new[] { ':' });

                            if (Spec.Length > 2)
                            {
                                LocalVariable.NoiseFrqVar.Pen._params.iMinSignal = int.Parse(Spec[2]);
                            }
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Maximum"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Pen.m_listMax.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Pen._params.iTotalCount = LocalVariable.NoiseFrqVar.Pen.m_listMax.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Average"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Pen.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Pen._params.iTotalCount = LocalVariable.NoiseFrqVar.Pen.m_listAvg.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Frame Count"));
                        if (DataInfoIndex != -1)
                        {
                            string RawData1 = frq_par.Value[DataInfoIndex + 1];
                            string RawData2 = frq_par.Value[DataInfoIndex + 3];
                            string[] ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            string[] ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Pen.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Pen._params.iTotalCount = LocalVariable.NoiseFrqVar.Pen.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // The old format has no dump sections. Dump and other types are ignored.
                    default:
                        break;
                }
            }

            // Returns true whenever nothing throws, including when _Report is empty.
            return true;
        }
        /// <summary>
        /// SetAllDataFormNewReport
        /// </summary>
        /// <returns></returns>
        public bool SetAllDataFormNewReport()
        {
            int DataInfoIndex = 0;
            foreach (var frq_par in _Report)
            {
                switch (frq_par.Key)
                {
                    case enFrqDataType._MC_SINE_:
                        #region Sine
                        // The spacing in "Data Type    ,1" must match the report exactly. Codes 1,
                        // 2 and 4 fill the Max, Avg and frame-count lists.
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,1"));
                        // A section without a code 1 line leaves m_listMax empty.
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            // The search begins at the data-type line, so it takes the first
                            // Frequency and Value rows at or after it. A missing row gives -1 and
                            // the indexer throws.
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            // Both row searches start at the data-type line, so each block's own
                            // Frequency and Value rows must come before those of the next
                            // data-type line.
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            // The Value search also starts at DataInfoIndex, not after the
                            // Frequency row, so the two rows may appear in either order.
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            // Row parsing matches the old format: "F_" and "*" are removed, the
                            // first field is a label and the last field is skipped.
                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "kHz");
                                LocalVariable.NoiseFrqVar.Sine.m_listMax.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Sine._params.iTotalCount = LocalVariable.NoiseFrqVar.Sine.m_listMax.Count;
                        }
                        // Code 2 fills m_listAvg with the same row layout.
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,2"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "kHz");
                                LocalVariable.NoiseFrqVar.Sine.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Sine._params.iTotalCount = LocalVariable.NoiseFrqVar.Sine.m_listAvg.Count;
                        }
                        // Code 4 fills m_listFrCnt. It runs last, so a code 4 block, when present,
                        // decides iTotalCount.
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,4"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "kHz");
                                LocalVariable.NoiseFrqVar.Sine.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Sine._params.iTotalCount = LocalVariable.NoiseFrqVar.Sine.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // SWCap, Self, Dump1 and Dump2 share one block shape. It prefers a PostIdle
                    // row and stops the whole parse with false when neither a PostIdle nor a
                    // Frequency row exists.
                    case enFrqDataType._MC_SW_Cap_:
                        #region SWC
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,1"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            // A PostIdle row is preferred over a Frequency row as the x-axis for
                            // this type.
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            // The fallback search also starts at DataInfoIndex, so the Frequency
                            // row may come from anywhere after the data-type line.
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            // Returning false stops parsing of all remaining types. Lists already
                            // filled for earlier types stay as they are.
                            if (SubDataInfoIndex == -1)
                                return false;
                            // PostIdle numbers are passed as the first constructor argument of
                            // each item, the same place other types pass frequencies.
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.SWCap.m_listMax.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount = LocalVariable.NoiseFrqVar.SWCap.m_listMax.Count;
                        }
                        // For SWCap, code 2 fills m_listAvg using the same PostIdle-or-Frequency
                        // axis rule.
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,2"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.SWCap.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount = LocalVariable.NoiseFrqVar.SWCap.m_listAvg.Count;
                        }
                        // Code 4 fills m_listFrCnt. It runs last, so when present it sets
                        // iTotalCount for SWCap.
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,4"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.SWCap.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount = LocalVariable.NoiseFrqVar.SWCap.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // The _SC_SW_Cap_ section fills the Self record with the same three blocks as
                    // SWCap.
                    case enFrqDataType._SC_SW_Cap_:
                        #region SelfCap
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,1"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Self.m_listMax.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Self._params.iTotalCount = LocalVariable.NoiseFrqVar.Self.m_listMax.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,2"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Self.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Self._params.iTotalCount = LocalVariable.NoiseFrqVar.Self.m_listAvg.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,4"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Self.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Self._params.iTotalCount = LocalVariable.NoiseFrqVar.Self.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // Dump1 data comes only from new-format reports, and the Interval and iDump
                    // settings are not read from the report.
                    case enFrqDataType._SC_Dump1_:
                        #region Dump1
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,1"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1) 
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Dump1.m_listMax.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Dump1._params.iTotalCount = LocalVariable.NoiseFrqVar.Dump1.m_listMax.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,2"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Dump1.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Dump1._params.iTotalCount = LocalVariable.NoiseFrqVar.Dump1.m_listAvg.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,4"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Dump1.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Dump1._params.iTotalCount = LocalVariable.NoiseFrqVar.Dump1.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // Dump2 mirrors Dump1 step for step on its own record.
                    case enFrqDataType._SC_Dump2_:
                        #region Dump2
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,1"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Dump2.m_listMax.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Dump2._params.iTotalCount = LocalVariable.NoiseFrqVar.Dump2.m_listMax.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,2"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Dump2.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Dump2._params.iTotalCount = LocalVariable.NoiseFrqVar.Dump2.m_listAvg.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,4"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("PostIdle"));
                            if (SubDataInfoIndex == -1)
                                SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            if (SubDataInfoIndex == -1)
                                return false;
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Dump2.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Dump2._params.iTotalCount = LocalVariable.NoiseFrqVar.Dump2.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // Pen fills its three lists the same way as Sine but passes no kHz unit.
                    case enFrqDataType._Pen_:
                        #region Pen
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,1"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            // Pen, like Sine, reads only a Frequency row and has no fallback or
                            // not-found check.
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Pen.m_listMax.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Pen._params.iTotalCount = LocalVariable.NoiseFrqVar.Pen.m_listMax.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,2"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Pen.m_listAvg.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Pen._params.iTotalCount = LocalVariable.NoiseFrqVar.Pen.m_listAvg.Count;
                        }
                        DataInfoIndex = frq_par.Value.FindIndex(0, x => x.Contains("Data Type    ,4"));
                        if (DataInfoIndex != -1)
                        {
                            int SubDataInfoIndex = 0;

                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Frequency"));
                            var RawData1 = frq_par.Value[SubDataInfoIndex];
                            SubDataInfoIndex = frq_par.Value.FindIndex(DataInfoIndex, x => x.Contains("Value"));
                            var RawData2 = frq_par.Value[SubDataInfoIndex];

                            var ReArray1 = RawData1.Replace(" ", "").Replace("F_", "").Split(new[] { ',' });
                            var ReArray2 = RawData2.Replace(" ", "").Replace("*", "").Split(new[] { ',' });
                            for (int i = 1; i < ReArray1.Length - 1; i++)
                            {
                                var ItemData = new ItemType(Convert.ToInt32(ReArray1[i]), Convert.ToInt32(ReArray2[i]), "");
                                LocalVariable.NoiseFrqVar.Pen.m_listFrCnt.Add(ItemData);
                            }
                            LocalVariable.NoiseFrqVar.Pen._params.iTotalCount = LocalVariable.NoiseFrqVar.Pen.m_listFrCnt.Count;
                        }
                        break;
                    #endregion
                    // Any other type in _Report is skipped without error.
                    default:
                        break;
                }
            }

            // A true result means every block present was parsed. A false result comes only from a
            // missing axis row in one of the PostIdle blocks.
            return true;
        }
        /// <summary>
        /// ClearAllFrequenceData
        /// </summary>
        public void ClearAllFrequenceData()
        {
            // For each of the six records, resets start, end, step, minimum signal and total count
            // to 0 and empties the three lists. iDump, iPenProtocol and ls_PenSignal are not
            // reset, so values stored by SetParams survive a report load.
            LocalVariable.NoiseFrqVar.Sine._params.iStart = 0;
            LocalVariable.NoiseFrqVar.Sine._params.iEnd = 0;
            LocalVariable.NoiseFrqVar.Sine._params.iStep = 0;
            LocalVariable.NoiseFrqVar.Sine._params.iMinSignal = 0;
            LocalVariable.NoiseFrqVar.Sine._params.iTotalCount = 0;
            // Clearing keeps the same list objects, so any other reference to these lists sees
            // them empty.
            LocalVariable.NoiseFrqVar.Sine.m_listMax.Clear();
            LocalVariable.NoiseFrqVar.Sine.m_listAvg.Clear();
            LocalVariable.NoiseFrqVar.Sine.m_listFrCnt.Clear();

            LocalVariable.NoiseFrqVar.SWCap._params.iStart = 0;
            LocalVariable.NoiseFrqVar.SWCap._params.iEnd = 0;
            LocalVariable.NoiseFrqVar.SWCap._params.iStep = 0;
            LocalVariable.NoiseFrqVar.SWCap._params.iMinSignal = 0;
            LocalVariable.NoiseFrqVar.SWCap._params.iTotalCount = 0;
            LocalVariable.NoiseFrqVar.SWCap.m_listMax.Clear();
            LocalVariable.NoiseFrqVar.SWCap.m_listAvg.Clear();
            LocalVariable.NoiseFrqVar.SWCap.m_listFrCnt.Clear();

            LocalVariable.NoiseFrqVar.Self._params.iStart = 0;
            LocalVariable.NoiseFrqVar.Self._params.iEnd = 0;
            LocalVariable.NoiseFrqVar.Self._params.iStep = 0;
            LocalVariable.NoiseFrqVar.Self._params.iMinSignal = 0;
            LocalVariable.NoiseFrqVar.Self._params.iTotalCount = 0;
            LocalVariable.NoiseFrqVar.Self.m_listMax.Clear();
            LocalVariable.NoiseFrqVar.Self.m_listAvg.Clear();
            LocalVariable.NoiseFrqVar.Self.m_listFrCnt.Clear();

            // Dump1 and Dump2 are reset here, although only the new-format parser refills them.
            LocalVariable.NoiseFrqVar.Dump1._params.iStart = 0;
            LocalVariable.NoiseFrqVar.Dump1._params.iEnd = 0;
            LocalVariable.NoiseFrqVar.Dump1._params.iStep = 0;
            LocalVariable.NoiseFrqVar.Dump1._params.iMinSignal = 0;
            LocalVariable.NoiseFrqVar.Dump1._params.iTotalCount = 0;
            LocalVariable.NoiseFrqVar.Dump1.m_listMax.Clear();
            LocalVariable.NoiseFrqVar.Dump1.m_listAvg.Clear();
            LocalVariable.NoiseFrqVar.Dump1.m_listFrCnt.Clear();

            LocalVariable.NoiseFrqVar.Dump2._params.iStart = 0;
            LocalVariable.NoiseFrqVar.Dump2._params.iEnd = 0;
            LocalVariable.NoiseFrqVar.Dump2._params.iStep = 0;
            LocalVariable.NoiseFrqVar.Dump2._params.iMinSignal = 0;
            LocalVariable.NoiseFrqVar.Dump2._params.iTotalCount = 0;
            LocalVariable.NoiseFrqVar.Dump2.m_listMax.Clear();
            LocalVariable.NoiseFrqVar.Dump2.m_listAvg.Clear();
            LocalVariable.NoiseFrqVar.Dump2.m_listFrCnt.Clear();

            LocalVariable.NoiseFrqVar.Pen._params.iStart = 0;
            LocalVariable.NoiseFrqVar.Pen._params.iEnd = 0;
            LocalVariable.NoiseFrqVar.Pen._params.iStep = 0;
            LocalVariable.NoiseFrqVar.Pen._params.iMinSignal = 0;
            LocalVariable.NoiseFrqVar.Pen._params.iTotalCount = 0;
            LocalVariable.NoiseFrqVar.Pen.m_listMax.Clear();
            LocalVariable.NoiseFrqVar.Pen.m_listAvg.Clear();
            LocalVariable.NoiseFrqVar.Pen.m_listFrCnt.Clear();
        }
        /// <summary>
        /// Set_FreqData
        /// </summary>
        /// <param name="_PenType"></param>
        /// <param name="objs"></param>
        /// <returns></returns>
        public virtual NoiseFrqVariable.FrqParams Set_FreqData(Pen_CDC_Format.enPenType _PenType, params object[] objs)
        {
            // The base version returns default parameters. Derived classes build real ones from
            // objs.
            NoiseFrqVariable.FrqParams Result = new NoiseFrqVariable.FrqParams();
            // Each call creates a new FrqParams, so callers can change the result without
            // affecting later calls. _PenType and objs are not read here.
            return Result;
        }
        /// <summary>
        /// LoadXML_Params
        /// </summary>
        /// <param name="XML_Path"></param>
        /// <param name="strMCU"></param>
        /// <param name="bIsOffline"></param>
        public void LoadXML_Params(string XML_Path, string strMCU, bool bIsOffline)
        {
            // Replaced on every call, so defaults from an earlier XML file or MCU are discarded.
            LocalVariable.NoiseFrqVar.DefaultParam = new Dictionary<enFrqDataType, NoiseFrqVariable._Param>();

            // Every node below is read through this one XML tool built from XML_Path.
            XML_Tool vv = new XML_Tool(XML_Path);

            // One lookup runs for each enFrqDataType value, in the order EnumToList returns them.
            foreach (var item in EnumTool.EnumToList<enFrqDataType>())
            {
                // The path uses the enum member name, not its description, under the MCU name in
                // upper case, for example Root/<MCU>/Sine.
                string xml_path = string.Format("Root/{0}/{1}", strMCU.ToUpper(), item);
                // A null result counts as a missing node in the check below. Otherwise the
                // result's entries are searched by Key.
                var xmlResult = vv.GetAllValue(xml_path);

                // Types with no node in the XML get no entry in DefaultParam.
                if (xmlResult != null)
                {
                    // One _Param is built for each type that has a node, filled from three keys.
                    var vvv = new NoiseFrqVariable._Param();

                    string key_word = "charge";
                    // Key matching is case-sensitive. "charge", "dump" and "Formula" must be
                    // spelled exactly as written here.
                    string infoStr = xmlResult.Find(x => x.Key == key_word).Value;
                    // The parsed value is narrowed to a byte.
                    vvv.charge = (byte)StringTool.StringToByte(infoStr);

                    // The dump entry goes through the same string-to-byte step as charge.
                    key_word = "dump";
                    infoStr = xmlResult.Find(x => x.Key == key_word).Value;
                    vvv.dump = (byte)StringTool.StringToByte(infoStr);

                    // Formula is stored as raw text, with no parsing or check.
                    key_word = "Formula";
                    infoStr = xmlResult.Find(x => x.Key == key_word).Value;
                    vvv.Formula = infoStr;

                    // Keys are the enum values visited in this call, added to the dictionary
                    // created at its start, so entries from an earlier call cannot clash with
                    // them.
                    LocalVariable.NoiseFrqVar.DefaultParam.Add(item, vvv);
                }
            }
        }
        /// <summary>
        /// Empty here, so calling it changes nothing unless a derived class overrides it.
        /// </summary>
        public virtual void UpdateFrqRangeVar()
        {

        }
        /// <summary>
        /// Also empty in this class; it sets no defaults unless overridden.
        /// </summary>
        public virtual void SetFrqDefaultVar()
        {

        }

        /// <summary>
        /// Each member's Description is a report header label, for example "IC Type" for IC_Type.
        /// Matching by description needs the exact text, including its spaces and case.
        /// </summary>
        public enum KeyWord
        {
            [System.ComponentModel.Description("IC Type")]
            IC_Type,
            [System.ComponentModel.Description("Protocol")]
            Protocol,
            /// <summary>
            /// This description includes a trailing dot, unlike the other labels.
            /// </summary>
            [System.ComponentModel.Description("Report Ver.")]
            Report_Ver,
            /// <summary>
            /// Pen_Type is the last label. Its text has a space where the member name has an
            /// underscore.
            /// </summary>
            [System.ComponentModel.Description("Pen Type")]
            Pen_Type,
        }
    }
}
