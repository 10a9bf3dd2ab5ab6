/*
 * Waits up to 20 seconds for another hero to answer this player's challenge. Init takes the target
 * hero's instance id, shows the hero's name and the countdown, and subscribes to the replied
 * event, which Exit removes. The window closes when that hero replies, when the countdown ends, or
 * when the player cancels. Cancelling also sends a cancel request.
 */
using UnityEngine;
using UnityEngine.UI;
using UFramework;

public class WindowChallengeWait: WindowBase {
    public Text m_contentText;
    public Text m_timerText;

    private float _timer;
    private ulong _heroInsId;

    public override bool Init(params object[] parms)
    {
        // Reset first so a failed parameter check keeps no id from an earlier opening.
        _heroInsId = 0;

        if (parms.Length == 0 || !(parms[0] is ulong))
        {
            MyDebug.LogError(string.Format("打开窗口[{0}]时, 第一个参数必须是目标实例ID", m_name));
            return false;
        }

        ulong heroInsId = (ulong)parms[0];
        _heroInsId = heroInsId;
        WorldManager world = Kernel<WorldManager>.Instance();
        if (world == null)
        {
            return false;
        }

        Map map = world.map;
        if (map == null)
        {
            return false;
        }

        Hero h = map.GetEntity<Hero>(heroInsId);
        if (h == null)
        {
            MyDebug.LogError(string.Format("打开窗口[{0}]时,找不到对应的被挑战英雄[{1}]", m_name, heroInsId));
            return false;
        }

        if (m_contentText != null)
        {
            m_contentText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400006), h.entityName.Trim("\0".ToCharArray()));
        }
        // A fixed 20 second wait, unlike the reply window, which counts down from an end time it
        // is given.
        _timer = 20f;
        
        if (m_timerText.text != null)
        {
            m_timerText.text = string.Format("({0})", (int)_timer);
        }

        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        if (networkMng != null)
        {
            networkMng.OnChallengeReplyed += OnChallengeReqReplyed;
        }

        return base.Init(parms);
    }

    // 关闭窗口时调用
    public override void Exit()
    {
        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        if (networkMng != null)
        {
            networkMng.OnChallengeReplyed -= OnChallengeReqReplyed;
        }

        base.Exit();
    }

    public void OnClickCancleChallenge()
    {
        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        if (networkMng != null && _heroInsId != 0)
        {
            networkMng.SendCancleHeroChallengeReq(_heroInsId);
        }

        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }

    // 对方回复了挑战请求
    private void OnChallengeReqReplyed(ulong heroInsId, bool agreed)
    {
        // Replies about other heroes are ignored; agreement and refusal both just close this
        // window.
        if (_heroInsId == heroInsId)
        {
            Kernel<UIManager>.Instance().CloseWindow(m_name);
        }
    }

    void Update()
    {
        if (_timer > 0)
        {
            _timer -= Time.deltaTime;
            // Clamped to 0 so Update stops counting after the close call.
            if (_timer <= 0)
            {
                _timer = 0;
                // 关闭窗口
                Kernel<UIManager>.Instance().CloseWindow(m_name);
            }
            else if (m_timerText != null)
            {
                // The shown number is the whole seconds left, truncated; e.g. 4.7 shows (4).
                m_timerText.text = string.Format("({0})", (int)_timer);
            }
        }
    }
}
