/*
 * Tracks the cooldown of one hero skill whose template is loaded from config by skill id. The
 * timer counts down one step per UpdateCD call, and the skill becomes Ready when it reaches zero.
 * SyncCD and ResetCDAfterUsing set the timer directly and then recompute the state from it. Every
 * timer write reports the value to OnCDChanged, capped at the template CD. Each countdown step,
 * sync or reset also raises the static OnSkillTimerChange with the hero id.
 */
using System;


public class ActiveSkill
{
    public enum StateType
    {
        Ready = 0,
        Colding = 1,
    }
    /// <summary>
    /// Shared by all instances; listeners get the owning hero's instance id, not the timer value.
    /// </summary>
    public static Action<ulong> OnSkillTimerChange;
    /// <summary>
    /// Raised from the Timer setter. It cannot fire during construction because nothing has
    /// subscribed yet.
    /// </summary>
    public Action<int> OnCDChanged;
    int _timer;

    private ActiveSkill() { }

    public ActiveSkill(int skillTID, ulong heroInstanceId)
    {
        Template = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(skillTID);
        HeroInstanceId = heroInstanceId;
        if (Template != null)
        {
            Timer = Template.CD;
            Level = Template.Level;
        }
        else
        {
            Timer = 0;
            Level = 0;
        }

        // A template with CD 0, or a missing template, starts the skill as Ready.
        CurrentState = (Timer == 0) ? (StateType.Ready) : (StateType.Colding);
    }

    public ulong HeroInstanceId
    {
        get; private set;
    }

    public UFramework.CFG_Skill Template
    {
        get; private set;
    }

    public int Timer
    {
        get
        {
            return _timer;
        }
        private set
        {
            _timer = value;
            if (OnCDChanged != null)
            {
                // Caps the reported value at Template.CD. With CD 5, ResetCDAfterUsing stores 6
                // but listeners see 5.
                OnCDChanged(Template != null && _timer > Template.CD ? Template.CD : _timer);
            }
        }
    }

    public int Level
    {
        get; private set;
    }

    public StateType CurrentState
    {
        get; private set;
    }
    

    public void UpdateCD()
    {
        // Ready skills do not tick, and a zero timer is never decremented below zero here.
        if ((CurrentState == StateType.Ready) || (Timer == 0))
        {
            return;
        }

        Timer--;
        if (OnSkillTimerChange != null)
        {
            OnSkillTimerChange(HeroInstanceId);
        }

        // The countdown reaching zero is the only place UpdateCD moves the skill to Ready.
        if (Timer == 0)
        {
            CurrentState = StateType.Ready;
        }
    }

    public void SyncCD(int cd)
    {
        // The externally supplied value is stored as is; the state below follows from it.
        Timer = cd;
        if (OnSkillTimerChange != null)
        {
            OnSkillTimerChange(HeroInstanceId);
        }

        CurrentState = (Timer == 0) ? (StateType.Ready) : (StateType.Colding);
    }

    /// <summary>
    /// 进行释放后重置技能CD
    /// </summary>
    public void ResetCDAfterUsing()
    {
        if (Template != null)
        {
            // CD + 1 means one more UpdateCD call is needed than the CD. With CD 3 the timer is 4,
            // and listeners see 3, 3, 2, 1, 0 before the skill is Ready.
            Timer = Template.CD + 1;
        }
        else
        {
            Timer = 0;
        }
        
        if (OnSkillTimerChange != null)
        {
            OnSkillTimerChange(HeroInstanceId);
        }

        CurrentState = (Timer == 0) ? (StateType.Ready) : (StateType.Colding);
    }

    public int GetSelfBuffTID()
    {
        // Without a template, no buff id is available, so 0 is returned; GetTargetBuffTID does the
        // same.
        if (Template == null)
        {
            return 0;
        }

        return Template.BuffOnMyself;
    }

    public int GetTargetBuffTID()
    {
        if (Template == null)
        {
            return 0;
        }

        return Template.BuffOnTarget;
    }
}
