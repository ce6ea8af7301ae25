using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the textures of the screens by name from Resources/Textures/&lt;type&gt;, each loaded once.
/// </summary>
public class TextureManager : MonoBehaviorSingleton<TextureManager>
{
	private Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

	/// <summary>
	/// The texture, or null when there is none of that name.
	/// </summary>
	public Texture GetTextureByName(string name, TextureType type)
	{
		string path = "Textures/" + type + "/" + name;
		Texture texture;
		if (!textures.TryGetValue(path, out texture))
		{
			texture = Resources.Load<Texture>(path);
			if (texture == null)
				Debug.LogWarning("Texture " + path + " not found");
			textures[path] = texture;
		}
		return texture;
	}
}
