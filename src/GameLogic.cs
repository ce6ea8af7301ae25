using UnityEngine;

/// <summary>
/// Owns the game logic of the run (tutorial until it is done, then survival), drives it each frame and acts on
/// the state it reports: a loss ends the run, a revive is offered for hard cash.
/// </summary>
public class GameLogic : MonoBehaviorSingleton<GameLogic>
{
    public enum GameMode
    {
        Tutorial,
        Survival,
        /// <summary>
        /// Survival that goes on from where the tutorial ended, without a reset.
        /// </summary>
        SurvivalFromTutorial
    }

    /// <summary>
    /// Hard cash that a revive costs.
    /// </summary>
    public int RevivePrice = 5;
    public GameMode PrevGameMode;

    IGameLogic logic;
    bool reviveOffered;
    bool playerDied;

    protected override void Initialize()
    {
        base.Initialize();
        GameEventDispatcher.AddListener("CharChangeState", OnCharChangeState);
    }

    protected override void Destroy()
    {
        GameEventDispatcher.RemoveListener("CharChangeState", OnCharChangeState);
        base.Destroy();
    }

    void Start()
    {
        SetGameMode(MonoBehaviorSingleton<PlayerAccount>.Instance.playerGameState.isTutorialGamePlayDone ? GameMode.Survival : GameMode.Tutorial);
    }

    /// <summary>
    /// Switches to the logic of the mode and starts it; SurvivalFromTutorial only resumes, so the run goes on.
    /// </summary>
    public void SetGameMode(GameMode mode)
    {
        reviveOffered = false;
        playerDied = false;
        logic = (mode == GameMode.Tutorial) ? (IGameLogic)new TutorialGameLogic() : new SurvivalGameLogic();
        if (mode == GameMode.SurvivalFromTutorial)
            logic.Resume();
        else
            logic.Start();
    }

    void Update()
    {
        if (logic == null)
            return;

        if (playerDied)
        {
            playerDied = false;
            logic.PlayerDead();
        }

        switch (logic.Update())
        {
            case GameLogicState.Lose:
                logic.Lose();
                break;
            case GameLogicState.Revive:
                // Offered once per death; the popup's answer decides.
                if (!reviveOffered)
                {
                    reviveOffered = true;
                    GUI3DPopupManager.Instance.ShowPopup("Revive", OnRevivePopupClose);
                }
                break;
        }
    }

    /// <summary>
    /// OK pays the revive if the hard cash covers it: the character respawns where it fell and the run resumes.
    /// Otherwise the run is lost.
    /// </summary>
    void OnRevivePopupClose(GUI3DPopup popup, PopupResult result)
    {
        reviveOffered = false;
        if (result == PopupResult.OkOption && MonoBehaviorSingleton<PlayerAccount>.Instance.CanPurchaseRevive(RevivePrice))
        {
            CharHelper.GetPlayerCharacter().CharacterStateMachine.ResetChar(false);
            logic.Resume();
        }
        else
        {
            logic.Lose();
        }
    }

    /// <summary>
    /// The character switching to RAGDOLL is its death; the logic hears of it on the next Update, once KillPlayer
    /// has finished with the character.
    /// </summary>
    void OnCharChangeState(object sender, GameEvent e)
    {
        IAction state = ((CharChangeState)e).CurrentState;
        if (state != null && state.GetState() == ActionCode.RAGDOLL)
            playerDied = true;
    }
}
