/*
 * Splits the total prize number into seven digit slots, NubBack1 to NubBack7, and refreshes them
 * whenever the RecvOpActiDetial event arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using QWData;
using QWLib;

public class PrizePoolWarNumberLayout : QWMonoBehaviour
{
    private List<QWText> _num = new List<QWText>();

    protected override void OnInitView()
    {
        base.OnInitView();
        for (var i = 0; i < 7; i++)
        {
            _num.Add(_transform.FindChild<QWText>("NubBack" + (i + 1) + "/Number"));
        }
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_PrizePoolWar.RecvOpActiDetial, SetPrizeNumber);
    }

    private void SetPrizeNumber(int nEvent, object param)
    {
        var _allPrizeNumber = DataModule<DataPrizePoolWar>.Instance.PrizeNumber.ToString();
        // Only an exact seven-character number is split; 1234567 fills the slots 1 through 7,
        // while 123456 or 12345678 sets every slot to "0".
        if (_allPrizeNumber.Length != 7)
        {
            for (var i = 0; i < 7; i++)
            {
                _num[i].text = "0";
            }
        }
        else
        {
            for (var i = 0; i < 7; i++)
            {
                _num[i].text = _allPrizeNumber[i] + "";
            }
        }
    }

    protected override void onStart()
    {
        base.onStart();
    }
}
