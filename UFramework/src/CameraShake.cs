/*
 * Jitters the object's local position around the spot it held at Start. Play sets a radius and a
 * duration. Update then moves the object each frame to a random point inside a sphere of that
 * radius until the duration runs out. Stop, which Update also calls at that point, puts the object
 * back.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class CameraShake : MonoBehaviour {

    private float radio; // 一个值的随机范围
    private float duration; // 生存时间
    private Transform m_transform; // 变换源
    private Vector3 m_initPos = Vector3.zero; // 记录初始位置
    private bool IsUpdate;

    // Use this for initialization
    void Start () {
        m_transform = transform; 
        m_initPos = m_transform.localPosition;

    }

    // Update is called once per frame
    void Update () {

        if (IsUpdate)
        {
            if (duration > 0)
            {
                // The offset is taken from the stored start position rather than the last frame,
                // so the shake never drifts away.
                m_transform.localPosition = m_initPos + UnityEngine.Random.insideUnitSphere * radio;
                duration -= Time.deltaTime;
            }
            else
            {
                duration = 0;
                Stop();
            }
        }
    }

    public void Play(float mradio,float mduration)
    {
        radio = mradio; 
        duration = mduration;
        IsUpdate = true;
    }

    public void Stop()
    {
        if (m_transform != null)
        {
            m_transform.localPosition = m_initPos;
        }
        else {
            transform.localPosition = m_initPos;
        }
        IsUpdate = false;
    }


    void OnDestroy()
    {
        if (m_transform != null)
        {
            m_transform.localPosition = m_initPos;
        }
        else {
			transform.localPosition = m_initPos;
		}
    }
}
