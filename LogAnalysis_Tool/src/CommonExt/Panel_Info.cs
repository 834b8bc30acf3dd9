using System;
using System.Collections.Generic;

namespace CommonExt
{
    /// <summary>
    /// Panel資訊包含IC的版本號、MCU支援、KeyType、發數設定
    /// </summary>
    public class Panel_Info
    {
        /// <summary>
        /// KEY訊息
        /// </summary>
        public Key_Prototype g_KeyInfo;

        #region ---不同Panel，共同擁有的資訊---
        /// <summary>
        /// KEY訊息，版本號，Sensing Line等資訊
        /// </summary>
        public List<int> KernelVer;
        public List<int> CoreVersion;
        public List<int> FirmwareVer;
        public List<int> TuningVersion;
        public List<string> VerifyCode;

        /// <summary>
        /// 決定要抓MPP/USI/其他類型筆資料
        /// </summary>
        public int iReportFormatV6;

        /// <summary>
        /// Multiple Panel部分
        /// </summary>
        public int iDieNum = 1;

        /// <summary>
        /// Module抓到的資料
        /// </summary>
        public List<int> ModuleName;
        #endregion

        #region ---MC+SC特化/以Polling看來---
        /// <summary>
        /// Sensing Point(須乘以發數才是Sensing側長)，遠大於Sensing Line
        /// </summary>
        public int iAA_X;

        /// <summary>
        /// Sensing Point(須乘以發數才是Sensing側長)，遠大於Sensing Line
        /// </summary>
        public int iAA_Y;

        /// <summary>
        /// 紀錄多少筆mutual data
        /// </summary>
        public int iAA_Mutual_Points;

        /// <summary>
        /// This counts the self channels on the X side. iSelf_Channel_Y holds the Y side.
        /// </summary>
        public int iSelf_Channel_X;  //記錄多少self channel

        /// <summary>
        /// 紀錄多少self channel
        /// </summary>
        public int iSelf_Channel_Y;
        public int iKeyAmounts;     //記錄total key 數

        /// <summary>
        /// Single/Dual CDC，切換何種Processing
        /// </summary>
        public object CDC_Type;

        /// <summary>
        /// 最大觸控點數
        /// </summary>
        public int iMaxTouchPoint = 10;

        #endregion
        /// <summary>
        /// IC數量
        /// </summary>
        public int iIC_Counts = 1;

        /// <summary>
        /// 決定要抓HID /eFW 哪一筆資料
        /// </summary>
        public int MCU;
        /// <summary>
        /// These resolution fields default to 0 until assigned.
        /// </summary>
        public double X_RES, Y_RES;

        /// <summary>
        /// 決定要抓USI/WGP/MPP
        /// </summary>
        public Pen_CDC_Format.enPenType SupportPenType;

        /// <summary>
        /// 建構子
        /// </summary>
        public Panel_Info()
        {
            // The version and module lists start empty, not null. VerifyCode is not created here
            // and stays null until assigned.
            KernelVer = new List<int>();
            FirmwareVer = new List<int>();
            CoreVersion = new List<int>();
            TuningVersion = new List<int>();
            // MCU starts at 0.
            MCU = 0;
            ModuleName = new List<int>();
        }
    }
}
