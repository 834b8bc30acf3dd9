using System;
using System.Collections.Generic;
using System.Linq;
using CommonExt;
using ThirdPartyTools;

namespace FuncMethodCmd
{
    /// <summary>
    /// Base of the sensor test tool.
    /// </summary>
    public class MyTest
    {
    }

    /// <summary>
    /// The members of SensorTestTool that its other parts and the V3/V6 subclasses use and that no
    /// part holds.
    /// </summary>
    public partial class SensorTestTool
    {
        /// <summary>
        /// Reads inFrameCount mutual frames of the CDC type named by inCDC_Type; V3 and V6 read them
        /// with their own commands.
        /// </summary>
        public virtual bool GetRAW_Data(object inCDC_Type, int inFrameCount, ref MultiSenTest_VAR.TestStatus NowTestitem, out double[][,] OutCollectionAllData)
        {
            OutCollectionAllData = new double[0][,];
            return false;
        }

        #region P2P
        /// <summary>
        /// Initial sets up the P2P report page; the test actions run P2PTest_Test, which the V6
        /// tool holds (P2P is registered only above protocol AP_602).
        /// </summary>
        public bool P2PTest_API(params object[] Parameters)
        {
            bool bResult = true;
            FunType _Act = (FunType)Parameters[0];
            switch (_Act)
            {
                case FunType.Initial:
                    bResult &= P2PTest_Init();
                    break;
                case FunType.Real_Test:
                case FunType.ReTest:
                case FunType.ReplayLog:
                    if (_Act == FunType.Real_Test) StaticVar.LogWrite(ConsoleLogType.Test, "\r\n************Sensor Test - P2P_Test************\r\n");
                    bResult &= P2PTest_Test(Parameters);
                    break;
            }
            return bResult;
        }

        private bool P2PTest_Init()
        {
            MultiSenTest_VAR.TestStatus NowTestitem = ArrTestResult[TestItemNameDefine.enP2PTest];
            NowTestitem.Spec_UI_PageName = Judgement.ReturnTestName(TestItemNameDefine.enP2PTest);
            NowTestitem.iResultCnts = 1;
            NowTestitem.ReportPageName = new string[] { TestItemNameDefine.enP2PTest.ToString() };
            NowTestitem.RowHeaderName = new string[NowTestitem.iResultCnts][];
            NowTestitem.DT_ReportArr = new System.Data.DataTable[] { new System.Data.DataTable() };
            NowTestitem.IsReportNull = Enumerable.Repeat(true, NowTestitem.iResultCnts).ToList();
            ArrTestResult[TestItemNameDefine.enP2PTest] = NowTestitem;
            return true;
        }

        public virtual bool P2PTest_Test(params object[] Parameters)
        {
            return false;
        }
        #endregion

        #region LineTest
        /// <summary>
        /// Parameters[2] holds the paint patterns chosen for the line test.
        /// </summary>
        public bool LineTest_API(params object[] Parameters)
        {
            FunType _Act = (FunType)Parameters[0];
            List<enPaintTestPattern> lsPattern = (Parameters.Length > 2 && Parameters[2] is List<enPaintTestPattern>) ? (List<enPaintTestPattern>)Parameters[2] : new List<enPaintTestPattern>();
            if (_Act == FunType.Initial)
                return vbLineTest_Init(lsPattern);
            return vbLineTest_Test(_Act, lsPattern);
        }
        #endregion
    }
}
