/*
 * Runs one combat exchange on the war map as a small state machine: attack, then counterattack,
 * then complete. The constructor stores the server's fight summary and per-defender results. It
 * enters Atk at once, which builds the hit data and starts the attack animation, and registers
 * itself with the war so that Update gets called. Update polls general states. When the attacker
 * and every defender are back to Normal, defenders that do not counter are dropped, and deleted if
 * dead. If any remain the flow moves to Respond, otherwise to Complete. Respond plays each
 * remaining defender's counter and completes once all have settled. Complete removes or finalizes
 * the attacker and notifies the war.
 */
using System.Collections.Generic;
using static NetMessage;

public class FightFlow
{
    public enum State
    {
        Start,
        Atk,// 攻击流
        Respond,// 反击流
        Complete,
    }

    /// <summary>
    /// Defaults to Start, the first member, which lets the constructor's switch into Atk pass the
    /// repeat guard.
    /// </summary>
    private State _curState;

    /// <summary>
    /// Holds one entry per defender and shrinks during the flow as defenders are found missing,
    /// settle without countering, or die.
    /// </summary>
    private List<FightData> _fightDataList;

    private FightBase _fightBase;

    /// <summary>
    /// XY.InvalidValue means the attacker acts from where it already stands.
    /// </summary>
    private XY _atkerXy;

    public FightFlow(FightBase fightBase, List<FightData> fightDataList, XY atkerXy)
    {
        _fightDataList = fightDataList;
        _fightBase = fightBase;
        _atkerXy = atkerXy;
        //
        SwitchState(State.Atk);
        //
        Kernel<WorldManager>.Instance().war.SetFightFlow(this);
        //
        MyDebug.Log("~~~~~~~~~~~~~~~~FightStart~~~~~~~~~~~~~~~~~~~~~~");
    }

