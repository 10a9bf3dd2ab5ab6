/*
 * Counts frames over half-second windows of real time and shows the resulting rate as an on-screen
 * label.
 */
using UnityEngine;

public class FPSCounter : Kernel<FPSCounter>
{
    const float fpsMeasurePeriod = 0.5f;
    private int m_FpsAccumulator = 0;
    private float m_FpsNextPeriod = 0;
    private int m_CurrentFps;
    const string display = "{0} FPS";
    private string m_Text;

    public FPSCounter()
    { }

    void Start()
    {
        m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(600, 0, 200, 200), m_Text);
    }

    void Update()
    {
        m_FpsAccumulator++;
        if (Time.realtimeSinceStartup > m_FpsNextPeriod)
        {
            // Frames divided by the window length: 30 frames in 0.5 s gives 60 FPS.
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            // Advancing the deadline by one window, rather than restarting it from now, keeps the
            // windows evenly spaced.
            m_FpsNextPeriod += fpsMeasurePeriod;
            m_Text = string.Format(display, m_CurrentFps);
        }
    }
}
