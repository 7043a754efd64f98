/*
 * Moves the effect to the given point and starts the first particle system found on itself or a
 * child; playback is skipped when there is none.
 */
using UnityEngine;

public class DiedEffect : BaseEffect {

    private ParticleSystem ps;

    protected override void onAwake()
    {
        ps = transform.GetComponentInChildren<ParticleSystem>();
    }

    public override void play(Vector3 from, uint uin, int score)
    {
        base.play(from, uin, score);
        transform.position = from;
        if (ps != null)
            ps.Play();
    }
}