    private void SwitchState(State state)
    {
        // Ignoring a repeated state keeps each stage's setup, such as starting animations, from
        // running twice.
        if (_curState == state) return;
        _curState = state;
        switch (_curState)
        {
            case State.Atk:
                {
                    MyDebug.Log("~~~~~~~~~~~~~~~~~~~~ATK~~~~~~~~~~~~~~~");
                    List<AtkData> atkDataList = new List<AtkData>();
                    War warMgr = Kernel<WorldManager>.Instance().war;
                    // If any lookup below fails the setup returns early and the state stays Atk.
                    General atkGeneral = warMgr.GetEntity<General>(_fightBase.AtkFighterInsId);
                    if (atkGeneral == null)
                    {
                        MyDebug.LogError(string.Format("解析战斗流时, 没有找到进攻方的实例ID[{0}]", _fightBase.AtkFighterInsId));
                        return;
                    }
                    General dfsGeneral = warMgr.GetEntity<General>(_fightBase.DfsFighterInsId);
                    if (dfsGeneral == null)
                    {
                        MyDebug.LogError(string.Format("武将[{0}]({1})进攻时,没有找到主守方的实例ID[{2}]", atkGeneral.HeroName, atkGeneral.instanceId, _fightBase.DfsFighterInsId));
                        return;
                    }
                    // A skill id of 0 means the attacker's default skill from its config.
                    UFramework.CFG_Skill skillTmplate = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(_fightBase.AtkSkillTID == 0 ? atkGeneral.GetConf().DefSkillID : (int)_fightBase.AtkSkillTID);
                    if (skillTmplate == null)
                    {
                        MyDebug.LogError(string.Format("武将[{0}]({1})进攻时, 没有找到对应的主动技能ID[{2}]", atkGeneral.HeroName, atkGeneral.instanceId, _fightBase.AtkSkillTID));
                        return;
                    }
                    // A double hit builds two AtkData: the first pass reads the first-hit fields
                    // and the second reads the fields ending in 2.
                    int atkCount = _fightBase.IsAtkDoubleHit ? 2 : 1;
                    //
                    for (int i = 0; i < atkCount; ++i)
                    {
                        List<AtkData.TargetData> targetDataList = new List<AtkData.TargetData>();
                        // j only advances when an entry is kept. Example: with [A, missing B, C],
                        // removing B at index 1 shifts C into index 1, and C is checked next.
                        for (int j = 0; j < _fightDataList.Count; )
                        {
                            var data = _fightDataList[j];
                            var dfsGene = warMgr.GetEntity<General>(data.DfsInstanceID);
                            if (dfsGene == null)
                            {
                                MyDebug.Log(string.Format("武将[{0}]({1})发起攻击时, 没有找到守方实例ID[{2}]", atkGeneral.HeroName, atkGeneral.instanceId, data.DfsInstanceID));
                                _fightDataList.RemoveAt(j);
                                continue;
                            }
                            j++;
                            // Beatback and transposition apply only on the last hit; with a double
                            // hit, only the second one carries them.
                            targetDataList.Add(new AtkData.TargetData(dfsGene,
                                i == 0 ? data.IsDfsDodge : data.IsDfsDodge2,
                                i == 0 ? data.DfsLifeChange : data.DfsLifeChange2,
                                i == 0 ? data.DfsBounceDamage : data.DfsBounceDamage2,
                                _fightBase.IsBeatbackTarget && i == atkCount - 1,
                                _fightBase.IsTransposition && i == atkCount - 1));
                        }
                        atkDataList.Add(new AtkData(atkGeneral,
                            skillTmplate,
                            _fightBase.IsAtkRemote,
                            i == 0 ? _fightBase.IsAtkCritical : _fightBase.IsAtkCritical2,
                            i == 0 ? _fightBase.AtkSuckBloodValue : _fightBase.AtkSuckBloodValue2,
                            targetDataList));
                    }
                    //
                    if (skillTmplate.CastWay == 0)
                    {
                        //近战
                        if (_atkerXy != XY.InvalidValue)
                        {
                            warMgr.SyncGeneralXY(atkGeneral, _atkerXy, true);
                            atkGeneral.SetXY(_atkerXy.X, _atkerXy.Y, false);
                        }
                        MyDebug.Log(string.Format("[{0}]({1})开始近战攻击[{2}]({3})", atkGeneral.HeroName, atkGeneral.instanceId, dfsGeneral.HeroName, dfsGeneral.instanceId));
                        atkGeneral.NearAtk(dfsGeneral, atkDataList, true);
                    }
                    else
                    {
                        if (_atkerXy != XY.InvalidValue)
                        {
                            atkGeneral.MoveToXY(_atkerXy.X, _atkerXy.Y, () => {
                                //
                                MyDebug.Log(string.Format("[{0}]({1})开始远程攻击[{2}]({3})", atkGeneral.HeroName, atkGeneral.instanceId, dfsGeneral.HeroName, dfsGeneral.instanceId));
                                atkGeneral.FarAtk(dfsGeneral, atkDataList, true);
                            });
                        }
                        else
                        {
                            MyDebug.Log(string.Format("[{0}]({1})开始远程攻击[{2}]({3})", atkGeneral.HeroName, atkGeneral.instanceId, dfsGeneral.HeroName, dfsGeneral.instanceId));
                            atkGeneral.FarAtk(dfsGeneral, atkDataList, true);
                        }
                    }
                    // The raw skill id is passed here, including 0 when the default skill was
                    // used.
                    atkGeneral.ResetSkillCDAfterUsing(_fightBase.AtkSkillTID);
                }
                break;
            case State.Respond:
                {
                    /// 反击流程
                    MyDebug.Log("~~~~~~~~~~~~~~~~~~~~Respond~~~~~~~~~~~~~~~");
                    War warMgr = Kernel<WorldManager>.Instance().war;
                    General atkGeneral = warMgr.GetEntity<General>(_fightBase.AtkFighterInsId);
                    for (int i = 0; i < _fightDataList.Count; ++i)
                    {
                        FightData data = _fightDataList[i];
                        List<AtkData> atkDataList = new List<AtkData>();
                        //
                        General dfsGeneral = warMgr.GetEntity<General>(data.DfsInstanceID);
                        // Counters always use the defender's default skill and never the skill the
                        // attacker used.
                        UFramework.CFG_Skill dfsSkillTmplate = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(dfsGeneral.GetConf().DefSkillID);
                        // The number of counters is 2 when the second flag is set, 1 when only the
                        // first is set, and 0 otherwise. Each counter targets the attacker, cannot
                        // be dodged, and has no beatback.
                        for (int j = 0; j < (data.IsDfsRespond2 ? 2 : (data.IsDfsRespond ? 1 : 0)); j++)
                        {
                            List<AtkData.TargetData> targetDataList = new List<AtkData.TargetData>();
                            targetDataList.Add(new AtkData.TargetData(atkGeneral, false, j == 0 ? data.AtkLifeChange : data.AtkLifeChange2, j == 0 ? data.AtkBounceDamage : data.AtkBounceDamage2, false, false));
                            //
                            if (dfsSkillTmplate != null)
                            {
                                atkDataList.Add(new AtkData(dfsGeneral,
                                    dfsSkillTmplate,
                                    data.IsDfsRemote,
                                    j == 0 ? data.IsDfsCritical : data.IsDfsCritical2,
                                    j == 0 ? data.DfsSuckBloodValue : data.DfsSuckBloodValue2,
                                    targetDataList));
                            }
                            else
                            {
                                MyDebug.LogError(string.Format("反击时, 武将[{0}]({1})没有找到对应的普攻技能[{2}]", dfsGeneral.instanceId, dfsGeneral.HeroName, dfsGeneral.GetConf().DefSkillID));
                            }
                        }
                        //
                        if (dfsSkillTmplate.CastWay == 0)
                        {
                            //近战
                            MyDebug.Log(string.Format("[{0}]({1})开始近战反击[{2}]({3})", dfsGeneral.HeroName, dfsGeneral.instanceId, atkGeneral.HeroName, atkGeneral.instanceId));
                            dfsGeneral.NearAtk(atkGeneral, atkDataList, false);
                        }
                        else
                        {
                            MyDebug.Log(string.Format("[{0}]({1})开始远程反击[{2}]({3})", dfsGeneral.HeroName, dfsGeneral.instanceId, atkGeneral.HeroName, atkGeneral.instanceId));
                            dfsGeneral.FarAtk(atkGeneral, atkDataList, false);
                        }
                    }
                }
                break;
            case State.Complete:
                {
                    War warMgr = Kernel<WorldManager>.Instance().war;
                    General atkGeneral = warMgr.GetEntity<General>(_fightBase.AtkFighterInsId);
                    if (atkGeneral != null)
                    {
                        // A dead attacker is removed from the war; a surviving one is marked as
                        // having acted this round.
                        if (_fightBase.IsAtkDead)
                        {
                            warMgr.DeleteEntity(atkGeneral.instanceId);
                        }
                        else
                        {
                            atkGeneral.CommpletedThisRound = true;
                        }
                    }
                    // The war is notified only after the attacker has been removed or finalized.
                    warMgr.CompleteFightFlow();
                }
                break;
        }
    }
    
