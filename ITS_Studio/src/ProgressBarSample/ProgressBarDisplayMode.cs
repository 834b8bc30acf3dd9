namespace ProgressBarSample
{
    /// <summary>
    /// Set the way of display on progress bar.
    /// </summary>
    public enum ProgressBarDisplayMode
    {
        /// <summary>
        /// Display nothing.
        /// </summary>
        NoText,

        /// <summary>
        /// Display percentage.
        /// </summary>
        Percentage,

        /// <summary>
        /// Display current progress.
        /// </summary>
        CurrProgress,

        /// <summary>
        /// Display custom text.
        /// </summary>
        CustomText,

        /// <summary>
        /// Display custom text and percentage.
        /// </summary>
        TextAndPercentage,

        /// <summary>
        /// Display custom text and current progress.
        /// </summary>
        TextAndCurrProgress
    }
}
