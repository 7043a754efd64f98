/*
 * Shows a four-slot number roller for a catch: playEffect stores the catch in a model, splits
 * score divided by gun level into four digits and places the effect at the catching player's seat,
 * or at the origin for the local user. After 1 second stop puts the digit sprites on the rollers
 * and reveals the gold object, and at 4.05 seconds SendEvent hides the effect and raises EffectEnd
 * with the model. Because stop and SendEvent run from Invoke timers, the digit list and model they
 * read are the ones set by the most recent playEffect call.
 */
using DG.Tweening;
using ICSharpCode.SharpZipLib.Zip;
using QWData;
using QWLib;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GodOfWealthEffect : BaseEffect
{
    private Animator _animator1;
    private Animator _animator2;
    private Animator _animator3;
    private Animator _animator4;

    private Image _pic1;
    private Image _pic2;
    private Image _pic3;
    private Image _pic4;
    private List<int> _number = new List<int>();

    private CatchInfoModel _model;

    private GameObject _gold;

    protected override void onAwake()
    {
        base.onAwake();
        _animator1 = _transform.FindChild<Animator>("Roller/Roller/Nub/Nub1");
        _animator2 = _transform.FindChild<Animator>("Roller/Roller/Nub/Nub2");
        _animator3 = _transform.FindChild<Animator>("Roller/Roller/Nub/Nub3");
        _animator4 = _transform.FindChild<Animator>("Roller/Roller/Nub/Nub4");
        _pic1 = _transform.FindChild<Image>("Roller/Roller/Nub/Nub1/Nub2");
        _pic2 = _transform.FindChild<Image>("Roller/Roller/Nub/Nub2/Nub3");
        _pic3 = _transform.FindChild<Image>("Roller/Roller/Nub/Nub3/Nub4");
        _pic4 = _transform.FindChild<Image>("Roller/Roller/Nub/Nub4/Nub5");
        _gold = _transform.FindChildObj("Gold");
        _gold.SetActive(false);
    }

    public void playEffect(uint uin, int score, int gunLevel, uint fishId)
    {
        _model = new CatchInfoModel();

        _model.uin = uin;
        _model.score = score;
        _model.gunLevel = gunLevel;
        _model.fishId = fishId;

        // The shown value is the multiple of the gun level, e.g. score 1200 with gun level 10
        // gives 120, shown as 0,1,2,0.
        SetNumberList(score / gunLevel);

        if (uin != DataModule<DataUser>.Instance.uin)
        {
            ISeatInfo seat = GameController.getUserSeat(uin);
            // Returning here schedules neither timer, so for a player whose seat is gone no digits
            // are shown and no EffectEnd event is raised.
            if (seat.IsNullOrDestroyed())
            {
                return;
            }
            base.transform.position = seat.bombCoinPoint;
        }
        else
        {
            // The local player's effect is placed at the world origin.
            _transform.position = Vector3.zero;
        }

        base.gameObject.SetActive(true);

        // Cancelling any timers left from an earlier play keeps a stale stop or end event from
        // firing partway through this one.
        if (IsInvoking())
        {
            CancelInvoke();
        }

        Invoke("stop", 1f);

        Invoke("SendEvent", 4.05f);
    }

    private void SendEvent()
    {

        _gold.SetActive(false);
        hide();
        // Listeners get the model from the latest playEffect call, so they can match the event to
        // its catch.
        QWLib.EventSystem.SendEvent(GodOfWealthEffectMgr.Event_GodOfWealth.EffectEnd, _model);
    }

    /// <summary>
    /// Fills _number with thousands, hundreds, tens and ones in that order, padding with leading
    /// zeros, e.g. 56 gives 0,0,5,6 and 1234 gives 1,2,3,4.
    /// </summary>
    private void SetNumberList(int gunLevel)
    {
        _number.Clear();
        int qianNum = 0, baiNum = 0, shiNum = 0, Num = 0;
        if (gunLevel > 999)
        {
            // The thousands slot is not capped, so 12345 gives 12,3,4,5.
            qianNum = gunLevel / 1000;
            baiNum = (gunLevel - qianNum * 1000) / 100;
            shiNum = (gunLevel - qianNum * 1000 - baiNum * 100) / 10;
            Num = gunLevel - qianNum * 1000 - baiNum * 100 - shiNum * 10;
        }
        else if (gunLevel > 99)
        {
            baiNum = gunLevel / 100;
            shiNum = (gunLevel - baiNum * 100) / 10;
            Num = gunLevel - baiNum * 100 - shiNum * 10;
        }
        else if (gunLevel > 9)
        {
            shiNum = gunLevel / 10;
            Num = gunLevel - shiNum * 10;
        }
        else
        {
            Num = gunLevel;
        }
        _number.Add(qianNum);
        _number.Add(baiNum);
        _number.Add(shiNum);
        _number.Add(Num);
    }

    /// <summary>
    /// Carries the catch details as the payload of the EffectEnd event.
    /// </summary>
    public class CatchInfoModel
    {
        public uint uin { get; set; }
        public int score { get; set; }
        public int gunLevel { get; set; }
        public uint fishId { get; set; }

    }

    private void stop()
    {
        // Each slot gets the sprite named after its digit, e.g. digit 7 selects
        // "GodWealth_Number7", then its animator state is set to 2.
        ImageEx.setPic(_pic1, "Atlas/GodOfWealthNum/GodOfWealthNum", string.Format("GodWealth_Number{0}", _number[0]));
        _animator1.SetInteger("state", 2);
        ImageEx.setPic(_pic2, "Atlas/GodOfWealthNum/GodOfWealthNum", string.Format("GodWealth_Number{0}", _number[1]));
        _animator2.SetInteger("state", 2);
        ImageEx.setPic(_pic3, "Atlas/GodOfWealthNum/GodOfWealthNum", string.Format("GodWealth_Number{0}", _number[2]));
        _animator3.SetInteger("state", 2);
        ImageEx.setPic(_pic4, "Atlas/GodOfWealthNum/GodOfWealthNum", string.Format("GodWealth_Number{0}", _number[3]));
        _animator4.SetInteger("state", 2);
        _gold.SetActive(true);
    }

}
