/*
 * Registers an NPC placed in a map scene. Awake reads its config by template id and either shows
 * its name head at once or, when the config marks it hidden, links its visibility to the master's
 * task progress through a callback. Start then creates the NPC entity in the world map from this
 * scene object. OnDestroy removes the name head and undoes the callback subscription.
 */
using System;
using UnityEngine;

public class NpcInMap : MonoBehaviour
{
    /// <summary>
    /// Template id for the config lookup. It must be set before Awake, because Awake reads it.
    /// </summary>
    public int m_NpcTid;
    public static Action OnMasterExitNpc = null;
    /// <summary>
    /// Awake fills this cache, and Start relies on it being filled. Cfg also loads it on demand if
    /// it is still null.
    /// </summary>
    UFramework.CFG_Npc NpcCfg;
    public DirectionType mtype = DirectionType.L;
    public UFramework.CFG_Npc Cfg
    {
        get
        {
            if (NpcCfg == null)
                NpcCfg = Kernel<ConfigLoaderManager>.Instance().GetNpcConfig(m_NpcTid);

            return NpcCfg;
        }
    }
    public Transform Point;
    /// <summary>
    /// True when config VisibleMode is 1. OnDestroy uses it to know whether Awake subscribed to
    /// task callbacks.
    /// </summary>
    bool IsHide = false;
    /// <summary>
    /// Set while a hidden NPC is shown, so repeated task callbacks don't create the name head
    /// again.
    /// </summary>
    bool IsActiveHideNpc = false;

    void Awake()
    {
        ConfigLoaderManager manager = Kernel<ConfigLoaderManager>.Instance();
        NpcCfg = manager.GetNpcConfig(m_NpcTid);
        IsHide = NpcCfg.VisibleMode == 1 ? true : false;
        if (IsHide)
        {
            // Called once right away so the starting visibility matches the current task state
            // before any callback fires.
            HideNpcCallBack();
            Map.master.GetTask.TaskCallBack += HideNpcCallBack;
        }
        else
        {
            WindowNameHead nameHead = Kernel<UIManager>.Instance().GetWindow<WindowNameHead>("WindowNameHead");
            if (nameHead != null)
                nameHead.CreatNameHead(this);
        }
    }
    /// <summary>
    /// Runs from Awake and on each task callback. When the task allows it, the NPC and its name
    /// head are shown; otherwise the head is removed and the object is deactivated.
    /// </summary>
    void HideNpcCallBack()
    {
        if (Map.master.GetTask.IsShowHideNpc(m_NpcTid))
        {
            if (!IsActiveHideNpc) //prevent repeat creating
            {
                IsActiveHideNpc = true;
                gameObject.SetActive(true);
                WindowNameHead nameHead = Kernel<UIManager>.Instance().GetWindow<WindowNameHead>("WindowNameHead");
                if (nameHead != null)
                    nameHead.CreatNameHead(this);
            }
        }
        else
        {
            IsActiveHideNpc = false;
            WindowNameHead nameHead = Kernel<UIManager>.Instance().GetWindow<WindowNameHead>("WindowNameHead");
            if (nameHead != null)
                nameHead.RemoveNpc(m_NpcTid);
            gameObject.SetActive(false);
        }
    }
    void Start()
    {
        // 创建NPC精灵
        NPCParam param = new NPCParam();
        param.templateID = m_NpcTid;
        param.name = NpcCfg.NpcName;
        param.spriteRes = this.gameObject;
        param.pos = transform.position;
        param.direction = mtype;

        // Start runs after Awake, so NpcCfg is already loaded here. The returned entity is not
        // kept.
        Entity npcEntity = Kernel<WorldManager>.Instance().map.CreateEntity(EntityType.Npc, param);
    }

    void ShowHead() { }

    void OnDestroy()
    {
        if (Kernel<UIManager>.Instance() != null)
        {
            WindowNameHead nameHead = Kernel<UIManager>.Instance().GetWindow<WindowNameHead>("WindowNameHead");
            if (nameHead != null)
                nameHead.RemoveNpc(m_NpcTid);
        }
        // Only hidden NPCs subscribed in Awake, so only they unsubscribe. The null check avoids
        // touching a master that no longer exists.
        if (IsHide && Map.master != null)
        {
            Map.master.GetTask.TaskCallBack -= HideNpcCallBack;
            IsActiveHideNpc = false;
        }
    }
}
