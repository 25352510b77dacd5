using UnityEngine;
using UnityEngine.UI;

namespace FancyScrollView
{
    /// <summary>
    /// A level's cell: shows its number and starts that level when clicked.
    /// </summary>
    public class Cell : FancyScrollViewCell<CellDto, Context>
    {
        [SerializeField]
        Text message;
        [SerializeField]
        Button button;

        void Start()
        {
            button.onClick.AddListener(() => MainMenu.instance.StartLevel(DataIndex + 1));
        }

        public override void UpdateContent(CellDto itemData)
        {
            message.text = itemData.Message;
        }

        /// <summary>
        /// Places the cell along the list, one cell's width per step; the selected cell, at 0, is centred.
        /// </summary>
        public override void UpdatePosition(float position)
        {
            transform.localPosition = new Vector3(position * ((RectTransform)transform).sizeDelta.x, 0f, 0f);
        }
    }
}
