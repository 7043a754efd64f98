/*
 * Bomb burst popup that shows a localized label and the score as text, placed at the world origin.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;


public class BombBurstEffect : BaseEffect
{
    private Text _numberCount;
    private Text description;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();
        _numberCount = UITools.findChild<Text>(transform, "BombBurst/Number/Gold", false);
        description = UITools.findChild<Text>(transform, "BombBurst/Label", false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void play(Vector3 from, uint uin, int score)
    {
        base.play(from, uin, score);
        // The label text is fetched again from LanguageManager on every play.
        setLabel(LanguageManager.getValueEx(11000105));
        _numberCount.text = score.ToString();
        // Set after base.play, so the popup always sits at the world origin whatever from was
        // passed.
        base.transform.position = Vector3.zero;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void setLabel(string text)
    {
        description.text = text;
    }
}
