// The host's part: builds the boot objects that the game's first scene holds, runs frames until the profile
// is ready (or the server's time-out), builds the achievements manager once it is, as the scene that holds it
// would, and prints what the game reached. BACKEND_URL gives the game server stand-in's root address (default
// http://127.0.0.1:8080/); PLAYERPREFS_FILE the save file.
using System;
using UnityEngine;
using UnityEngine.Audio;

public static class Program
{
    public static void Main()
    {
        var root = Environment.GetEnvironmentVariable("BACKEND_URL") ?? "http://127.0.0.1:8080/";

        var backend = new GameObject("BlackLordInfo");
        backend.SetActive(false);
        var info = backend.AddComponent<BlackLordInfo>();
        info.beSelector = BlackLordInfo.BackendSelector.SandboxEnv;
        info.backendAddressRoot = root;
        info.backendAddressSandbox = root + "doi_game";
        backend.SetActive(true);

        new GameObject("GameServer", typeof(EarthRushServer));
        new GameObject("AppsFlyerStartup", typeof(AppsFlyerStartup));
        new GameObject("Incentives", typeof(Incentives));
        var audio = new GameObject("AudioManager");
        audio.SetActive(false);
        audio.AddComponent<AudioManager>().Mixer = new AudioMixer();
        audio.SetActive(true);
        new GameObject("SoundManager", typeof(SoundManager));

        var server = (EarthRushServer)GameServer.Instance;
        Host.StepUntil(() => PlayerAccount.Instance.IsReady, 15f, 1f / 30);
        if (PlayerAccount.Instance.IsReady)
            new GameObject("MessiGamesManager", typeof(MessiGamesManager));

        var account = PlayerAccount.Instance;
        var character = account.GetActualCharacter();
        Console.WriteLine("catalogues loaded: " + (server.IsReady ? "yes" : "no"));
        Console.WriteLine("profile ready:     " + account.IsReady);
        Console.WriteLine("session:           " + account.playerSettings.contSessions);
        Console.WriteLine("lives:             " + account.playerSettings.Lifes);
        Console.WriteLine("soft cash:         " + account.GetWallet().SoftCash);
        Console.WriteLine("hard cash:         " + account.GetWallet().HardCash);
        Console.WriteLine("locations:         " + account.GetLocationsUnlocked());
        Console.WriteLine("character:         " + (character == null ? "none" : (MessiTypes)character.Id + " level " + character.Level));
        Host.Quit();
    }
}
