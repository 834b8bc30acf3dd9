/*
 * Prepares the V3 finger paint tool's per-panel state before drawing. Parameter_Init_API maps the
 * paint canvas onto the panel's X/Y resolution when a canvas size is known. It then reallocates
 * the per-touch-point and per-key buffers to the panel's iMaxTouchPoint and iKeyAmounts and
 * rebuilds the two finger dictionaries that point at those buffers. GetPanelInfo_Resolution
 * reports the same X_RES and Y_RES, and both methods always return true.
 */
using CommonExt;
using FuncMethodCmd.CommandFlow;
using System;
using System.Linq;
using System.Drawing;

namespace FuncMethodCmd.V3
{
    public class PaintingTool_V3 : PaintTool
    {
        /// <summary>
        /// Device index handed in by the constructor.
        /// </summary>
        int m_iDev;

        public PaintingTool_V3(int inIndex, FlowClass _FlowClass)
            : base(inIndex, _FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = _FlowClass;
        }

        public override bool Parameter_Init_API(Size PanelSize)
        {
            // If Loading IC success ,Don't check the size (Paint_X / Paint_Y)
            if (PanelSize.Width != 0 && PanelSize.Height != 0)
            {
                // A zero width or height skips this mapping entirely.
                MappingResolution(PanelSize      // "Finger Paint Tool "Size
                                  , m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.X_RES     // Range X
                                  , m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.Y_RES);   // Range Y
            }

            // Template for every touch key slot, built with false and 0.
            MultiPaintTool_VAR.stuTouchKey tempStruct = new MultiPaintTool_VAR.stuTouchKey(false, 0);

            // memory initial
            m_Paint_LocalVar.VarPaint_Multi.iChangeFlag = new Int32[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];

            // Each finger array is sized to iMaxTouchPoint and every slot is replaced by a newly
            // constructed FingerStatus, so nothing from a previous init is reused.
            m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old = new MultiPaintTool_VAR.FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old = m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old.Select(x => x = new MultiPaintTool_VAR.FingerStatus()).ToArray();

            m_Paint_LocalVar.VarPaint_Multi.stuFinger_New = new MultiPaintTool_VAR.FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            m_Paint_LocalVar.VarPaint_Multi.stuFinger_New = m_Paint_LocalVar.VarPaint_Multi.stuFinger_New.Select(x => x = new MultiPaintTool_VAR.FingerStatus()).ToArray();

            m_Paint_LocalVar.VarPaint_Multi.stuFinger2_Old = new MultiPaintTool_VAR.FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            // The second set is projected from the first set's arrays, which have the same
            // iMaxTouchPoint length, so it gets that length with new elements.
            m_Paint_LocalVar.VarPaint_Multi.stuFinger2_Old = m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old.Select(x => x = new MultiPaintTool_VAR.FingerStatus()).ToArray();

            m_Paint_LocalVar.VarPaint_Multi.stuFinger2_New = new MultiPaintTool_VAR.FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            m_Paint_LocalVar.VarPaint_Multi.stuFinger2_New = m_Paint_LocalVar.VarPaint_Multi.stuFinger_New.Select(x => x = new MultiPaintTool_VAR.FingerStatus()).ToArray();

            // Clear must come before Add: Dictionary.Add throws on a key already present, so a
            // second init would fail without it.
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_Old.Clear();
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_New.Clear();
            // MutualFirst maps to the first old/new arrays and MutualSecond to the second; the
            // dictionaries hold the same array objects as the named fields.
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_Old.Add(enPaintingCount.MutualFirst, m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old);
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_Old.Add(enPaintingCount.MutualSecond, m_Paint_LocalVar.VarPaint_Multi.stuFinger2_Old);
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_New.Add(enPaintingCount.MutualFirst, m_Paint_LocalVar.VarPaint_Multi.stuFinger_New);
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_New.Add(enPaintingCount.MutualSecond, m_Paint_LocalVar.VarPaint_Multi.stuFinger2_New);

            m_Paint_LocalVar.VarPaint_Multi.Finger_History = new MultiPaintTool_VAR.FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            m_Paint_LocalVar.VarPaint_Multi.Finger_History = m_Paint_LocalVar.VarPaint_Multi.Finger_History.Select(x => x = new MultiPaintTool_VAR.FingerStatus()).ToArray();

            m_Paint_LocalVar.VarPaint_Multi.strKey_Old = new MultiPaintTool_VAR.stuTouchKey[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts];
            // Key arrays are sized by iKeyAmounts, not iMaxTouchPoint, and every entry is filled
            // from tempStruct.
            m_Paint_LocalVar.VarPaint_Multi.strKey_Old = Enumerable.Repeat(tempStruct, m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();

            m_Paint_LocalVar.VarPaint_Multi.strKey_New = new MultiPaintTool_VAR.stuTouchKey[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts];
            m_Paint_LocalVar.VarPaint_Multi.strKey_New = Enumerable.Repeat(tempStruct, m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();

            m_Paint_LocalVar.VarPaint_Multi.performance = new MultiPaintTool_VAR.Performance[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            // Performance slots are rebuilt per touch point the same way as the finger arrays.
            m_Paint_LocalVar.VarPaint_Multi.performance = m_Paint_LocalVar.VarPaint_Multi.performance.Select(x => x = new MultiPaintTool_VAR.Performance()).ToArray();

            return true;
        }

        public override bool GetPanelInfo_Resolution(out double Res_X, out double Res_Y)
        {
            // Resolution comes straight from the panel info; there is no failure path, so the
            // result is always true.
            Res_X = m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.X_RES;
            Res_Y = m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.Y_RES;
            return true;
        }
    }
}
