using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test starts on an empty scene with its own PlayerPrefs file and a seeded Random,
/// and leaves an empty scene behind.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        Scene.Clear();
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(1);
    }

    /// <summary>Runs frames of dt seconds for the given seconds.</summary>
    protected static void Run(float seconds, float dt = 0.05f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += dt) Host.Step(dt);
    }

    /// <summary>A new game object with the given components, as a scene would hold it.</summary>
    protected static GameObject Make(string name, params Type[] components) => new GameObject(name, components);

    /// <summary>The backend object of a scene, pointed at the given server root.</summary>
    protected static BlackLordInfo Backend(string root)
    {
        var info = Make("BlackLordInfo", typeof(BlackLordInfo)).GetComponent<BlackLordInfo>();
        info.beSelector = BlackLordInfo.BackendSelector.SandboxEnv;
        info.backendAddressRoot = root;
        info.backendAddressSandbox = root + "doi_game";
        return info;
    }

    /// <summary>Boots as the scene would, on the server at root: backend object, game server, then the profile once the server is ready.</summary>
    protected static PlayerAccount Boot(string root)
    {
        Backend(root);
        var server = Make("EarthRushServer", typeof(EarthRushServer)).GetComponent<EarthRushServer>();
        Assert.True(Host.StepUntil(() => server.IsReady, 5f, 0.05f));
        var account = Make("PlayerAccount", typeof(PlayerAccount)).GetComponent<PlayerAccount>();
        Assert.True(Host.StepUntil(() => account.IsReady, 1f, 0.05f));
        return account;
    }

    public virtual void Dispose()
    {
        Scene.Clear();
        if (File.Exists(prefsFile)) File.Delete(prefsFile);
    }
}
