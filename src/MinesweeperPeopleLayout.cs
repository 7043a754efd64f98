/*
 * Binds four receiver seats and shares their positions. At init it finds the children
 * MinesweeperPeopleItem1 to 4 and stores each world position in the shared PlayerPositonList. When
 * envelope removal starts, it fills the seats from ReceiveList.
 */
using System.Collections.Generic;
using QWLib;
using QWData;
using UnityEngine;

public class MinesweeperPeopleLayout : QWMonoBehaviour {
    List<MinesweeperPeopleItem> _peopleList = new List<MinesweeperPeopleItem>();
    protected override void OnInitView()
    {
        base.OnInitView();
        // Cleared first so the list holds exactly these four positions, with index i matching seat
        // i+1.
        DataModule<DataMinesweeper>.Instance.PlayerPositonList.Clear();
        for (uint i = 0; i < 4; i++)
        {
            MinesweeperPeopleItem item = _transform.FindChild<MinesweeperPeopleItem>("MinesweeperPeopleItem" + (i + 1));
            DataModule<DataMinesweeper>.Instance.PlayerPositonList.Add(item.transform.position);
            _peopleList.Add(item);
        }
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Minesweeper.OnRemoveRedEnvelopeUIStart, OnRemoveRedEnvelopeUIStart);
        Register(Event_Minesweeper.OnRemoveRedEnvelopeUIEnd, OnRemoveRedEnvelopeUIEnd);
    }

    private void OnRemoveRedEnvelopeUIStart(int nEvent, object param)
    {
        // Expects ReceiveList to hold at least four entries.
        for (int i = 0; i < 4; i++)
        {
            _peopleList[i].SetData(DataModule<DataMinesweeper>.Instance.ReceiveList[i]);
        }
    }

    private void OnRemoveRedEnvelopeUIEnd(int nEvent, object param)
    {

    }
}
