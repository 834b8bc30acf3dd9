/*
 * Sets up a painting tool for one device by sizing and filling the per-frame state arrays that the
 * inherited PaintTool logic reads and writes. Parameter_Init_API first maps the protocol's
 * X_RES/Y_RES onto the panel size, then rebuilds the finger, pen, key and performance arrays, each
 * with fresh entries. The old/new dictionaries are refilled last so they point at the arrays just
 * built. GetPanelInfo_Resolution reads back the same protocol resolution that the mapping step
 * uses.
 */
using System.Linq;
using System.Drawing;
using static CommonExt.MultiPaintTool_VAR;
using FuncMethodCmd.CommandFlow;

namespace FuncMethodCmd.V6
{
    /// <summary>
    /// A V6 variant of PaintTool that overrides only parameter setup and resolution lookup.
    /// </summary>
    public class PaintingTool_V6 : PaintTool
    {
        /// <summary>
        /// Holds the device index passed to the constructor, which also goes to the base.
        /// </summary>
        int m_iDev;

        public PaintingTool_V6(int inIndex, FlowClass _FlowClass)
            : base(inIndex, _FlowClass)
        {
            m_iDev = inIndex;
            m_FlowClass = _FlowClass;//還是要保留，因為我們有時候還是會用到
        }

        /// <summary>
        /// Always returns true; a zero width or height skips only the resolution mapping, and every
        /// array is still rebuilt.
        /// </summary>
        public override bool Parameter_Init_API(Size PanelSize)
        {
            #region 為了映射手勢的解析度，因此先進行判斷，來源是protocol給出的解析度，目標就是整個Panel各大控制軸的數值

            // Mapping needs a non-zero target size, so a panel not yet laid out leaves the mapping
            // as it was.
            if (PanelSize.Width != 0 && PanelSize.Height != 0)
            {
                MappingResolution(PanelSize, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.X_RES, m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.Y_RES);
            }


            // Seed value, built as (false, 0), for every gesture key slot filled below.
            stuTouchKey StuKey_Temp = new stuTouchKey(false, 0);


            #endregion

            #region 主要Finger與IDLE專用的參數初始化

            //主要Finger
            m_Paint_LocalVar.VarPaint_Multi.iChangeFlag = new int[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];

            m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old = new FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            // The array created on the line above only sets the length; Select puts a new
            // FingerStatus in every slot so no element is left null. For example, iMaxTouchPoint =
            // 10 gives 10 separate instances.
            m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old = m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old.Select(x => x = new FingerStatus()).ToArray();
            m_Paint_LocalVar.VarPaint_Multi.stuFinger_New = new FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            m_Paint_LocalVar.VarPaint_Multi.stuFinger_New = m_Paint_LocalVar.VarPaint_Multi.stuFinger_New.Select(x => x = new FingerStatus()).ToArray();

            m_Paint_LocalVar.VarPaint_Multi.stuFinger2_Old = new FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            // Takes its length from stuFinger_Old but builds new instances, so the second set
            // shares no elements with the first.
            m_Paint_LocalVar.VarPaint_Multi.stuFinger2_Old = m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old.Select(x => x = new FingerStatus()).ToArray();
            m_Paint_LocalVar.VarPaint_Multi.stuFinger2_New = new FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            m_Paint_LocalVar.VarPaint_Multi.stuFinger2_New = m_Paint_LocalVar.VarPaint_Multi.stuFinger_New.Select(x => x = new FingerStatus()).ToArray();

            //字典
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_Old.Clear();
            // Both dictionaries are cleared before Add because Dictionary.Add throws on a
            // duplicate key, and that would happen when init runs a second time.
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_New.Clear();

            //字典添加值
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_Old.Add(CommonExt.enPaintingCount.FingerMax, m_Paint_LocalVar.VarPaint_Multi.stuFinger_Old);
            // The dictionary stores references to the arrays just built. If one of those arrays is
            // reassigned later without re-adding it, the entry still points at the old array.
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_Old.Add(CommonExt.enPaintingCount.FingerMin, m_Paint_LocalVar.VarPaint_Multi.stuFinger2_Old);
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_New.Add(CommonExt.enPaintingCount.FingerMax, m_Paint_LocalVar.VarPaint_Multi.stuFinger_New);
            m_Paint_LocalVar.VarPaint_Multi.dicFinger_New.Add(CommonExt.enPaintingCount.FingerMin, m_Paint_LocalVar.VarPaint_Multi.stuFinger2_New);


            //存存舊腳
            m_Paint_LocalVar.VarPaint_Multi.Finger_History = new FingerStatus[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            // History for fingers is sized by touch points, like the other finger arrays.
            m_Paint_LocalVar.VarPaint_Multi.Finger_History = m_Paint_LocalVar.VarPaint_Multi.Finger_History.Select(x => x = new FingerStatus()).ToArray();

            #endregion

            #region 主要Stylus與IDLE專用的參數初始化

            //Note. 下面初始化為陣列的概念
            m_Paint_LocalVar.VarPaint_Multi.stuPen_New = new PenStatus[m_Paint_LocalVar.VarPaint_Multi.iMaxSupportPen];
            // Pen arrays are sized by iMaxSupportPen, not by touch points. With iMaxSupportPen = 2
            // and iMaxTouchPoint = 10, each pen array holds 2 entries and each finger array holds
            // 10.
            m_Paint_LocalVar.VarPaint_Multi.stuPen_New = m_Paint_LocalVar.VarPaint_Multi.stuPen_New.Select(x => x = new PenStatus()).ToArray();

            m_Paint_LocalVar.VarPaint_Multi.stuPen_Old = new PenStatus[m_Paint_LocalVar.VarPaint_Multi.iMaxSupportPen];
            m_Paint_LocalVar.VarPaint_Multi.stuPen_Old = m_Paint_LocalVar.VarPaint_Multi.stuPen_Old.Select(x => x = new PenStatus()).ToArray();



            m_Paint_LocalVar.VarPaint_Multi.stuPen2_New = new PenStatus[m_Paint_LocalVar.VarPaint_Multi.iMaxSupportPen];
            // Length comes from stuPen_New, and each element is a new PenStatus.
            m_Paint_LocalVar.VarPaint_Multi.stuPen2_New = m_Paint_LocalVar.VarPaint_Multi.stuPen_New.Select(x => x = new PenStatus()).ToArray();

            m_Paint_LocalVar.VarPaint_Multi.stuPen2_Old = new PenStatus[m_Paint_LocalVar.VarPaint_Multi.iMaxSupportPen];
            m_Paint_LocalVar.VarPaint_Multi.stuPen2_Old = m_Paint_LocalVar.VarPaint_Multi.stuPen_Old.Select(x => x = new PenStatus()).ToArray();




           
            //字典
            m_Paint_LocalVar.VarPaint_Multi.dicPen_Old.Clear();
            m_Paint_LocalVar.VarPaint_Multi.dicPen_New.Clear();
            //字典添加值
            m_Paint_LocalVar.VarPaint_Multi.dicPen_Old.Add(CommonExt.enPaintingCount.FingerMax, m_Paint_LocalVar.VarPaint_Multi.stuPen_Old);
            // The pen dictionaries reuse the FingerMax and FingerMin keys to choose between the
            // first and second pen sets.
            m_Paint_LocalVar.VarPaint_Multi.dicPen_Old.Add(CommonExt.enPaintingCount.FingerMin, m_Paint_LocalVar.VarPaint_Multi.stuPen2_Old);
            m_Paint_LocalVar.VarPaint_Multi.dicPen_New.Add(CommonExt.enPaintingCount.FingerMax, m_Paint_LocalVar.VarPaint_Multi.stuPen_New);
            m_Paint_LocalVar.VarPaint_Multi.dicPen_New.Add(CommonExt.enPaintingCount.FingerMin, m_Paint_LocalVar.VarPaint_Multi.stuPen2_New);

            #endregion

            #region 主要GestureKey與IDLE專用的參數初始化

            m_Paint_LocalVar.VarPaint_Multi.strKey_Old = new stuTouchKey[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts];
            // Replaces the array from the line above with iKeyAmounts copies of StuKey_Temp; with
            // zero keys, the result is an empty array.
            m_Paint_LocalVar.VarPaint_Multi.strKey_Old = Enumerable.Repeat(StuKey_Temp, m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();
            m_Paint_LocalVar.VarPaint_Multi.strKey_New = new stuTouchKey[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts];
            m_Paint_LocalVar.VarPaint_Multi.strKey_New = Enumerable.Repeat(StuKey_Temp, m_Paint_LocalVar.Var_Multi.DevPanelInfo.iKeyAmounts).ToArray();

            #endregion

            #region 性能評估參數與IDLE專用的參數初始化

            // One Performance entry for each touch point, replacing the null slots left by the
            // allocation.
            m_Paint_LocalVar.VarPaint_Multi.performance = new Performance[m_Paint_LocalVar.Var_Multi.DevPanelInfo.iMaxTouchPoint];
            m_Paint_LocalVar.VarPaint_Multi.performance = m_Paint_LocalVar.VarPaint_Multi.performance.Select(x => x = new Performance()).ToArray();

            #endregion

            return true;
        }

        /// <summary>
        /// 取得Panel Resolution
        /// </summary>
        public override bool GetPanelInfo_Resolution(out double Res_X, out double Res_Y)
        {
            // Returns the resolution from m_FlowClass, the same source passed to
            // MappingResolution, and always reports success.
            Res_X = m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.X_RES;
            Res_Y = m_FlowClass.LocalVariable.Var_Multi.DevPanelInfo.Y_RES;

            return true;
        }
    }
}
