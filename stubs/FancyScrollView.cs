// Stand-in for the FancyScrollView library's base class (its other files are in src/FancyScrollView):
// makes a cell from the cell prefab under the container for each item, hands each cell the context,
// its index and its data, and places the cells for a scroll position.
using System.Collections.Generic;
using UnityEngine;

namespace FancyScrollView
{
    public abstract class FancyScrollView<TData, TContext> : MonoBehaviour where TContext : class, new()
    {
        [SerializeField] protected Transform cellContainer;
        protected abstract GameObject CellPrefab { get; }
        protected TContext Context { get; } = new TContext();
        protected IList<TData> ItemsSource { get; set; } = new List<TData>();
        protected readonly List<FancyScrollViewCell<TData, TContext>> pool = new List<FancyScrollViewCell<TData, TContext>>();
        protected float currentPosition;

        protected virtual void UpdateContents(IList<TData> itemsSource)
        {
            ItemsSource = itemsSource;
            while (pool.Count < itemsSource.Count)
            {
                var cell = Instantiate(CellPrefab, cellContainer).GetComponent<FancyScrollViewCell<TData, TContext>>();
                cell.SetContext(Context);
                pool.Add(cell);
            }
            for (int i = 0; i < pool.Count; i++)
            {
                pool[i].SetVisible(i < itemsSource.Count);
                if (i >= itemsSource.Count) continue;
                pool[i].DataIndex = i;
                pool[i].UpdateContent(itemsSource[i]);
            }
            UpdatePosition(currentPosition);
        }

        /// <summary>Cell i sits at i - position: the selected cell at 0.</summary>
        protected void UpdatePosition(float position)
        {
            currentPosition = position;
            for (int i = 0; i < ItemsSource.Count && i < pool.Count; i++) pool[i].UpdatePosition(i - position);
        }
    }
}
