/*
 * Draws an edge around objects on chosen layers by rendering them twice. In Start, a child camera
 * is created that renders only outlineLayer into its own RenderTexture, one depth step before the
 * main camera. OnRenderImage on the main camera then blits the finished frame through the
 * SRPG/Outline material, passing that texture plus the width and colour. Update keeps the child
 * camera's size, culling mask and depth in step each frame. If the shader is missing or
 * unsupported, Start stops early, no child camera exists, and frames are copied through unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
/// <summary>
/// 描边效果
/// </summary>
public class OutlineEffect : MonoBehaviour
{
    /// <summary>
    /// 描边层
    /// </summary>
    public LayerMask outlineLayer;
    /// <summary>
    /// 描边的宽度
    /// </summary>
    public uint outlineWidth = 2;
    /// <summary>
    /// 描边颜色
    /// </summary>
    public Color outlineColor = new Color(1, 1, 1, 1);

    /// <summary>
    /// 用于储存描边的Mask图片
    /// </summary>
    private RenderTexture m_outlineRT;

    /// <summary>
    /// 后处理描边的材质球
    /// </summary>
    private Material m_material;

    /// <summary>
    /// 只用于绘制描边的摄像机
    /// </summary>
    private Camera m_outlineCam;

    /// <summary>
    /// 主摄像机
    /// </summary>
    private Camera m_mainCam;

    private void Start()
    {
        Shader shader = Shader.Find("SRPG/Outline");
        if (shader == null || shader.isSupported == false)
        {
            return;
        }

        //创建后处理时所使用的材质球
        m_material = new Material(shader);
        // DontSave keeps the runtime material out of saved scenes and out of unused-asset
        // unloading.
        m_material.hideFlags = HideFlags.DontSave;

        //获得作用该脚本的摄像机
        m_mainCam = gameObject.GetComponent<Camera>();
        if (m_mainCam == null)
        {
            Debug.LogError("OutlineEffect 脚本只能挂在摄像机上！");
            return;
        }

        //创建RT
        if (m_outlineRT == null)
        {
            // Matches the size of whatever the main camera draws into, so mask pixels line up with
            // screen pixels.
            int width = m_mainCam.targetTexture == null ? Screen.width : m_mainCam.targetTexture.width;
            int height = m_mainCam.targetTexture == null ? Screen.height : m_mainCam.targetTexture.height;
            m_outlineRT = new RenderTexture(width, height, 24/* 显存缓存 */, RenderTextureFormat.ARGB32);
        }

        //创建Camera
        if (m_outlineCam == null)
        {
            GameObject go = new GameObject("OutlineCamera");
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;

            m_outlineCam = go.AddComponent<Camera>();
            // The child camera is always orthographic, so its view only matches a main camera that
            // is orthographic too.
            m_outlineCam.orthographic = true;
            m_outlineCam.targetTexture = m_outlineRT;
            m_outlineCam.orthographicSize = m_mainCam.orthographicSize;
            // One step lower depth makes the child camera render before the main one, so the mask
            // is ready when OnRenderImage runs.
            m_outlineCam.depth = m_mainCam.depth - 1;
            m_outlineCam.useOcclusionCulling = false;
            m_outlineCam.allowHDR = false;
            m_outlineCam.allowMSAA = false;
            m_outlineCam.cullingMask = outlineLayer;
        }
    }

    /// <summary>
    /// 做同步
    /// </summary>
    private void Update()
    {
        if (m_outlineCam != null)
        {
            if (m_mainCam != null && m_outlineCam.orthographicSize != m_mainCam.orthographicSize)
            {
                m_outlineCam.orthographicSize = m_mainCam.orthographicSize;
            }
            if (m_outlineCam.cullingMask != outlineLayer)
            {
                m_outlineCam.cullingMask = outlineLayer;
            }
            if (m_outlineCam.depth + 1 != m_mainCam.depth)
            {
                m_outlineCam.depth = m_mainCam.depth - 1;
            }
        }
    }

    /// <summary>
    /// Unity2017.3.1f1 (64比特)提示使用 Unity2017 的改变目标渲染方式来完成目标的特效更为高效；
    /// 使用改变目标渲染方式来完成特效，不需要OnRenderImage。
    /// 补充：SetRenderTarget 指定渲染后的RT，不指定的时候，就是渲染到相机所指定的目标纹理中去，之前的话，就像我们想得到渲
    /// 染后的纹理的话，是补要借助一张临时的RenderTexture，然后用Blit(source,dest)的，Blit的第一个参数表示源图像，就是将被
    /// 处理的图像，第二个参数表示目标图像，这个才是经过渲染处理后得到的纹理，或者是RenderTexture。
    /// (CommandBuffer.Blit(source, dist)可以避免使用使用临时的RT)
    /// </summary>
    /// <param name="src"></param>
    /// <param name="dest"></param>
    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (m_material != null)
        {
            //设置描边的宽度
            m_material.SetFloat("_OffsetU", (float)outlineWidth / src.width);
            m_material.SetFloat("_OffsetV", (float)outlineWidth / src.height);
            //设置描边颜色
            m_material.SetColor("_EdgeColor", outlineColor);
            //将二次渲染的贴图传递到后处理材质球进行最后的处理
            m_material.SetTexture("_OutlineTex", m_outlineRT);
            // 进行后处理
            Graphics.Blit(src, dest, m_material);
        }
        else
        {
            // Without the material the frame must still be copied to dest, or the camera's output
            // would be left unfilled.
            Graphics.Blit(src, dest);
        }
    }
}
