/// <summary>
/// Serializable tag data: an id string and an array of parent tag strings.
/// </summary>
[System.Serializable]
public class ItemTag
{
    public string id;
    public string[] parentTags;
}
