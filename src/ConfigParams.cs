/// <summary>
/// The sound settings that SoundManager reads and writes: master, music and effects volumes, 0..1.
/// </summary>
public class ConfigParams
{
    private static ConfigParams instance;

    public static ConfigParams Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConfigParams();
            }
            return instance;
        }
    }

    public float masterVolume = 1f;
    public float musicVolume = 1f;
    public float fxVolume = 1f;
}
