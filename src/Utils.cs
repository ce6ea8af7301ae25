using UnityEngine;

public static class Utils
{
	/// <summary>
	/// The device's id as the engine reports it.
	/// </summary>
	public static string GetDeviceUniqueId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}
