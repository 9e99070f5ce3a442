// Stand-in for the tweener package's TweenScale and TweenRotation: while enabled each moves its
// value from `from` to `to` over `duration` and stays there.
using UnityEngine;

public abstract class Tweener : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1f;
    float factor;

    void Update()
    {
        factor = duration > 0 ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
        Apply(Vector3.Lerp(from, to, factor));
    }

    public void ResetToBeginning()
    {
        factor = 0;
        Apply(from);
    }

    protected abstract void Apply(Vector3 value);
}

public class TweenScale : Tweener
{
    public TweenScale() { from = to = Vector3.one; }

    protected override void Apply(Vector3 value) => transform.localScale = value;
}

public class TweenRotation : Tweener
{
    protected override void Apply(Vector3 value) => transform.localEulerAngles = value;
}
