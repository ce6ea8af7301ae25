/// <summary>
/// The texture sets, each a folder of Resources/Textures.
/// </summary>
public enum TextureType
{
	MissionList,
	CollectablesIcon
}
