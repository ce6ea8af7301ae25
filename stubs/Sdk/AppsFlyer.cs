// Stand-in for the vendor attribution SDK: no network; it keeps what it is told and logs it.
using System;

public class AppsFlyer
{
    public static string DevKey { get; private set; }
    public static string AppId { get; private set; }
    /// <summary>The callback object and methods that conversion data would go to.</summary>
    public static string[] ConversionCallbacks { get; private set; }

    public static void init(string devKey) { DevKey = devKey; Console.WriteLine("[attribution SDK] init"); }
    public static void setAppID(string appId) { AppId = appId; Console.WriteLine("[attribution SDK] app id " + appId); }

    public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod)
    {
        ConversionCallbacks = new[] { callbackObject, callbackMethod, callbackFailedMethod };
        Console.WriteLine("[attribution SDK] conversion data to " + callbackObject);
    }
}
