/*
 * Builds 90 level cells labelled "1" to "90" and focuses the cell for the player's latest unlocked
 * parking level. Start registers the selection handler, sends the list and then selects. One
 * second later, Wait sends a newly built, identical list.
 */
using UnityEngine;
using FancyScrollView;
using System.Linq;

namespace FancyScrollView
{
    /// <summary>
    /// Used for parking edition levels.
    /// </summary>
    public class ScrollManager : MonoBehaviour
    {
        [SerializeField]
        private ScrollView scrollView;

        void Start()
        {
            scrollView.OnSelectedIndexChanged (HandleSelectedIndexChanged);

            // Generate datas.
            var list =  Enumerable.Range(0, 90)
                .Select(i => new CellDto { Message = $"{i + 1}" })
                .ToList();

            // Choose the latest level.
            int selected = SaveManager.instance.UnlockedParking;

            // Turns the 1-based unlocked level into a 0-based cell index, so 5 becomes 4, the cell
            // labelled "5". Values of 90 or more are clamped to the last index, 89.
            if (selected >= 90)
                selected = 89;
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
            var list =  Enumerable.Range(0, 90)
                .Select(i => new CellDto { Message = $"{i + 1}" })
                .ToList();

            scrollView.UpdateData(list);
        }

        void HandleSelectedIndexChanged (int index)
        {
        }
    }
}