    public void Update()
    {
        // Once complete, the flow does no more polling.
        if (_curState == State.Complete) return;
        switch(_curState)
        {
            case State.Atk:
                {
                    War warMgr = Kernel<WorldManager>.Instance().war;
                    General atkGeneral = Kernel<WorldManager>.Instance().war.GetEntity<General>(_fightBase.AtkFighterInsId);
                    // Defenders are only checked once the attacker has finished its own animation.
                    if (atkGeneral.GeneralState == General.State.Normal)
                    {
                        var allDefGeneFinished = true;
                        for(int i = 0;i < _fightDataList.Count;)
                        {
                            var data = _fightDataList[i];
                            var defGene = warMgr.GetEntity<General>(data.DfsInstanceID);
                            if(defGene.GeneralState == General.State.Normal)
                            {
                                // Defenders that will not counter are settled now, and they are
                                // deleted if the attack killed them.
                                if(data.IsDfsRespond == false)
                                {
                                    _fightDataList.RemoveAt(i);
                                    if(data.IsDfsDead)
                                    {
                                        MyDebug.Log("守方在攻方攻击后被杀死!");
                                        warMgr.DeleteEntity(data.DfsInstanceID);
                                    }
                                    continue;
                                }
                            }
                            else
                            {
                                // One busy defender postpones the stage change, but the loop still
                                // goes on pruning the defenders that are ready.
                                allDefGeneFinished = false;
                            }
                            i++;
                        }
                        if(allDefGeneFinished)
                        {
                            // Any entry left here belongs to a defender that counters.
                            if (_fightDataList.Count > 0)// 反击阶段
                            {
                                SwitchState(State.Respond);
                            }
                            else// 流程结束
                            {
                                SwitchState(State.Complete);
                            }
                        }
                    }
                }
                break;
            case State.Respond:
                {
                    War warMgr = Kernel<WorldManager>.Instance().war;
                    var allDefGeneFinished = true;
                    var atkGene = warMgr.GetEntity<General>(_fightBase.AtkFighterInsId);
                    // The stage waits while the attacker is still animating; if the attacker no
                    // longer exists, this wait is skipped.
                    if (atkGene != null && atkGene.GeneralState != General.State.Normal) return;
                    for(int i = 0;i < _fightDataList.Count;)
                    {
                        var data = _fightDataList[i];
                        var defGene = warMgr.GetEntity<General>(data.DfsInstanceID);
                        if(defGene.GeneralState != General.State.Normal)
                        {
                            allDefGeneFinished = false;
                        }
                        else if(data.IsDfsDead)
                        {
                            MyDebug.Log("守方在反击时被攻方反伤杀死!");
                            warMgr.DeleteEntity(data.DfsInstanceID);
                            _fightDataList.RemoveAt(i);
                            continue;
                        }
                        i++;
                    }
                    // All the remaining defenders have settled, so the exchange can be closed.
                    if(allDefGeneFinished)
                    {
                        SwitchState(State.Complete);
                    }
                }
                break;
        }
    }
}
