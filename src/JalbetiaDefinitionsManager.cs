using System;
using System.Collections.Generic;

/// <summary>
/// The characters' definitions, built from the jalbetia catalogue once it has been read.
/// </summary>
public class JalbetiaDefinitionsManager : MonoBehaviorSingleton<JalbetiaDefinitionsManager>
{
	private Dictionary<MessiTypes, JalbetiaDefinition> definitions = new Dictionary<MessiTypes, JalbetiaDefinition>();
	private Dictionary<RarityTypes, List<MessiTypes>> perRarity;
	private int builtFromEntries = -1;

	/// <summary>
	/// The character types of each rarity (every rarity has a list, maybe empty).
	/// </summary>
	public Dictionary<RarityTypes, List<MessiTypes>> messiPerRarity
	{
		get
		{
			Build();
			return perRarity;
		}
	}

	/// <summary>
	/// The definition of a character type; a type the catalogue lacks gets Normal rarity.
	/// </summary>
	public JalbetiaDefinition GetJalbetiaDefinition( int type )
	{
		Build();
		JalbetiaDefinition definition;
		if( definitions.TryGetValue((MessiTypes)type, out definition) )
		{
			return definition;
		}
		definition.jalbetiaType = (MessiTypes)type;
		definition.rarity = RarityTypes.Normal;
		return definition;
	}

	/// <summary>
	/// (Re)builds the tables when the catalogue has changed since the last time.
	/// </summary>
	private void Build()
	{
		List<JalbetiaEntry> entries = JalbetiaMasterList.Instance.Entries;
		if( entries.Count == builtFromEntries )
		{
			return;
		}
		builtFromEntries = entries.Count;
		definitions.Clear();
		perRarity = new Dictionary<RarityTypes, List<MessiTypes>>();
		foreach( RarityTypes rarity in Enum.GetValues(typeof(RarityTypes)) )
		{
			perRarity[rarity] = new List<MessiTypes>();
		}
		foreach( JalbetiaEntry entry in entries )
		{
			JalbetiaDefinition definition;
			definition.jalbetiaType = entry.Type;
			definition.rarity = entry.Rarity;
			definitions[entry.Type] = definition;
			perRarity[entry.Rarity].Add( entry.Type );
		}
	}
}
