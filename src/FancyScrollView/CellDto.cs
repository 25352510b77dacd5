namespace FancyScrollView
{
    /// <summary>
    /// Data of a scroll view cell.
    /// </summary>
    public class CellDto
    {
        /// <summary>
        /// One-based level number as text, shown by the cell.
        /// </summary>
        public string Message;
    }
}
