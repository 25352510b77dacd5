/*
 * Hands the level cells to the base list. On selection it records the index in the shared Context,
 * scrolls so that cell sits at position 0, then tells the one registered listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FancyScrollView
{
    /// <summary>
    /// A level list: one cell per level, scrolled to the selected one.
    /// </summary>
    public class ScrollView : FancyScrollView<CellDto, Context>
    {
        [SerializeField]
        GameObject cellPrefab;

        Action<int> onSelectionChanged;

        protected override GameObject CellPrefab => cellPrefab;

        public void OnSelectedIndexChanged(Action<int> callback)
        {
            // Replaces any earlier callback, so only one listener is kept.
            onSelectionChanged = callback;
        }

        public void UpdateData(IList<CellDto> items)
        {
            UpdateContents(items);
        }

        public void UpdateSelection(int index)
        {
            Context.SelectedIndex = index;
            UpdatePosition(index);
            onSelectionChanged?.Invoke(index);
        }
    }
}
