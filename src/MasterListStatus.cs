/// <summary>
/// Version check outcome as an int enum: SameVersion is 0 and NewVersion is 1.
/// </summary>
public enum MasterListStatus:int {
	SameVersion,
	NewVersion
}
