using UnityEngine;

namespace FancyScrollView
{
    /// <summary>
    /// FancyScrollView base class for null contexts.
    /// </summary>
    /// <typeparam name="TData">Data type</typeparam>
    public abstract class FancyScrollView<TData> : FancyScrollView<TData, FancyScrollViewNullContext>
    {
    }

    /// <summary>
    /// Null context for FancyScrollView.
    /// </summary>
    public sealed class FancyScrollViewNullContext
    {
    }
}
