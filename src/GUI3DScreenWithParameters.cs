/// <summary>
/// A screen that takes parameters of type T: OnGui3DInit gets them when the screen is shown, or a new T when the
/// transition gave none.
/// </summary>
public class GUI3DScreenWithParameters<T> : GUI3D where T : GUI3DScreenParameters, new()
{
	public override void Init(GUI3DScreenParameters parameters)
	{
		T typed = parameters as T;
		OnGui3DInit(typed != null ? typed : new T());
	}

	protected virtual void OnGui3DInit(T parameters = null)
	{
	}
}
