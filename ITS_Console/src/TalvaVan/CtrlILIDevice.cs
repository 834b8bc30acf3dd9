/*
 * Sets up one device slot: stores idx, creates per-device variables and HID access, builds GBV
 * over them, allocates the shared device-info array on first use and sets this slot's UI index to
 * -1, then builds the protocol table and keeps the bridge settings.
 */
using FuncMethodCmd;
using CyveNex;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CommonExt;

namespace TalvaVan
{
    public class CtrlILIDevice : CtrlILIDevice_Base
    {
        public CtrlILIDevice(int idx, ushort[] VID_Table, CommonExt.MultiBridge_VAR _BridgeSettings)
        {
            m_iDev = idx;

            LocalVariable = new CommonExt.NotStaticVar();
            m_HidAPI = new HID_API();

            // Each instance replaces the shared static VID filter, so the last one constructed
            // decides it; 0x222A is added when absent.
            StaticVar.m_VID_Filter = new List<ushort>(VID_Table);

            if (!StaticVar.m_VID_Filter.Contains(0x222A))   //0x222A = 8746
            {
                StaticVar.m_VID_Filter.Add(0x222A);
            }

            m_GBV = new GBV(idx, m_HidAPI, ref LocalVariable);
            LocalVariable.strName = string.Format("Dev_{0}", idx);

            if (StaticVar.lsMain_USBDevInfo == null)
            {
                StaticVar.lsMain_USBDevInfo = new CommonExt.USBHID_DATA[StaticVar.iMaxSupportDev];
            }

            StaticVar.lsMain_USBDevInfo[idx].UI_Idx = -1;

            CreatAutoSelectTable();
            LocalVariable.BriSettings_Var = _BridgeSettings;
        }
    }
}
