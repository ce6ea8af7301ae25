/// <summary>
/// What an achievement counts; the achievements catalogue gives it as a number ("TipoDeObjetivo").
/// </summary>
public enum AchievementsType
{
	/// <summary>
	/// Locations unlocked.
	/// </summary>
	Location
}
