/*
 * Plays a wave effect that sweeps across the screen whenever the scene changes. onAwake sets the
 * resource path and registers the scene-change callback. That callback calls playEffect, which
 * starts a coroutine to fetch the Wave effect and play it.
 */
using UnityEngine;
using System.Collections;

public class WaveEffectMgr : BaseEffectMgr, IWaveEffectMgr
{ 
#region Member Functions
    /* protected */
    protected override void onAwake()
    {
        base.onAwake();
        _resPath = "GameScene/Wave/"; 
        // register events
        Register(Event_GAME.sceneChange, onChgScene);
    }

    /* public */
    public void playEffect()
    {
        playAsync();
    }
    
    /* private */
    // async
    private void playAsync()
    {
        StartCoroutine(playProc());
    }

    private IEnumerator playProc()
    {
        WaveEffect waveEffect = getEffect<WaveEffect>("Wave");
        
        if(null == waveEffect)
        {
            yield break;                        // !!! no more code !!!
        }
        
        // The wave moves from right of center to left. With a full width of 1280, it starts at x
        // 794 and ends at x -933.
        waveEffect.play(new Vector3(ScreenInfo.Instance.fullWidth/2 + 154, 0, 0),
                        new Vector3((-ScreenInfo.Instance.fullWidth)/2 + -293, 0, 0), null);
        yield return null;
    }

    // sync
    private void playSync()
    {
        // Does the same as playProc, but runs at once within the caller's frame instead of in a
        // coroutine.
        WaveEffect waveEffect = getEffect<WaveEffect>("Wave");
        
        if(null == waveEffect)
        {
            return;                             // !!! no more code !!!
        }
        
        waveEffect.play(new Vector3(ScreenInfo.Instance.fullWidth/2 + 154, 0, 0),
                        new Vector3((-ScreenInfo.Instance.fullWidth)/2 + -293, 0, 0), null);
    }
#endregion

#region callbacks
    /* private */
    private void onChgScene(int id, object param)
    {
        // 在场景改变的时候，激活Wave
        playEffect();
    }
#endregion
}
