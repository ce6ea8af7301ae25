/// <summary>
/// Yes is the first member, so default(PopupResult) is Yes and not Cancel.
/// </summary>
public enum PopupResult
{
	Yes,
	No,
	Cancel,
	Error,
	Button1,
	OkOption
}
