/*
 * Turns a protocol key string into a protocol and interface choice, then installs the matching
 * decode method and method command object in the shared GBV object. For the none protocol it also
 * builds a plain FlowClass. For V3 and V6 it leaves the flow to MainICFuntion, whose flow
 * constructors take m_Method_CMD, so this method must run first.
 */
using System;
using FuncMethodCmd;
using FuncMethodCmd.CommandFlow;
using FuncMethodCmd.V3;
using FuncMethodCmd.V6;
using CyveNex;
using System.Text.RegularExpressions;

namespace TalvaVan
{
    public class MainPortocol
    {
        public GBV Gbv;
        private CommonExt.NotStaticVar _LocalVariable;
        private Int32 m_iDev = -1;

        public MainPortocol(Int32 inIndex, ref CommonExt.NotStaticVar LocalVariable, ref GBV _GBV)
        {
            #region 初始化全域變數 Star

            m_iDev = inIndex;
            _LocalVariable = LocalVariable;
            Gbv = _GBV;

            #endregion 初始化全域變數 End
        }

        #region Inherited_Method_Star

        /// <summary>
        /// _Para is a CMD key of the AutoSelectTable: "Protocol_" + protocol name + interface name
        /// (Protocol_V6Hid, Protocol_V3_WIFI, Protocol_DEFDefault). Field 1 names the protocol; the
        /// first three letters of the interface name field 2, the interface description (DEF, HID,
        /// I2C, WIF for WIFI).
        /// </summary>
        public void AssignProtocol(Object _Para)
        {
            // Group 3 is the first three word characters after an optional underscore, so "WIFI"
            // becomes "WIF" and "Default" becomes "Def", which is uppercased next to match the
            // descriptions. A non-string argument throws at the cast.
            Match key = Regex.Match((String)_Para, @"^([^_]+)_(V\d+|DEF)_?(\w{3})");
            String[] strPara = { key.Groups[1].Value, key.Groups[2].Value, key.Groups[3].Value.ToUpper() };

            CommonExt.enPROTOCOL enum_Protocol = CommonExt.enPROTOCOL.none;
            // TryParse overwrites the preset none even on failure, where it stores the
            // enumeration's zero value; its result is not checked.
            Enum.TryParse(strPara[1], out enum_Protocol); // 協議 V3, V6

            CommonExt.DEV_INTERFACE_TYPE enum_Interface = CommonExt.DEV_INTERFACE_TYPE.DEF;
            enum_Interface = ThirdPartyTools.EnumTool.GetValueFromDescription<CommonExt.DEV_INTERFACE_TYPE>(strPara[2]);

            switch (enum_Protocol) // 協議
            {
                case CommonExt.enPROTOCOL.none: // 沒有選擇協議模式
                {
                    // No decoder is installed in this branch, and AssignDECODE_Func is not called.
                    Gbv.Globe_Multi.m_ScriptCore._DecodeMethod = null;
                    Gbv.Globe_Multi.m_Method_CMD = new MethodClass(Gbv.Globe_Multi.m_ScriptCore, enum_Interface, ref _LocalVariable);

                    Gbv.Globe_Multi.m_Flow = new FlowClass(m_iDev, Gbv.Globe_Multi.m_HidAPI, ref Gbv.Globe_Multi.m_Method_CMD);
                }
                    break;

                case CommonExt.enPROTOCOL.V3:
                {
                    Gbv.Globe_Multi.m_ScriptCore._DecodeMethod = new DecodeMethod_V3(ref _LocalVariable);
                    Gbv.Globe_Multi.m_ScriptCore.AssignDECODE_Func();

                    // No flow is created here; MainICFuntion's V3 branch builds it from this
                    // m_Method_CMD, and the V6 case below works the same way.
                    Gbv.Globe_Multi.m_Method_CMD = new FuncMethod_V3(Gbv.Globe_Multi.m_ScriptCore, enum_Interface, ref _LocalVariable);
                }
                    break;

                case CommonExt.enPROTOCOL.V6:
                {
                    Gbv.Globe_Multi.m_ScriptCore._DecodeMethod = new DecodeMethod_V6(ref _LocalVariable);
                    Gbv.Globe_Multi.m_ScriptCore.AssignDECODE_Func();

                    Gbv.Globe_Multi.m_Method_CMD = new FuncMethod_V6(Gbv.Globe_Multi.m_ScriptCore, enum_Interface, ref _LocalVariable);
                }
                    break;
            }
        }

        #endregion Inherited_Method_End
    }
}
