/*
 * Names thirteen parser settings, each with an explicit integer from 0 to 12 and a Description
 * attribute holding a spaced, readable label.
 */
using System;
using System.ComponentModel;

namespace CommonExt
{
    /// <summary>
    /// Every value is set explicitly, so a new member can be added without shifting the numbers of
    /// the existing ones.
    /// </summary>
    public enum ParserDefine
    {
        [Description("IC Type")]
        IC_Type = 0,
        [Description("Protocol Type")]
        Protocol_Type = 1,
        [Description("Sensing Method")]
        Sensing_Method = 2,
        [Description("Data Format")]
        Data_Format = 3,
        [Description("Over 8 Bits")]
        Over_8_Bits = 4,
        [Description("CDC Type")]
        CDC_Type = 5,
        [Description("MCU Type")]
        MCU_Type = 6,
        [Description("X Channel")]
        X_Channel = 7,
        [Description("Y Channel")]
        Y_Channel = 8,
        [Description("Key Amounts")]
        Key_Amounts = 9,
        [Description("Support HW Key")]
        Support_HW_Key = 10,
        [Description("Key Mode")]
        Key_Mode = 11,
        /// <summary>
        /// Pen_Type is the highest value, 12.
        /// </summary>
        [Description("Pen Type")]
        Pen_Type = 12,
    }
}
