/*
 * Builds the path of a .tpl template file from a decoded hex image's MCU name and version, using
 * the FlowClass passed to the constructor to map the MCU name, and offers two empty virtual hooks
 * for tuning data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyveNex;
using System.Windows.Forms;
using ThirdPartyTools;
using System.IO;
using CommonExt;
using FuncMethodCmd.CommandFlow;
using FuncMethodCmd.Tools.ProcessorTools;

namespace FuncMethodCmd
{
    public class TuningCompareTool
    {
        public bool bDummyDataGen;
        protected ThirdPartyTools.DynamicTool MyTool = new ThirdPartyTools.DynamicTool();
        protected FlowClass m_FlowClass;

        public TuningCompareTool(FlowClass _FlowClass)
        {
            m_FlowClass = _FlowClass;
        }

        /// <summary>
        /// The base version does nothing; a derived class can override it.
        /// </summary>
        public virtual void Combine_TuningToHex(StringBuilder strTPLBuffer, List<CommonExt.MultiFirmwareTool_VAR.HEX_CONTENT> APCodeList, List<CommonExt.TuningVariable.XML_DATA> InList, Hex_Processor HexProcess, string outPath)
        {

        }

        public virtual void vbPreTuningDataToSave(ref StringBuilder strTPLBuffer, List<CommonExt.TuningVariable.XML_DATA> lsXML, Hex_Processor InHex_Processor)
        {

        }

        /// <summary>
        /// bOffline is not read here.
        /// </summary>
        public string ParserTPL_Path(Hex_Processor HexProcess, bool bOffline)
        {
            string tStrVersionText = "";
            // V6 images take their version from the tuning version bytes, others from the code
            // version bytes.
            if (HexProcess.DecodeHexInfo.bIsV6)
            {
                HexProcess.DecodeHexInfo.ArrTuningVersion = HexProcess.DecodeHexInfo.ArrTuningVersion.ToArray(); // Original Array
                // Each byte becomes uppercase hex without padding, so bytes {1, 10, 3} give
                // "1.A.3".
                tStrVersionText = string.Join(".", (from x in HexProcess.DecodeHexInfo.ArrTuningVersion select string.Format("{0:X}", x)).ToArray());
            }
            else
            {
                HexProcess.DecodeHexInfo.ArrCodeVersion = HexProcess.DecodeHexInfo.ArrCodeVersion.ToArray(); // Original Array
                tStrVersionText = string.Join(".", (from x in HexProcess.DecodeHexInfo.ArrCodeVersion select string.Format("{0:X}", x)).ToArray());
            }

            string McuName = m_FlowClass.ILIxxxx_To_ILIxxxxS(HexProcess.DecodeHexInfo.McuName);
            string strPath = CommonExt.ITS_Directory.Tool_CurrentDirectory + string.Format("ParaData\\{0}\\v{1}", McuName, tStrVersionText);
            // If the versioned folder is missing, the "old" subfolder is used without checking
            // that it exists.
            if (!Directory.Exists(strPath))
                strPath = CommonExt.ITS_Directory.Tool_CurrentDirectory + string.Format("ParaData\\{0}\\old\\v{1}", McuName, tStrVersionText);
            // For MCU name M and version 1.A.3, this gives "...\ParaData\M\v1.A.3\M_1.A.3_v1.tpl".
            return string.Format("{0}\\{1}_{2}_v1.tpl", strPath, McuName, tStrVersionText);
        }
    }
}
