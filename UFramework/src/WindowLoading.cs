/*
 * Loading bar whose fill is eased from 0 toward 0.95 over 1.5 seconds by a tween and copied to the
 * image each frame.
 */
using DG.Tweening;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class WindowLoading : WindowBase
{
    private float Percentage = 0f;
    public Image Loading;
    /// <summary>
    /// Write-only; lets other code set the fill directly.
    /// </summary>
    public float SetPercentage
    {
        set { Percentage = value; }
    }
    public override bool Init(params object[] parms)
    {
        Percentage = 0f;
        base.Init(parms);
        // Only a single parameter starts the tween, and it must be a boxed bool, which becomes the
        // result.
        if (parms.Length == 1)
        {
            DG.Tweening.DOTween.To(() => this.Percentage, x => this.Percentage = x, 0.95f, 1.5f);
            return (bool)parms[0];
        }
        else
        {
            return false;
        }
    }

    void Update()
    {
        // Copying every frame also picks up values written through SetPercentage.
        Loading.fillAmount = Percentage;
    }
}
