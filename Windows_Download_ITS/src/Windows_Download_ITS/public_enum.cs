/*
 * Enumerations for actions, build stages, password-check results and message box kinds, each
 * numbered explicitly from zero.
 */
namespace Windows_Download_ITS
{
    #region Enumerations

    enum ITS_Action
    {
        Update          = 0,
        Download        = 1,
    }

    enum ITS_Status
    {
        Release = 0,
        Beta    = 1,
        Test    = 2
    }

    enum PWCheck
    {
        Pass    = 0,
        Fail    = 1,
        Cancel  = 2,
        Retry   = 3,
    }

    /// <summary>
    /// Only this enumeration is public; the others default to internal.
    /// </summary>
    public enum MessageBox_Status
    {
        Check_OK    = 0,
        Warning     = 1,
        Info        = 2,
    }

    #endregion
}
