/// <summary>
/// One state of the character: it moves the character while it is the current one.
/// </summary>
public interface IAction
{
    void GetIn(params object[] args);
    void GetOut();
    ActionCode GetState();
    void Update(float dt);
    /// <summary>
    /// Whether the action may start now; a switch to it is skipped otherwise.
    /// </summary>
    bool CanGetIn();
}
