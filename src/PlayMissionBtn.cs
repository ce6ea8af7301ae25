/*
 * On click, logs the story screen event with the current location and mission ids from the
 * player's settings, then moves to the story screen. It makes none of the level, character or
 * lives checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PlayMissionBtn : ButtonBehavior
{
	protected override void OnClick()
	{
		base.OnClick();
		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add("Location", MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.ActualLocationID);
		args.Add("Mission", MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.ActualMissionID);
        AnalyticsManager.LogEvent("TO_STORY_SCREEN", args);
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("toStoryScreen");
	}
	

}
