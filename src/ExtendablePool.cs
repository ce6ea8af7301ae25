/// <summary>
/// Declares a generic class over T that has no members.
/// </summary>
public class ExtendablePool<T> { }
