namespace FancyScrollView
{
    /// <summary>
    /// The night levels' list.
    /// </summary>
    public class ScrollViewNight : ScrollView
    {
    }
}
