using System;

/// <summary>
/// Enum: GameServerCommandRegisterDebugInfoWhen.
/// Sample Values: GameServerCommandRegisterDebugInfoWhen.Never, GameServerCommandRegisterDebugInfoWhen.BeforeEnqueue, GameServerCommandRegisterDebugInfoWhen.AfterHandle.
/// </summary>
public enum GameServerCommandRegisterDebugInfoWhen {
    /// <summary>
    /// Never is 0, so an unset field of this type defaults to Never.
    /// </summary>
    Never = 0,
    BeforeEnqueue,
    AfterHandle
}
