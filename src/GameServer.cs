/// <summary>
/// The game server of the scene: on start it asks for the catalogues it needs. EarthRushServer says which.
/// </summary>
public class GameServer : MonoBehaviorSingleton<GameServer>
{
	protected override void Initialize()
	{
		base.Initialize();
		InitializeMasterLists();
	}

	/// <summary>
	/// Starts the catalogue requests; the base game server needs none.
	/// </summary>
	protected virtual void InitializeMasterLists()
	{
	}

	public virtual void Update()
	{
	}
}
