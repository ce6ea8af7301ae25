using System;

/// <summary>
/// Enum: GameServerCommandResponseStatus.
/// Sample Values: GameServerCommandResponseStatus.Ok, GameServerCommandResponseStatus.Error, GameServerCommandResponseStatus.ServerError.
/// </summary>
public enum GameServerCommandResponseStatus {
    /// <summary>
    /// Ok is 0, so a default status reads as Ok. Error is 1 and ServerError is 2.
    /// </summary>
    Ok = 0,
    Error,
    ServerError
}
