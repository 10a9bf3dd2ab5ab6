/*
 * Sets a sprite renderer's width to show a health fraction, using the full size captured in Awake
 * as the reference.
 */
using UnityEngine;

public class WarHpSlider : MonoBehaviour
{
    // 血量前景
    public SpriteRenderer m_hpFgRenderer;

    // 前景进度条长度
    private Vector2 _maxSize = new Vector2(0.8f, 0.04f);

    public void Awake()
    {
        _maxSize = m_hpFgRenderer.size;
    }

    /// <summary>
    /// 设置比例
    /// </summary>
    public void SetScale(float scale)
    {
        // Clamped to 0..1. For example, 0.5 halves the full width, and 1.3 gives the full width.
        scale = Mathf.Max(0, scale);
        scale = Mathf.Min(1, scale);

        Vector2 newSize = _maxSize;
        newSize.x *= scale;

        m_hpFgRenderer.size = newSize;
    }

    public void Init()
    {
        m_hpFgRenderer.size = _maxSize;
    }

    
}
