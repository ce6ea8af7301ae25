// SKELETON (temporary): compile-only declarations of the screens area; each is replaced by its real class and deleted from here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUI3DText : MonoBehaviour
{
    public Color color;
    public string uniqueId;
    public string customXML;
    public void SetTags(params object[] tags) => throw new NotImplementedException();
    public void RefreshText() => throw new NotImplementedException();
}

public class GUI3DLocalization
{
    public static GUI3DLocalization Instance => throw new NotImplementedException();
    public event Action<string> RefreshLanguageEvent;
    public string GetText(string section, string id, string fallback) => throw new NotImplementedException();
}

public class GUI3DPopup : MonoBehaviour
{
    public void Close(PopupResult result, bool b) => throw new NotImplementedException();
}

public class GUI3DPopupManager
{
    public static GUI3DPopupManager Instance => throw new NotImplementedException();
    public void ShowPopup(string name, Action<GUI3DPopup, PopupResult> callback = null) => throw new NotImplementedException();
    public void ShowPopup(string name, string text, string title, object a = null, Action<GUI3DPopup, PopupResult> callback = null, object b = null) => throw new NotImplementedException();
}

public class GUI3D : MonoBehaviour { }

public class GUI3DScreenParameters { }

public class GUI3DScreenWithParameters<T> : GUI3D where T : GUI3DScreenParameters
{
    protected virtual void OnGui3DInit(T parameters = null) => throw new NotImplementedException();
}

public class GUI3DManager : MonoBehaviorSingleton<GUI3DManager>
{
    public void ExecuteTransition(string name) => throw new NotImplementedException();
    public void ExecuteTransition(string name, GUI3DScreenParameters parameters) => throw new NotImplementedException();
    public GUI3D GetActiveGUI(string name) => throw new NotImplementedException();
}

public class ScreenParameters : GUI3DScreenParameters
{
    public ScreenParameters(ScreenMode mode) => throw new NotImplementedException();
    public ScreenParameters(ScreenMode mode, string id) => throw new NotImplementedException();
}

public class GUI3DOnTransitionEndEvent { }

public class GUI3DGenericTransition : MonoBehaviour
{
    public event Action<GUI3DOnTransitionEndEvent> TransitionEndEvent;
    public void Reset() => throw new NotImplementedException();
    public void StartIntroTransition() => throw new NotImplementedException();
}

public class GUI3DLayout : MonoBehaviour
{
    public void LoadFromLayout(string name) => throw new NotImplementedException();
}

public class ShopScreen : MonoBehaviour
{
    public void UnfoldSection(int section) => throw new NotImplementedException();
}

public class UIScrollToSelection : MonoBehaviour
{
    public event Action Finished;
    public void SelectGameObject(GameObject go, int index, float time) => throw new NotImplementedException();
}

public class ButtonBehavior : MonoBehaviour
{
    protected virtual void OnClick() => throw new NotImplementedException();
}

public enum FlowStates { PlayFirstMission, BoostTutorialStart }

public class TutorialContext : MonoBehaviour
{
    public virtual void Start() => throw new NotImplementedException();
    public virtual void DeactivateButtons(FlowStates state) => throw new NotImplementedException();
    protected void ManageBtns(Button active, Button[] others) => throw new NotImplementedException();
}

public class FlowTutorialManager : MonoBehaviorSingleton<FlowTutorialManager>
{
    public void Check() => throw new NotImplementedException();
}

public class RewardsPanel : MonoBehaviour
{
    public void SetRewards(MissionReward reward, string text, bool done, int id) => throw new NotImplementedException();
}

public class AddBoostBtn : MonoBehaviour
{
    public void InitBtn(IBoostButtons owner) => throw new NotImplementedException();
}

public class Card : MonoBehaviour
{
    public void SetData(CharacterProgress character, ScreenMode mode, bool b) => throw new NotImplementedException();
    public void MainQuest(bool done, int level) => throw new NotImplementedException();
    public void SideQuest(int jalbetiaId) => throw new NotImplementedException();
    public void NormalLayout() => throw new NotImplementedException();
}

public class OscillateRotation : MonoBehaviour
{
    public float amplitudeEuler;
    public float rotationVelocity;
}

public class OscillatePosition : MonoBehaviour { }

public class CharacterDetails : MonoBehaviour
{
    public void LeveledUp() => throw new NotImplementedException();
}

public enum TextureType { MissionList, CollectablesIcon }

public class TextureManager : MonoBehaviorSingleton<TextureManager>
{
    public Texture GetTextureByName(string name, TextureType type) => throw new NotImplementedException();
}

public class LivesManager : MonoBehaviorSingleton<LivesManager>
{
    public bool canPlay;
    public void LifeConsumed() => throw new NotImplementedException();
    public void AddLife(int n) => throw new NotImplementedException();
}

public abstract class PriorityEvaluatorBase
{
    public abstract bool Evaluate();
}

public class IncentivesManager : MonoBehaviorSingleton<IncentivesManager>
{
    public void AddIncentive(PriorityEvaluatorBase evaluator, string popup, Action<GUI3DPopup, PopupResult> callback) => throw new NotImplementedException();
}

public class FacebookManager : MonoBehaviorSingleton<FacebookManager>
{
    public bool IsLoggedIn => throw new NotImplementedException();
    public void LogIn() => throw new NotImplementedException();
}

public static class AnalyticsManager
{
    public static void LogEvent(string name, Dictionary<string, object> parameters = null) => throw new NotImplementedException();
    public static void LogScreen(string name) => throw new NotImplementedException();
}
