namespace FuncMethodCmd.Tools
{
    /// <summary>
    /// <para>This is for the new flash sector assignment in V6.</para>
    /// </summary>
    public enum FT_SerieNumber_Shift
    {
        /// <summary>
        /// Byte offsets within the flash sectors listed in FT_SerieNumber.
        /// </summary>
        TRIM_CODE_START     = 34,
        FW_VERSION_START    = 9,
        FT_KGAIN_CODE_START = 336,
        FT_TIME_SLOT_START  = 5,
    }

    public enum FT_SerieNumber
    {
        /// <summary>
        /// The sectors are 4 KB apart, starting at 0x30000.
        /// </summary>
        FLASH_TRIM_CODE_START       = 0x30000,
        FLASF_FW_VERSION_START      = 0x31000,
        FLASF_FT_KGAIN_CODE_START   = 0x32000,
        FLASF_FT_TIME_SLOT_START    = 0x33000,
    }
}
