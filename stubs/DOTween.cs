// Stand-in for DOTween: DOMove moves a transform in a straight line to its end over the given
// seconds of game time, updated once a frame after Update.
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            float began = Time.time;
            Host.AddUpdater(() =>
            {
                if (!target)
                {
                    return false;
                }
                float done = duration <= 0 ? 1 : Mathf.Clamp01((Time.time - began) / duration);
                target.position = Vector3.Lerp(start, endValue, done);
                return done < 1;
            });
            return new Tweener();
        }
    }
}
