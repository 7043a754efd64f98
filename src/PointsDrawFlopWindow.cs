/*
 * This window times the flop round. On start it hides the close and continue buttons and counts
 * down from ten. If time runs out before anyone picks, it chooses a random card index and sends
 * the same request and FlopCard event that a click would. FlopCard hides the timer and stops the
 * countdown. PlayEnd shows the buttons, marks the round as picked and starts a fresh ten-second
 * countdown, which closes the window when it ends. A failed result closes the window at once.
 */
using QWData;
using QWLib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointsDrawFlopWindow : WindowBase
{
    float s_timeout = 10;
    QWText _time;
    int _status = 0;//0 选择，1已经选择
    QWButton _btnContinue;

    protected override void OnInitView()
    {
        base.OnInitView();

        _time = _window.FindChild<QWText>("Time");
        _btnContinue = _window.FindChild<QWButton>("BtnContinue");
    }

    protected override void AddEventListeners()
    {
        _btnContinue.onClickFunc = onClose;
        base.AddEventListeners();
        Register(Event_PointsDraw.RecvOpActiDo, onRecvOpActiDo);
        Register(Event_PointsDraw.PlayEnd, onPlayEnd);
        Register(Event_PointsDraw.FlopCard, OnFlopCard);
    }

    void onRecvOpActiDo(int nEvent, object param)
    {
        DoResultModel doRes = param as DoResultModel;
        // A zero result means success, which the cards handle; only a failure closes the window.
        if (doRes.Result == 0)
        {
            return;
        }

        onClose();
    }

    void onPlayEnd(int nEvent, object param)
    {                
        _btnContinue.gameObject.SetActive(true);
        _time.gameObject.SetActive(true);
        // The timer is reset because the first countdown may have been stopped partway through.
        s_timeout = 10;
        _status = 1;
        base.StartCoroutine("DoCountDown");
        _time.text = $"{s_timeout}";
        _btnClose.gameObject.SetActive(true);
    }

    void OnFlopCard(int nEvent, object param)
    {
        _time.gameObject.SetActive(false);
        base.StopCoroutine("DoCountDown");
    }

    protected override void onStart()
    {
        base.onStart();
        _btnClose.gameObject.SetActive(false);
        _btnContinue.gameObject.SetActive(false);
        base.StartCoroutine("DoCountDown");
    }

    IEnumerator DoCountDown()
    {
        // The label updates once a second, so starting from 10 the loop ends after ten ticks.
        while (s_timeout > 0)
        {
            yield return new WaitForSeconds(1);
            s_timeout -= 1;
            _time.text = $"{s_timeout}";
        }

        base.StopCoroutine("DoCountDown");
        // Status 0 means nothing was picked, so a card is chosen automatically; status 1, set
        // after PlayEnd, closes the window instead.
        if (_status == 0)
        {
            _time.gameObject.SetActive(false);

            System.Random rd = new System.Random();
            // The upper bound of Next is exclusive, so the index falls in the range 0 to 4.
            int number = rd.Next(0, 5);    //随机一个号码            
            string param = $"{DataModule<DataPointsDraw>.Instance.CurrentGear},{number}";

            QWLib.MonoManagerBase<PointsDrawManager, IPointsDrawManager>.Instance.ReqOpActiDo(param);
            QWLib.EventSystem.SendEvent(Event_PointsDraw.FlopCard);

            _status=1;
        }
        else if (_status == 1)
        {
            onClose();
        }
    }

    protected override void onClose()
    {
        base.onClose();
        // Stopping the countdown here keeps it from sending a request or closing the window again
        // after it has closed.
        base.StopCoroutine("DoCountDown");
    }
}
