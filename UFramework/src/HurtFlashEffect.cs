/*
 * Hit and death effect of a fighter in the fight window. Flash starts a short hit flash, Die
 * fades the fighter out and calls its action once the fade is over, and Reset ends both, dropping
 * a pending death action. The times run on the frame loop.
 */
using System;
using UnityEngine;

public class HurtFlashEffect : MonoBehaviour
{
    public float flashTime = 0.15f;
    public float dieTime = 0.5f;

    private float m_flashLeft;
    private float m_dieLeft;
    private Action m_dieAction;

    public void Flash()
    {
        m_flashLeft = flashTime;
    }

    public void Die(Action action)
    {
        m_dieLeft = dieTime;
        m_dieAction = action;
    }

    public void Reset()
    {
        m_flashLeft = 0f;
        m_dieLeft = 0f;
        m_dieAction = null;
    }

    void Update()
    {
        if (m_flashLeft > 0f)
            m_flashLeft -= Time.deltaTime;

        if (m_dieAction != null)
        {
            m_dieLeft -= Time.deltaTime;
            if (m_dieLeft <= 0f)
            {
                Action action = m_dieAction;
                m_dieAction = null;
                action();
            }
        }
    }
}
