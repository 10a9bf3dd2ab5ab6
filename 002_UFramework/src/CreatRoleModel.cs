using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class CreatRoleModel : UIModel
{
    public Camera m_Camera;
    public RawImage m_Image;
    private void Awake()
    {
        if (m_Camera.targetTexture == null)
        {
            m_Camera.targetTexture = new RenderTexture((int)m_Image.GetComponent<RectTransform>().sizeDelta.x,
                (int)m_Image.GetComponent<RectTransform>().sizeDelta.y, 0);
            m_Image.texture = m_Camera.targetTexture;
        }
    }
}
