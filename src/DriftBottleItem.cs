/*
 * Shows the clickable bottle: init finds the Bottle1 animator, hooks the button to open the
 * password window as a sub-window, and shows the bottle. Appear and Disappear set the animator's
 * isAppear flag and record it for GetCurState.
 */
using UnityEngine;
using QWLib;

public class DriftBottleItem : QWMonoBehaviour
{
    private Animator _animator;
    private bool _isAppear;

    protected override void OnInitView()
    {
        base.OnInitView();
        _animator = _transform.FindChild("Bottle1").GetComponent<Animator>();
        transform.GetComponent<QWButton>().onClickFunc = OnClickBottle;
        Appear();
    }

    private void OnClickBottle()
    {
        WindowManager.AddSubWindow<DriftBottlePwdWindow>(true, true, null);
    }

    public void Appear()
    {
        gameObject.SetActive(true);
        _isAppear = true;
        _animator.SetBool("isAppear", true);
    }

    public void Disappear()
    {
        // Only the animator flag and the recorded state change; the object stays active.
        _animator.SetBool("isAppear", false);
        _isAppear = false;
    }

    public bool GetCurState()
    {
        return _isAppear;
    }

    void OnDisable()
    {
        gameObject.SetActive(false);
    }

}
