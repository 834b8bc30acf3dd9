/*
 * Holds the private delegate, enum and struct types that the settings form shares across its
 * partial class files. The enums give names for channel axes, parts of report folder and file
 * names, painting tree nodes and the path rule, and some values carry Description text. The
 * structs bundle related values for passing around.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using LogAnalysisTool_Lib;
using Sunny.UI;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        #region === delegate ===

        private delegate void delICFuntion(CommonExt.TestItemNameDefine index);
        private delegate void function(CommonExt.MultiSenTest_VAR.TestStatus Page_TestItem);

        #endregion === delegate ===

        #region === enum ===

        private enum _Ch_
        {
            X,
            Y,
            Key
        }

        private enum enReportGroup
        {
            ReportFolder,
            ReportFileName
        }

        private enum enReportFolder
        {
            Time,
            Result
        }

        private enum enReportFileName
        {
            Time,
            Result,
            Barcode
        }

        private enum enPaintingNodeName
        {
            /// <summary>
            /// The Description attribute holds the display text for this value, kept separate from
            /// the identifier.
            /// </summary>
            [Description("Main")]
            Main,
        }

        private enum enReportPathRule
        {
            /// <summary>
            /// The Description text spells the rule with a space, where the identifier needs an
            /// underscore.
            /// </summary>
            [Description("Absolute Path")]
            Absolute_Path,
            [Description("Relative Path")]
            Relative_Path
        }

        #endregion === enum ===

        #region === 結構 ===

        // 對應到Shift更改的CheckBox的Index資訊
        public struct _FlagArg_
        {
            /// <summary>
            /// Assigns both fields, because a struct constructor must set every field before it
            /// returns.
            /// </summary>
            public _FlagArg_(string _Name, int _iRowIndex)
            {
                Name = _Name;
                iRowIndex = _iRowIndex;
            }

            public int iRowIndex;
            public string Name;
        }

        public struct stuPaintingItemGroup
        {
            public List<CommonExt.LineSetting_Rectangle> lsRectLineSetting;
            public List<CommonExt.LineSetting_Cross> lsCrossLineSetting;
            /// <summary>
            /// These fields are references, so copying the struct copies the references only, and
            /// every copy shares the same lists and node.
            /// </summary>
            public TreeNode ItemTreeNode;
        }

        #endregion === 結構 ===
    }
}
