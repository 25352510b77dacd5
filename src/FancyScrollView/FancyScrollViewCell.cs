using UnityEngine;

namespace FancyScrollView
{
    /// <summary>
    /// FancyScrollViewCell base class for null contexts.
    /// </summary>
    /// <typeparam name="TData">Data type</typeparam>
    public abstract class FancyScrollViewCell<TData> : FancyScrollViewCell<TData, FancyScrollViewNullContext>
    {
    }

    /// <summary>
    /// FancyScrollViewCell base class for context.
    /// </summary>
    /// <typeparam name="TData">Data type</typeparam>
    /// <typeparam name="TContext">Context type</typeparam>
    public abstract class FancyScrollViewCell<TData, TContext> : MonoBehaviour where TContext : class
    {
        /// <summary>
        /// Cell element index.
        /// </summary>
        public int DataIndex { get; set; }

        /// <summary>
        /// Gets the visibility of the cell. (Same as `GameObject.activeSelf`)
        /// </summary>
        public virtual bool IsVisible => gameObject.activeSelf;

        /// <summary>
        /// Context.
        /// </summary>
        protected TContext Context { get; private set; }

        /// <summary>
        /// Sets the visibility of the cell. (Same as `GameObject.SetActive`)
        /// </summary>
        /// <param name="visible">The visibility of the cell.</param>
        public virtual void SetVisible(bool visible)
        {
            // If visibility stops meaning activeSelf, override IsVisible and SetVisible together
            // so they agree.
            gameObject.SetActive(visible);
        }

        /// <summary>
        /// Update the content of the cell.
        /// </summary>
        /// <param name="itemData">Data of the cell.</param>
        public virtual void UpdateContent(TData itemData)
        {
        }

        /// <summary>
        /// Update the position of the cell.
        /// </summary>
        /// <param name="position">Normalized position.</param>
        public virtual void UpdatePosition(float position)
        {
        }

        /// <summary>
        /// Sets the context of the cell.
        /// </summary>
        /// <param name="context">Context.</param>
        public virtual void SetContext(TContext context)
        {
            // Context has a private setter, so subclasses can change it only by overriding this
            // method and calling the base.
            Context = context;
        }
    }
}
