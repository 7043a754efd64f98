/*
 * Shows the login turntable's VIP bonus table for tiers 0 to 10 and highlights the player's
 * current tier. Prompts start hidden. An account update re-evaluates which tier's prompt shows,
 * and the activity detail event also fills in each tier's bonus percentage.
 */
using QWLib;
using System.Collections.Generic;
using UnityEngine;

public class VipTipsLayout : QWMonoBehaviour
{
    private List<GameObject> _prompts = new List<GameObject>();
    private List<QWText> _vipBonusTexts = new List<QWText>();

    /// 布局
    protected override void OnInitView()
    {
        base.OnInitView();

        // Eleven tiers, Vip0 to Vip10; both handlers use the same bound when they index these
        // lists.
        for (int i = 0; i < 11; ++i)
        {
            GameObject prompt = _transform.FindChildObj("Vip" + i + "/Prompt");
            prompt.SetActive(false);
            _prompts.Add(prompt);
            _vipBonusTexts.Add(_transform.FindChild<QWText>("Vip" + i + "/QWText"));
        }
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Commen.recvUpdateAccountInfo, onAccountInfoChanged);
        Register(Event_LoginTurntableV2.RecvOpActiDetial, OnRecvOpActiDetial);

    }

    private void onAccountInfoChanged(int nEvent, object param)
    {
        for (int i = 0; i < 11; ++i)
        {
            // Only the tier equal to vipLevel shows its prompt; a level outside 0 to 10 leaves
            // every prompt hidden.
            if (i == QWData.DataModule<QWData.DataUser>.Instance.vipLevel)
                _prompts[i].gameObject.SetActive(true);
            else
                _prompts[i].gameObject.SetActive(false);
        }
    }

    private void OnRecvOpActiDetial(int nEvent, object param)
    {
        for (int i = 0; i < 11; ++i)
        {
            // VIPBonus needs at least 11 entries; a value of 5 shows as 5%.
            _vipBonusTexts[i].text = QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.VIPBonus[i] + "%";

            if (i == QWData.DataModule<QWData.DataUser>.Instance.vipLevel)
                _prompts[i].gameObject.SetActive(true);
            else
                _prompts[i].gameObject.SetActive(false);
        }
    }

    protected override void onStart()
    {
        base.onStart();
    }

}
