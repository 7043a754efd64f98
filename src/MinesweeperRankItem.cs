/*
 * Shows one entry of the shared minesweeper rank list, picked by the public index field. It
 * redraws on a detail event and on a notice event whose type is RankNotice. Each redraw reads the
 * head picture, coin and nickname from MinesweeperRank at that index. If the list is too short for
 * this index, the content object is hidden instead.
 */
using QWData;
using UnityEngine;
using UnityEngine.UI;
using QWLib;

public class MinesweeperRankItem : QWMonoBehaviour
{
    private Image _headPic;
    private QWText _coin;
    private QWText _nickName;
    private GameObject _gameObject;
    public int index;

    protected override void OnInitView()
    {
        base.OnInitView();
        _headPic = _transform.FindChild<Image>("GameObject/Head/CustomHead");
        _coin = _transform.FindChild<QWText>("GameObject/QWText");
        _nickName = _transform.FindChild<QWText>("GameObject/Name");
        _gameObject = _transform.FindChildObj("GameObject");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Minesweeper.RecvOpActiNotice, RecvOpActiNotice);
        Register(Event_Minesweeper.RecvOpActiDetial, RecvOpActiDetial);
    }

    private void RecvOpActiNotice(int nEvent, object param)
    {
        MineswweperNoticeType type = (MineswweperNoticeType)param;
        // Other notice types are ignored, leaving the display unchanged.
        if (type == MineswweperNoticeType.RankNotice)
        {
            // Example: with three ranked entries, items with index 3 or more hide, and indexes 0
            // to 2 show.
            if (DataModule<DataMinesweeper>.Instance.MinesweeperRank.Count <= index)
            {
                _gameObject.SetActive(false);
                return;
            }
            _gameObject.SetActive(true);
            _headPic.SetHeadPic(DataModule<DataMinesweeper>.Instance.MinesweeperRank[index].HeadPic);
            // The coin is formatted in the short form of FormateMoneyType.
            _coin.text = GlobalTool.formateMoney(DataModule<DataMinesweeper>.Instance.MinesweeperRank[index].Coin, GlobalTool.FormateMoneyType.TypeChinessForShort);
            _nickName.text = DataModule<DataMinesweeper>.Instance.MinesweeperRank[index].NickName;
        }
    }


    private void RecvOpActiDetial(int nEvent, object param)
    {
        // Same hide-or-fill steps as the notice handler, but run for every detail event without
        // checking the parameter.
        if (DataModule<DataMinesweeper>.Instance.MinesweeperRank.Count <= index)
        {
            _gameObject.SetActive(false);
            return;
        }
        
        _gameObject.SetActive(true);
        _headPic.SetHeadPic(DataModule<DataMinesweeper>.Instance.MinesweeperRank[index].HeadPic);
        _coin.text = GlobalTool.formateMoney(DataModule<DataMinesweeper>.Instance.MinesweeperRank[index].Coin, GlobalTool.FormateMoneyType.TypeChinessForShort);
        _nickName.text = DataModule<DataMinesweeper>.Instance.MinesweeperRank[index].NickName;
    }
}
