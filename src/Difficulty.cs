/// <summary>
/// Difficulty of a layout; its value is the column of the level weight data (LevelRandomManager).
/// </summary>
public enum Difficulty { Easy, Medium, Hard }
