/*
 * Displays one notice as a table row. Awake finds the title, time and content children. init fills
 * them from a NoticeItem, resizes the cell to fit the content text, and reports the new height
 * through onCellHeightChanged so the owning table can lay the row out again. Clicking a link in
 * the content opens its URL through BrowersManager.
 */
using QWData;
using System;
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;

public class NoticeItemCell : TableViewCell
{
    /// <summary>
    /// 修改高度
    /// </summary>
    [Serializable]
    public class CellHeightChangedEvent : UnityEngine.Events.UnityEvent<int, float>
    {

    }

    public CellHeightChangedEvent onCellHeightChanged;

    public float defaultHeight;

    private Text _title;
    private Text _time;
    private QWHreText _content;
    private RectTransform _cellTrans;

    private QWData.NoticeItem _data;

    public int rowNumber { get; set; }


    public float height { get; set; }

    private void Awake()
    {
        height = defaultHeight;
        _title = UITools.findChild<Text>(base.transform, "Head/title", false);
        _time = UITools.findChild<Text>(base.transform, "Head/time", false);

        _content = UITools.findChild<QWHreText>(base.transform, "content", false);
        _content.onHrefClick.AddListener(OnHrefClick);

        _cellTrans = base.transform.GetComponent<RectTransform>();
    }

    /// <summary>
    /// 初始化	
    /// </summary>
    /// <param name="data"></param>
    public void init(QWData.NoticeItem data)
    {
        _data = data;
        // A null item leaves the texts, size and height as they were and raises no event.
        if (_data != null)
        {
            _title.text = NGui2UGui.ConvertColor(data.title);
            _content.text = NGui2UGui.ConvertColor(_data.content);
            _time.text = NGui2UGui.ConvertColor(data.time);
            // The height is the fixed part plus the measured text. For example, defaultHeight 80
            // and preferredHeight 120 give 200, which becomes both the rect height and the
            // reported value.
            height = defaultHeight + _content.preferredHeight;
            _cellTrans.sizeDelta = new Vector2(_cellTrans.sizeDelta.x, height);
            onCellHeightChanged.Invoke(rowNumber, height);
        }
    }

    /// <summary>
    /// 打开链接
    /// </summary>
    /// <param name="url"></param>
    private void OnHrefClick(string url)
    {
        QWLib.MonoManagerBase<QWLib.BrowersManager, QWLib.IBrowersManager>.Instance.showByBrowser(url);
    }
}
