namespace FancyScrollView
{
    /// <summary>
    /// State shared by a level list and its cells.
    /// </summary>
    public class Context
    {
        public int SelectedIndex = -1;
    }
}
