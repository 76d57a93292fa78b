/// <summary>
/// Global static slots; GamePlayHandler assigns itself to _GamePlayHandler during Awake.
/// </summary>
public class Register 
{
    static public MenuScreenManager _MenuScreenManager;
    static public CameraFollow _CameraFollow;
    static public GamePlayHandler _GamePlayHandler;
}
