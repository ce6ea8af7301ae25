/// <summary>
/// Contract exposing a single parameterless Refresh call with no return value.
/// </summary>
public interface IBuyBtnRefresh{
    
	void Refresh();
	
}
