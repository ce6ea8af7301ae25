/*
 * Rarity tiers valued zero to three, from Normal through Legendary, in declaration order.
 */
using UnityEngine;
public enum RarityTypes
{
	Normal,
	Rare,
	Epic,
	Legendary
}
