/// <summary>
/// The sound events that the game asks the audio middleware for.
/// </summary>
public class FabricManagerID
{
    public enum SoundEvent
    {
        NONE,
        io_pl_whislte,
        io_tv_on,
        io_pool_splash
    }
}
