/// <summary>
/// The state of the game that the other managers read. The game fires the day callbacks.
/// </summary>
public class GameplayManager : Singleton<GameplayManager>
{
    public bool IsGamePaused;
    public bool IsGameStart;
    public System.Action m_CallbackGameEndOfDay;
    public System.Action m_CallbackDayCycle;
    public int m_ActivitiesComplete;
    public int m_CoinsCollected;
}
