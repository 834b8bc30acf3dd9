/*
 * Names four log identifiers whose Description text, such as "IC Sensor ID", can differ from the
 * member name.
 */
using System.ComponentModel;

namespace GlobeVariable
{
    public enum LogID
    {
        [Description("EDID")]
        EDID = 0,
        [Description("IC Sensor ID")]
        SensorID = 1,
        [Description("FWID")]
        FWID = 2,
        [Description("PID")]
        PID = 3,
    }
}
