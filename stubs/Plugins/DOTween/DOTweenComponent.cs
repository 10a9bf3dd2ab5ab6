// Stand-in for DOTween's DG.Tweening.Core.DOTweenComponent: the hidden object whose Update moves every tween.
using UnityEngine;

namespace DG.Tweening.Core
{
    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
