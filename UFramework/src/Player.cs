/*
 * Another player's hero shown on the map. It is hidden while its Camping flag is set and shown
 * again when the flag clears, whether the change comes from a single flag or from a synced flag
 * word. Clicking its sprite opens the interaction window for that player. Unlike the master, it
 * has no input gating and raises no camping event.
 */
using UnityEngine;
using System.Collections.Generic;
using UFramework;

public class PlayerParam : HeroParam
{
}

public class Player : Hero
{
    public override bool Initialize<T>(EntityParam param)
    {
        if (!base.Initialize<T>(param))
        {
            return false;
        }

        entityType = EntityType.Player;

        UnityEngine.EventSystems.EventTrigger trigger = m_sprite.gameObject.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        if (trigger == null)
        {
            trigger = m_sprite.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        }
        // Old entries are removed so each initialization leaves exactly one click handler on the
        // sprite.
        trigger.triggers.Clear();

        UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> callBack = new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>(OnTouch);
        var entry = new UnityEngine.EventSystems.EventTrigger.Entry();
        entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerClick;
        entry.callback.AddListener(callBack);
        trigger.triggers.Add(entry);

        return true;
    }

    public override bool ResstMyself(EntityParam param)
    {
        if (!base.ResstMyself(param))
        {
            return false;
        }

        entityType = EntityType.Player;

        return true;
    }

    /// <summary>
    /// Adding Camping hides the sprite; other flags only update state in the base class.
    /// </summary>
    public override void AddHeroState(eRoleFlags eflag)
    {
        base.AddHeroState(eflag);
        if (eflag == eRoleFlags.Camping)
        {
            Hide();
        }
    }

    /// <summary>
    /// Removing Camping shows the sprite again.
    /// </summary>
    public override void CancelHeroState(eRoleFlags eflag)
    {
        base.CancelHeroState(eflag);
        if (eflag == eRoleFlags.Camping)
        {
            Show();
        }
    }

    public override void Show()
    {
        base.Show();
        if (m_sprite != null)
        {
            m_sprite.gameObject.SetActive(true);
        }
    }

    public override void Hide()
    {
        base.Hide();
        if (m_sprite != null)
        {
            m_sprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The whole flag word is replaced, so show or hide runs only when the Camping bit actually
    /// flips.
    /// </summary>
    public override void SetHeroState(int flag)
    {
        bool wasCamping = CheckHeroState(eRoleFlags.Camping);
        base.SetHeroState(flag);
        bool camping = CheckHeroState(eRoleFlags.Camping);
        if (wasCamping != camping)
        {
            if (camping)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }
    }

    /// <summary>
    /// Only the Flags property is applied; other properties are ignored.
    /// </summary>
    public void SyncRoleProps(Dictionary<eRoleProps, int> props)
    {
        foreach (KeyValuePair<eRoleProps, int> pair in props)
        {
            eRoleProps prop = pair.Key;
            int value = pair.Value;

            switch (prop)
            {
                case eRoleProps.Flags:
                    SetHeroState(value);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Passes this player to WindowInteractive.
    /// </summary>
    void OnTouch(UnityEngine.EventSystems.BaseEventData data)
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowInteractive", this);
    }
}
