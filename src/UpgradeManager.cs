/// <summary>
/// What a furniture's upgrade gives: more coins for its activities, or shorter waits at it.
/// </summary>
public class UpgradeManager : Singleton<UpgradeManager>
{
    public enum TYPE
    {
        None,
        Coins,
        Less_Time
    }

    public int m_Coins_Added = 5;
    public float m_Time_Multiplicator = 0.5f;
}
