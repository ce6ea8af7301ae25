/// <summary>
/// Enum with type of enemies taht do exsist
/// </summary>
public enum EnemyType
{
    /// <summary>
    /// The regular
    /// </summary>
    Regular,
    /// <summary>
    /// Regular is 0, GoalKepper 1, and so on to Robusto 4. Reordering members renumbers them.
    /// </summary>
    GoalKepper,
    Air,
    Flying,
    Robusto
}
