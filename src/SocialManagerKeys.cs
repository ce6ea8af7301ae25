/// <summary>
/// Social manager keys.
/// </summary>
public struct SocialManagerKeys
{
	/// <summary>
	/// Because this is a struct, copies carry both keys. A default instance has both keys null.
	/// </summary>
	public string androidKey;
	public string iosKey;
}
