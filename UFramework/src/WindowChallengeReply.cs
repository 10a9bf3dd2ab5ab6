/*
 * Asks the player to accept or refuse a challenge from another hero. Init reads the challenger's
 * instance id from the start of the UnreadInfo bytes and finds that hero on the map. It shows the
 * hero's name and the seconds left until the info's end time, and subscribes to the cancel and
 * reply-result events, which Exit removes again. The window closes itself when the countdown
 * reaches zero, when the challenger cancels, or when the server answers the reply. The agree and
 * reject buttons only send the request.
 */
using UnityEngine;
using UnityEngine.UI;
using UFramework;

public class WindowChallengeReply : WindowBase {
    public Text m_contentText;
    public Text m_timerText;

    private float _timer;
    private UnreadInfo _info;
    private ulong _heroInsId;

    public override bool Init(params object[] parms)
    {
        // Cleared first so an Init that fails at the parameter check keeps no id from an earlier
        // opening, and the buttons then send nothing.
        _info = null;
        _heroInsId = 0;

        if (parms.Length == 0 || !(parms[0] is UnreadInfo))
        {
            MyDebug.LogError(string.Format("打开窗口[{0}]时, 第一个参数必须是目标实例ID", m_name));
            return false;
        }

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
        
        _info = (UnreadInfo)parms[0];
        int offset = 0;
        // The id is the first ulong in the bytes, read from offset 0.
        _heroInsId = ReadData.ReadUlong(_info.m_bytes, ref offset);
        Hero h = map.GetEntity<Hero>(_heroInsId);
        if (h == null)
        {
            MyDebug.LogError(string.Format("打开窗口[{0}]时,找不到对应的被挑战英雄[{1}]", m_name, _heroInsId));
            return false;
        }

        if (m_contentText != null)
        {
            // NUL characters are trimmed from both ends of the name before it is formatted in.
            m_contentText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400007), h.entityName.Trim("\0".ToCharArray()));
        }

        // m_endTime is compared with Time.time, so the countdown is the time remaining; e.g. end
        // 130 at time 110 gives 20 seconds, and an end already passed gives 0.
        _timer = Mathf.Max(_info.m_endTime - Time.time, 0);
        if (m_timerText.text != null)
        {
            m_timerText.text = string.Format("({0})", (int)_timer);
        }

        // Returns before subscribing, so an expired request never hooks the network events.
        if (_timer == 0)
        {
            // 已经到了结束时间还没有弹出窗口,关掉窗口
            return false;
        }

        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        if (networkMng != null)
        {
            networkMng.OnChallengeReqCanceled += OnChallengeReqCancled;
            networkMng.OnChallengeReplyRes += OnChallengeReplyRes;
        }

        return base.Init(parms);
    }

    // 关闭窗口时调用
    public override void Exit()
    {
        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        if (networkMng != null)
        {
            networkMng.OnChallengeReqCanceled -= OnChallengeReqCancled;
            networkMng.OnChallengeReplyRes -= OnChallengeReplyRes;
        }

        base.Exit();
    }

    /// <summary>
    /// 对方取消了挑战
    /// </summary>
    private void OnChallengeReqCancled(ulong insId)
    {
        // Only a cancel from the challenger shown here closes the window.
        if (insId == _heroInsId)
        {
            Kernel<UIManager>.Instance().CloseWindow(m_name);
            MyDebug.Log("玩家取消了切磋请求!");
        }
    }

    /// <summary>
    /// 切磋回复结果的协议处理
    /// </summary>
    /// <param name="bytes"></param>
    private void OnChallengeReplyRes(byte[] bytes)
    {
        int offset = 0;
        int errCode = ReadData.ReadInt(bytes, ref offset);
        // The window closes whether or not the reply succeeded; a non-zero code is only logged.
        if (errCode != 0)
        {
            MyDebug.LogError(string.Format("切磋回复失败!, 错误码[{0}]", (ErrorCode)errCode));
        }

        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }

    public void OnClickAgreeChallenge()
    {
        // 同意
        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        if (networkMng != null && _heroInsId != 0)
        {
            networkMng.SendHeroChallengeReplyReq(_heroInsId, true);
        }
    }

    public void OnClickRejectChallenge()
    {
        // 拒绝
        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        if (networkMng != null && _heroInsId != 0)
        {
            networkMng.SendHeroChallengeReplyReq(_heroInsId, false);
        }
    }

    void Update()
    {
        if (_timer > 0)
        {
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                _timer = 0;
                // 关闭窗口
                Kernel<UIManager>.Instance().CloseWindow(m_name);
            }
            else if (m_timerText != null)
            {
                m_timerText.text = string.Format("({0})", (int)_timer);
            }
        }
    }
}
