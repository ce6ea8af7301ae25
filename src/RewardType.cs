/*
 * Reward kinds; HardCash is zero and is therefore the default value.
 */
using UnityEngine;

public enum RewardType
{
	HardCash,
	Life
}
