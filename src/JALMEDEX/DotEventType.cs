/*
 * Holds DotEventType: eight event names declared from e_event_clickAgain (0) to e_event_startGame
 * (7).
 */
namespace JALMEDEX
{
    /// <summary>
    /// 打点事件类型
    /// </summary>
    public enum DotEventType
    {
        e_event_clickAgain,
        e_event_clickShare,
        e_event_clickAds,
        e_event_adsComplete,
        e_event_launchGame,
        e_event_enterLog,
        e_event_enterMain,
        e_event_startGame,
    }
}
