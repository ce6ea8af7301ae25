/// <summary>
/// Contract exposing a single parameterless InitCatalogs method with no return value.
/// </summary>
public interface IInitCatalogs{
    
	void InitCatalogs();
	
}
