/*
 * NPC map sprite that checks each frame whether the master is within 0.7 units and raises the
 * static OnMasterEnterNpc. This happens in auto-mission mode when this NPC matches the mission's
 * tracking NPC, and on arrival after a click armed through SetActive.
 */
using UnityEngine;
using System;

public class NpcSprite : MapSprite
{
	public static Action<NPC> OnMasterEnterNpc = null;
	bool IsEntered;
	bool IsActiveAction;
	public NpcSprite():base()
	{
	}

	private bool EnterRange()
	{
		return Vector2.Distance(GetPosition(), Map.master.GetPosition()) <= 0.7f ;
	}
	/// <summary>
	/// NPCs ignore direction changes and keep facing as they are.
	/// </summary>
	public override WorldSprite SetDirection(DirectionType dirTp)
	{
		return this;
	}

	protected override void Update()
	{
		base.Update();

		bool IsEnter = EnterRange();

		// Checked every frame while in range: a completed mission matches its finish NPC, an open
		// one its accept NPC, and a zero id matches neither.
		if (Map.master.IsAutoMissonId != 0 && IsEnter)
		{
			Entity ety = Kernel<WorldManager>.Instance().map.GetEntity(entityID);
			if (ety is NPC)
			{
				NPC entNpc = ety as NPC;

                Mission task = Map.master.GetTask.GetMission(Map.master.IsAutoMissonId);
                if(task == null)
                {
                    return ;
                }
                if (task.IsComplete == true)
                {
                    //工具人的任务交付
					if (task.GetConf.FinishTrackingNpcId != 0
						&& task.GetConf.FinishTrackingNpcId == entNpc.Npcconf.ID)
                    {
                        Map.master.StopAutoPathfinding();
                        OnMasterEnterNpc(entNpc);
                    }
                }else
                {
                    //工具人的可接取任务
					if (task.GetConf.TrackingNpcId != 0
						&& task.GetConf.TrackingNpcId == entNpc.Npcconf.ID)
                    {
                        Map.master.StopAutoPathfinding();
                        OnMasterEnterNpc(entNpc);
                    }
                }
			}
		}

		// Runs when the in-range state changes or a click is armed. Leaving range resets the state
		// and disarms the click.
		if (IsEntered != IsEnter || IsActiveAction)
		{
			if (IsEntered && IsEntered != IsEnter)
			{
				IsEntered = IsEnter;
				IsActiveAction = false;
				return;
			}
			IsEntered = IsEnter;
			// Fires only when this NPC is the master's click target and the click is armed. The
			// arm is consumed even when no handler is set.
			if(Map.master.clickTarget != null && 
			   IsEntered && 
			   Map.master.clickTarget.instanceId == entityID && 
			   IsActiveAction)
            {
				IsActiveAction = false;
				if( OnMasterEnterNpc != null)
				{
                    Map.master.clickTarget = null;
					Entity ety = Kernel<WorldManager>.Instance().map.GetEntity(entityID);
					if(ety is NPC)
					{
						Map.master.StopActiveMove();
                        Map.master.clickTarget = null;
                        OnMasterEnterNpc(ety as NPC);
					}else
					{
						MyDebug.LogError("这个不是NPC");
					}
				}
			}
		}

	}


	/// <summary>
	/// Arms the click trigger. It is consumed once the master is in range with this NPC as the
	/// click target, or cancelled when the master leaves range.
	/// </summary>
	public void SetActive()
	{
		IsActiveAction = true;
	}

}
