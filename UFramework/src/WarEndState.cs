/*
 * State entered when a war ends. It reads the result type and the reward from its arguments and
 * opens the settlement window that matches the war type. On a win or perfect result, a PVE war's
 * id is added to the master's passed-war set. If a plot dialogue exists for that war, the story
 * window opens first and receives the settlement callback to run afterwards. Exit destroys this
 * component.
 */
using System;
using UnityEngine;

public class WarEndState : WarStateBehavior
{
    public override void Enter( params object[] args )
    {
        WorldManager world = Kernel<WorldManager>.Instance();
        if ( world == null )
        {
            return;
        }

        War war = world.war;
        if ( war == null )
        {
            return;
        }

        // The result is read from index 0 and the reward from index 1.
        if ( args.Length == 0 )
        {
            MyDebug.LogError( "战斗结束状态机中参数长度不能为0!" );
            return;
        }

        // 战斗结果
        var resultTp = ((WarResultType)args[ 0 ]);

        // 战斗奖励
        War.WarReward reward = (War.WarReward)args[ 1 ];

        // Wrapped in an action so it can run directly or be passed to the story window.
        Action callWndOpen = () => {
        switch ( war.WarTp )
            {
                case WarType.Pve:
                    if ( resultTp == WarResultType.Perfect || resultTp == WarResultType.Win )
                    {
                        if ( Map.master != null && war.WarTemplet != null )
                        {
                            // The Contains check keeps each war id stored only once.
                            if ( !Map.master.PassedWarSet.Contains( (uint)war.WarTemplet.WarID ) )
                            {
                                Map.master.PassedWarSet.Add( (uint)war.WarTemplet.WarID );
                            }
                        }
                    }
                    Kernel<UIManager>.Instance().OpenWindow( "WindowPVESettle", resultTp, reward );
                    break;
                case WarType.Pvp:
                    Kernel<UIManager>.Instance().OpenWindow( "WindowPVPSettle", resultTp, reward );
                    break;
                case WarType.Pvo:
                    Kernel<UIManager>.Instance().OpenWindow( "WindowPVOSettle", resultTp, reward );
                    break;
            }
        };
        if (resultTp == WarResultType.Perfect || resultTp == WarResultType.Win)
        {
            int storyId = Helper.GetPlotDialogue(false, war.WarTemplet.WarID);
            // A storyId of 0 means there is no dialogue, so settlement opens immediately.
            if (storyId != 0)
            {
                Kernel<UIManager>.Instance().OpenWindow("WindowStoryTalk", storyId, callWndOpen);
            }
            else
            {
                callWndOpen();
            }
        }
        else
        {
            callWndOpen();
        }
    }

    public override void Exit()
    {
        GameObject.Destroy( this );
    }
}
