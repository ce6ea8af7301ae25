/// <summary>
/// Asks for a rating only if the player has neither rated nor opted out, the primary objective is
/// not done, and the current mission id plus one is divisible by four: ids 3, 7, 11 and so on. Id
/// &gt; 0 rules out -1, whose sum is 0.
/// </summary>
public class RateUsEval : PriorityEvaluatorBase
{
    public override bool Evaluate()
    {
        return !MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.RateAppDontAskAgain
            && !MonoBehaviorSingleton<PlayerAccount>.Instance.playerSettings.RatedApp
            && MonoBehaviorSingleton<MissionManager>.Instance.CurrentMission != null
            && MonoBehaviorSingleton<MissionManager>.Instance.CurrentMission.Id > 0
            && (MonoBehaviorSingleton<MissionManager>.Instance.CurrentMission.Id + 1) % 4 == 0
            && !MonoBehaviorSingleton<MissionManager>.Instance.primaryAlreadyDone;
    }
}
