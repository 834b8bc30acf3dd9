/*
 * Names eight channel kinds numbered 0 to 7, each with a Description equal to its member name, so
 * EnumTool description lookups return the same text as ToString.
 */
using System.ComponentModel;

namespace GlobeVariable
{
    public enum Enum_CdcName
    {
        [Description("Mutual")]
        Mutual = 0,
        [Description("Self_X")]
        Self_X = 1,
        [Description("Self_Y")]
        Self_Y = 2,
        [Description("Key_X")]
        Key_X = 3,
        [Description("Key_Y")]
        Key_Y = 4,
        [Description("Key_Mutual")]
        Key_Mutual = 5,
        [Description("Pen_X")]
        Pen_X = 6,
        [Description("Pen_Y")]
        Pen_Y = 7,
    }
}
