using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts: one file per section under Resources/Localization, one "id=text" a line (text may hold {0}
/// tags). A section is read once, on its first use.
/// </summary>
public class GUI3DLocalization
{
	private static GUI3DLocalization instance;

	private Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

	/// <summary>
	/// The screens subscribe to read their texts again when the language changes; this build ships one language.
	/// </summary>
	public event Action<string> RefreshLanguageEvent;

	public static GUI3DLocalization Instance
	{
		get
		{
			if (instance == null)
				instance = new GUI3DLocalization();
			return instance;
		}
	}

	/// <summary>
	/// The text of id in section, or fallback when the section or the id is missing.
	/// </summary>
	public string GetText(string section, string id, string fallback)
	{
		if (string.IsNullOrEmpty(section) || string.IsNullOrEmpty(id))
			return fallback;

		Dictionary<string, string> texts;
		if (!sections.TryGetValue(section, out texts))
		{
			texts = Read(section);
			sections[section] = texts;
		}

		string text;
		return texts.TryGetValue(id, out text) ? text : fallback;
	}

	private static Dictionary<string, string> Read(string section)
	{
		Dictionary<string, string> texts = new Dictionary<string, string>();
		TextAsset file = Resources.Load<TextAsset>("Localization/" + section);
		if (file == null)
		{
			Debug.LogWarning("Localization section " + section + " not found");
			return texts;
		}

		foreach (string line in file.text.Split('\n'))
		{
			int equals = line.IndexOf('=');
			if (equals > 0)
				texts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).TrimEnd('\r');
		}
		return texts;
	}
}
