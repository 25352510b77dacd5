namespace FancyScrollView
{
    /// <summary>
    /// The traffic levels' list.
    /// </summary>
    public class ScrollViewTraffic : ScrollView
    {
    }
}
