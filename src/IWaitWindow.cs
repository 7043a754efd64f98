/*
 * Wait dialog shown with a wait time, optional timer or description, and a callback. OnWaitFunc
 * lets that time callback receive a param object.
 */
using UnityEngine;
using System;

public delegate void OnWaitFunc(object param);

public interface IWaitWindow
{
    void show(float waitTime = 0.0f, bool showTime = false, Action timefunc = null);
    void show(string desc, float waitTime = 0, Action timeFunc = null);
    void showWithParam(float waitTime,  bool showTime,  OnWaitFunc timefunc, object param =null);
    void hide();
}
