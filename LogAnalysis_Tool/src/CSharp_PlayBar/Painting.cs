/*
 * Declares the information tags for device and recording properties, each giving a human-readable
 * label through DescriptionAttribute.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;

namespace CSharp_PlayBar
{
    public class Painting
    {
        /// <summary>
        /// Labels come from each member's DescriptionAttribute, not from its identifier. No values
        /// are assigned, so member order sets the underlying integers, and inserting a member
        /// shifts the value of every later one.
        /// </summary>
        public enum PAINT_INFO_TAG
        {
            //--> For Self Info 
            [Description("WelroVik Test Studio Utility")]
            PAINT_INFO_TOOL_NAME,
            [Description("IC Type")]
            PAINT_INFO_IC_TYPE,
            [Description("Protocol Type")]
            PAINT_INFO_PTL_TYPE,
            [Description("Protocol Version")]
            PAINT_INFO_PTL_VER,
            [Description("Firmware Version")]
            PAINT_INFO_FW_VER,
            [Description("X resolution")]
            PAINT_INFO_X_RES,
            [Description("Y resolution")]
            PAINT_INFO_Y_RES,
            [Description("X Channel")]
            PAINT_INFO_X_CH,
            [Description("Y Channel")]
            PAINT_INFO_Y_CH,
            [Description("Support Fingers")]
            PAINT_INFO_FINGERS,
            [Description("Sensing Method")]
            CDC_INFO_SENSING_METHOD,
            [Description("Support Touch Keys")]
            PAINT_INFO_SUPPORT_KEY,
            [Description("Support HW Key")]
            PAINT_INFO_SUPPORT_HW_KEY,
            [Description("Key Mode")]
            PAINT_INFO_KEY_MODE,
            [Description("Key Amounts")]
            PAINT_INFO_KEY_SIZE,
            [Description("Pen Type")]
            PAINT_INFO_PEN_TYPE,
            [Description("Touch Report Format")]
            PAINT_INFO_TOUCH_FORMAT,
            [Description("")]
            PAINT_INFO_PEN_FORMAT,
            [Description("Recorded-by")]
            PAINT_INFO_RECORDED_BY,
        };

    }
}
