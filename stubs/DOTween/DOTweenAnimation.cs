// Stand-in for DOTween's DOTweenAnimation component (DG.Tweening): tweens its own transform's local position
// or rotation to endValueV3 over duration seconds, linearly. loops -1 plays to the end and back forever from the
// start; otherwise it plays once on DOPlay and then invokes onComplete. The settings are scene data.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { LocalMove, LocalRotate }

        public AnimationType animationType;
        public Vector3 endValueV3;
        public float duration = 1;
        public int loops = 1;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();

        bool playing, begun;
        float elapsed;
        Vector3 fromPosition;
        Quaternion fromRotation;

        void Start()
        {
            if (autoPlay) DOPlay();
        }

        public void DOPlay()
        {
            if (!begun)
            {
                begun = true;
                fromPosition = transform.localPosition;
                fromRotation = transform.localRotation;
            }
            playing = true;
        }

        public void DOPause() => playing = false;

        void Update()
        {
            if (!playing) return;
            elapsed += Time.deltaTime;
            float p = elapsed / duration;
            if (loops < 0) p = p % 2 > 1 ? 2 - p % 2 : p % 2;
            Apply(Mathf.Clamp01(p));
            if (loops >= 0 && p >= 1)
            {
                playing = false;
                onComplete.Invoke();
            }
        }

        void Apply(float p)
        {
            if (animationType == AnimationType.LocalMove)
            {
                transform.localPosition = Vector3.Lerp(fromPosition, endValueV3, p);
                return;
            }
            Quaternion a = fromRotation, b = Quaternion.Euler(endValueV3.x, endValueV3.y, endValueV3.z);
            var q = new Quaternion(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p, a.w + (b.w - a.w) * p);
            float n = Mathf.Pow(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w, 0.5f);
            transform.localRotation = new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }
}
