using System;
using UnityEngine;

/// <summary>
/// The lives that playing a mission costs (playerSettings.Lifes). Below the MaxLifes setting one life comes back
/// each secondsToGainLife seconds: NextDateGainLive is when the next one does.
/// </summary>
public class LivesManager : MonoBehaviorSingleton<LivesManager>
{
	public float secondsToGainLife = 1800f;

	public bool canPlay
	{
		get { return MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.Lifes > 0; }
	}

	void Update()
	{
		if (!MonoBehaviorSingleton<PlayerAccount>.IsAvailable() || !MonoBehaviorSingleton<PlayerAccount>.Instance.IsReady)
			return;

		PlayerAccountSettings settings = MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings;
		int gained = 0;
		while (settings.Lifes + gained < MaxLifes && DateTime.Now >= settings.NextDateGainLive)
		{
			gained++;
			settings.NextDateGainLive = settings.NextDateGainLive.AddSeconds(secondsToGainLife);
		}
		if (gained > 0)
		{
			settings.Lifes += gained;
			MonoBehaviorSingleton<PlayerAccount>.Instance.Save();
		}
	}

	/// <summary>
	/// Uses a life; when the lives were full the wait for the next one starts now.
	/// </summary>
	public void LifeConsumed()
	{
		PlayerAccountSettings settings = MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings;
		if (settings.Lifes >= MaxLifes)
			settings.NextDateGainLive = DateTime.Now.AddSeconds(secondsToGainLife);
		settings.Lifes--;
		MonoBehaviorSingleton<PlayerAccount>.Instance.Save();
	}

	public void AddLife(int n)
	{
		MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.Lifes += n;
		MonoBehaviorSingleton<PlayerAccount>.Instance.Save();
	}

	private int MaxLifes
	{
		get { return MasterList<SettingsMasterList, SettingEntry>.Instance.GetEntryById("MaxLifes").IntValue; }
	}
}
