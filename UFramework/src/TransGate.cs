/*
 * TransGateParam gives every gate a distinct instance id. TransGate initializes as a Ranger, loads
 * its gate config by template id, and attaches a click handler to its sprite. The handler starts a
 * touch move toward the gate on the map master and records the gate as the click target.
 */
using UFramework;
using UnityEngine.EventSystems;

public class TransGateParam : RangerParam
{
    private static ulong count = 0;
    public int templateID;
    public TransGateParam()
    {
        // The high byte 0x05 marks gate ids. The low bits come from a static counter incremented
        // first, so the first id ends in 1.
        instanceId = 0x0500000000000000UL | (++TransGateParam.count);
    }
}
public class TransGate : Ranger
{
    public int Tid;
    public TransGate()
    {


    }
    public CFG_TransferGate TransGateconf { get; private set; }

    public override bool Initialize<T>(EntityParam param)
    {
        if (!base.Initialize<T>(param))
        {
            return false;
        }

        // The param must be a TransGateParam, or the cast throws InvalidCastException.
        Tid = ((TransGateParam)param).templateID;
        entityType = EntityType.TransferGate;
        
        TransGateconf = Kernel<ConfigLoaderManager>.Instance().GetTransfergateConfig(Tid);

        EventTrigger trigger = m_sprite.gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = m_sprite.gameObject.AddComponent<EventTrigger>();
        }

        // Removes every existing entry, so repeated initialization leaves exactly one click
        // handler.
        trigger.triggers.Clear();
        UnityEngine.Events.UnityAction<BaseEventData> touchDown = new UnityEngine.Events.UnityAction<BaseEventData>(OnTouch);
        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.PointerClick;
        entry1.callback.AddListener(touchDown);
        trigger.triggers.Add(entry1);
        return true;
    }

    void OnTouch(BaseEventData data)
    {
        Map.master.StartTouchMove(GetPosition());
        Map.master.clickTarget = this;

            // Only GateSprite bodies get the extra activation.
            if(m_sprite is GateSprite)
            {
            ((GateSprite)m_sprite).SetActive();
        }
    }
}
