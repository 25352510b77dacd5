/// <summary>
/// Shape of the JSON that LinkFromWeb reads its link strings from.
/// </summary>
[System.Serializable]
public class Links
{
    public string facebook;
    public string youtube;
    public string instagram;
    public string privacyPolicy;
}
