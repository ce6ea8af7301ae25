/// <summary>
/// What the player picks up during a run; ScoreManager counts each.
/// </summary>
public enum PickupType
{
	SoftCash
}
