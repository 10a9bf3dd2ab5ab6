/*
 * NPC entity loaded from its template config. Clicking its sprite walks the master to the NPC and
 * selects it.
 */
using UnityEngine;
using UFramework;

public class NPCParam : RangerParam
{
    public int templateID;
    /// <summary>
    /// Shared by every NPCParam. It is incremented before use, so the first id has counter part 1.
    /// </summary>
    static ulong count = 0;
    public NPCParam()
    {
        // ORs a fixed high bit onto the counter, so NPC ids sit in their own range: the first is
        // 0x0400000000000000 | 1.
        instanceId = (0x0400000000000000ul | (++count));
    }
}

public class NPC : Ranger
{
    public int Tid;

    public CFG_Npc Npcconf { get; private set; }

    public override bool Initialize<T>(EntityParam param)
    {
        if (!base.Initialize<T>(param))
        {
            return false;
        }

        Tid = (param as NPCParam).templateID;
        entityType = EntityType.Npc;
        Npcconf = Kernel<ConfigLoaderManager>.Instance().GetNpcConfig(Tid);

        UnityEngine.EventSystems.EventTrigger trigger = m_sprite.gameObject.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        if (trigger == null)
        {
            trigger = m_sprite.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        }
        // Clears existing entries so a reused sprite does not accumulate click handlers across
        // initializations.
        trigger.triggers.Clear();

        UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> callBack = new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>(OnTouch);
        var entry = new UnityEngine.EventSystems.EventTrigger.Entry();
        entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerClick;
        entry.callback.AddListener(callBack);
        trigger.triggers.Add(entry);

        return true;
    }

    void OnTouch(UnityEngine.EventSystems.BaseEventData data)
    {
        // Walks the master to this NPC's exact position, when its tile is passable, and marks the
        // NPC as the click target.
        Map.master.StartTouchMove(GetPosition());
        Map.master.clickTarget = this;
        if (m_sprite is NpcSprite)
        {
            (m_sprite as NpcSprite).SetActive();
        }
    }
}
