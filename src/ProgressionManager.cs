/// <summary>
/// The player's progress.
/// </summary>
public class ProgressionManager : Singleton<ProgressionManager>
{
    public int Coins;
}
