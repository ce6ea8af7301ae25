/// <summary>
/// Server error type.
/// </summary>
public enum GameServerErrorType {
    /// <summary>
    /// None is 0, so a default value reads as None. Error, UserIdle and ConnectivityError are 1, 2
    /// and 3.
    /// </summary>
    None = 0,
    Error,
    UserIdle,
    ConnectivityError
}
