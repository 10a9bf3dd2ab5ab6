/*
 * Shows a model camera's output in a RawImage. Awake creates a RenderTexture sized to the image,
 * but only when the camera has no target yet. OnDestroy detaches that texture from both the camera
 * and the image before releasing and destroying it.
 */
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class CreatRoleModel : UIModel
{
    public Camera m_Camera;
    public RawImage m_Image;
    private RenderTexture m_RenderTexture;
    private void Awake()
    {
        if (m_Camera.targetTexture == null)
        {
            // sizeDelta is truncated to whole pixels, and the texture gets no depth buffer (depth
            // 0).
            m_RenderTexture = new RenderTexture((int)m_Image.GetComponent<RectTransform>().sizeDelta.x,
                (int)m_Image.GetComponent<RectTransform>().sizeDelta.y, 0);
            m_Camera.targetTexture = m_RenderTexture;
            m_Image.texture = m_Camera.targetTexture;
        }
    }
    private void OnDestroy()
    {
        // Only the texture created in Awake is released; a target texture assigned some other way
        // is left alone.
        if (m_RenderTexture != null)
        {
            if (m_Camera != null && m_Camera.targetTexture == m_RenderTexture)
                m_Camera.targetTexture = null;
            if (m_Image != null && m_Image.texture == m_RenderTexture)
                m_Image.texture = null;
            m_RenderTexture.Release();
            Destroy(m_RenderTexture);
            m_RenderTexture = null;
        }
    }
}
