/*
 * Builds 25 mode cells labelled "1" to "25" and focuses the cell for the player's latest unlocked
 * traffic mode. Start registers the selection handler, sends the list and then selects. One second
 * later, Wait sends a newly built, identical list.
 */
using UnityEngine;
using FancyScrollView;
using System.Linq;

namespace FancyScrollView
{
    /// <summary>
    /// Used for traffic modes.
    /// </summary>
    public class ScrollManagerTraffic : MonoBehaviour
    {
        [SerializeField]
        private ScrollViewTraffic scrollView;

        void Start()
        {
            scrollView.OnSelectedIndexChanged (HandleSelectedIndexChanged);

            // Generate datas.
            var list =  Enumerable.Range(0, 25)
                .Select(i => new CellDto { Message = $"{i + 1}" })
                .ToList();

            // Choose the latest level.
            int selected = SaveManager.instance.UnlockedTraffic;

            // Turns the 1-based unlocked value into a 0-based cell index, so 5 becomes 4, the cell
            // labelled "5". Values of 25 or more are clamped to the last index, 24.
            if (selected >= 25)
                selected = 24;
            else
                selected--;
            
            scrollView.UpdateData(list);    // Give data.
            scrollView.UpdateSelection(selected);  // Focus to the latest level.

            // Update cells.
            Invoke("Wait", 1f);
        }

        /// <summary>
        /// Start calls this by name through Invoke, so renaming it stops the delayed call without
        /// any error.
        /// </summary>
        void Wait()
        {
            var list =  Enumerable.Range(0, 25)
                .Select(i => new CellDto { Message = $"{i + 1}" })
                .ToList();

            scrollView.UpdateData(list);
        }

        void HandleSelectedIndexChanged (int index)
        {
        }
    }
}
