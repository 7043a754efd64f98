/*
 * Per-cell view state for one backpack item: its model, selection flag and toggle group.
 */
using UnityEngine.UI;
using UnityEngine;

namespace QWData
{
    public class BackpackItemCellModel
    {
        public BackpackItemInfoModel backpackInfoModel;
        public bool isSelected;
        public ToggleGroup toggleGroup;
    }
}
