/*
 * Defines the statuses a button can take, one value per state.
 */
namespace CSharp_PlayBar
{
    /// <summary>
    /// Values count up from zero in the order declared, so Stop is 0 and Next is 6.
    /// </summary>
    public enum ButtonStatus { Stop,Pause,Play,LoadFile,Ready,Previous,Next}
}
