/*
 * Shows a floating health-change number on a TextMesh, plays its animation clip, and once playback
 * stops hands the object back to the war pool, or destroys it if no pool exists. Play is the entry
 * point, and LateUpdate polls for the end of playback only while the _isPlaying flag set by Play
 * is on.
 */
using UnityEngine;

public class HpFloating : MonoBehaviour
{
    private bool _isPlaying = false;
    public TextMesh mHpText;
    public Animation mAnimation;
    public AnimationClip animationClip;

    void Awake()
    {
        if (mHpText != null)
        {
            // Puts the text on the "Pop" sorting layer, so it is ordered with that layer rather
            // than the default one.
            mHpText.GetComponent<MeshRenderer>().sortingLayerName = "Pop";
        }
        _isPlaying = false;
    }

    void SetText(int hpChange)
    {
        if (mHpText != null)
        {
            string num = hpChange.ToString();
            if (hpChange < 0)
            {
                // Negative changes show their plain magnitude, e.g. -25 becomes "25".
                mHpText.text = Mathf.Abs(hpChange).ToString();
            }
            else
            {
                // Zero and positive values take this branch: each digit's character code is raised
                // by 10, so "12" (codes 49, 50) becomes codes 59, 60, the text ";<".
                string strResult = string.Empty;
                for (int i = 0; i < num.Length; i++)
                {
                    strResult += System.Text.Encoding.ASCII.GetString(new byte[] { (byte)(num[i] + 10) });
                }
                mHpText.text = strResult;
            }
        }
    }

    public void Play(int hpChange)
    {
        SetText(hpChange);
        if (mAnimation != null)
        {
            mAnimation.Play(animationClip.name, PlayMode.StopAll);
        }
        _isPlaying = true;
    }

    void LateUpdate()
    {
        if (!_isPlaying)
        {
            return;
        }
        if (mAnimation != null && !mAnimation.isPlaying)
        {
            _isPlaying = false;
            if (Kernel<WarPool>.Instance() != null)
            {
                Kernel<WarPool>.Instance().DespawnObj(this.transform);
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }
}
