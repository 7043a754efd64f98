/*
 * Drives a six-die roll animation. Play stores the six results and the stop callback, restarts the
 * object and starts each die's animation. SetRet must come after a successful Play: it hands each
 * die its stored value and arms a short random delay. Update polls that delay once per frame and
 * then stops the Animator, every die and finally the callback.
 */
using System;
using System.Collections.Generic;
using QWLib;
using static QWLib.Utility;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DiceRet : QWMonoBehaviour
{
    private Animator _animator;
    private DiceItem _dice1;
    private DiceItem _dice2;
    private DiceItem _dice3;
    private DiceItem _dice4;
    private DiceItem _dice5;
    private DiceItem _dice6;
    /// <summary>
    /// Filled in Dice1 to Dice6 order, so index i here matches _ret[i] in SetRet.
    /// </summary>
    private List<DiceItem> _dices = new List<DiceItem>(); 
    /// <summary>
    /// Set by SetRet and cleared when the stop fires, so each SetRet leads to exactly one stop in
    /// Update.
    /// </summary>
    private bool _bNeerStop;
    private DateTime _neerStopTime;
    private float _duration = 0.5f;
    private int[] _ret;
    private Action _stopAction;

	protected override void OnInitView()
	{
        base.OnInitView();
        // Starts hidden; Play is what makes it visible.
        _gameObject.SetActive(false);
        _animator = _transform.GetComponent<Animator>();
	    _dice1 = _transform.FindChild<DiceItem>("Dice1");
        _dice2 = _transform.FindChild<DiceItem>("Dice2");
        _dice3 = _transform.FindChild<DiceItem>("Dice3");
        _dice4 = _transform.FindChild<DiceItem>("Dice4");
        _dice5 = _transform.FindChild<DiceItem>("Dice5");
	    _dice6 = _transform.FindChild<DiceItem>("Dice6");
        _dices.Add(_dice1);
        _dices.Add(_dice2);
        _dices.Add(_dice3);
        _dices.Add(_dice4);
        _dices.Add(_dice5);
        _dices.Add(_dice6);
    }
    
    /// <summary>
    /// Reads _ret as stored by the last successful Play, so calling it before any Play has nothing
    /// to index.
    /// </summary>
    public void SetRet()
    {
        for (var i = 0; i < 6; i++)
        {
            _dices[i].SetRet(_ret[i]);
        }
        _bNeerStop = true;
        _neerStopTime = DateTime.Now;
        // A new delay is drawn on each call, e.g. 0.3 means Update stops the dice once TimePassed
        // since _neerStopTime reaches 0.3.
        _duration = UnityEngine.Random.Range(0.0f, 0.5f);
    }

    void Update()
    {
        if (_bNeerStop)
        {
            var time = DateTimeTool.TimePassed(_neerStopTime.Ticks);
            if (_duration <= DateTimeTool.TimePassed(_neerStopTime.Ticks))
            {
                _bNeerStop = false;
                // The Animator and every die are stopped before the callback, so the callback sees
                // the dice already at rest.
                _animator.Stop();
                for (var i = 0; i < 6; i++)
                {
                    _dices[i].Stop();
                }
                if (!_stopAction.IsNullOrDestroyed())
                {
                    _stopAction();
                }
            }
        }
    }
    
    public void Play(int[] ret, Action stopAction = null)
    {
        if (ret.IsNullOrDestroyed())
        {
            QWDebug.Error("error dice ret");
            return;
        }
        // A wrong-length array is only logged; the previous _ret and callback stay in place.
        if (ret.Length != 6)
        {
            QWDebug.Error("error dice ret");
        }
        else
        {
            _ret = ret;
            _stopAction = stopAction;
            // Turning the object off before on makes activation happen again even when it is
            // already visible, so a repeated Play restarts from a fresh enable.
            _gameObject.SetActive(false);
            _gameObject.SetActive(true);
            for (var i = 0; i < 6; i++)
            {
                _dices[i].Play();
            }
        }
    }
}
