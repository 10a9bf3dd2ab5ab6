/*
 * Picks what one side's AI does next on the battle grid. StateDecision asks GetHandleGeneral for
 * the acting general and splits all generals into same-side and other-side lists. It returns an
 * eAIStateType and writes Handler, Enemy and EnemyPath on the AIManager for the state objects to
 * read. A medic-job general looks for a wounded ally. Any other general filters enemies by alert
 * range (SelectTargetsInAlertArea), then restraint and HP (SelectRestrainedTargets), then
 * reachability (SelectAttackableTargets, which calls CalcNearestPoint and the war's path finder).
 * Distances are Manhattan tile counts, and a path's first node is the start tile, so n nodes are
 * n−1 steps.
 */
using System.Collections.Generic;
using UFramework;

public class AIHelper
{
    /// <summary>
    /// Manhattan distance in tiles to the side's rally point; above it StateDecision returns
    /// AI_STATE_ESCAPE, at or below it the unit tries to hit a nearby restrained enemy instead.
    /// </summary>
    public const int s_escapeRange = 3;

    /// <summary>
    /// For FIGHT, MOVE and MOVE_FIGHT the target is left in aiMgr.Enemy; MOVE and MOVE_FIGHT also
    /// set aiMgr.EnemyPath, while FIGHT leaves EnemyPath as an earlier call set it.
    /// </summary>
    public static eAIStateType StateDecision(AIManager aiMgr)
    {
        War war = aiMgr.CurrentWar;
        if (war == null)
        {
            return eAIStateType.AI_STATE_NONE;
        }

        List<General> allGenerals = war.GetEntities<General>();

        //从攻击类随从和非攻击类随从中挑最适合选择的AI执行者

        General handleGeneral = GetHandleGeneral(allGenerals, aiMgr.OperatorHeroInstanceID);
        // Null when the side has no general left to act this round, for example all are done or
        // are reinforcements.
        if(handleGeneral == null)
        {
            return eAIStateType.AI_STATE_NONE;
        }

        //合作随从
        List<General> teammates = allGenerals.FindAll(delegate(General general){
            // Same side as the handler, which includes the handler itself; the medic branch
            // removes it by instanceId.
            return general.HeroInstanceId == handleGeneral.HeroInstanceId;
        });

        //敌方随从
        List<General> fighterCache = allGenerals.FindAll(delegate(General general){
            return general.HeroInstanceId != handleGeneral.HeroInstanceId;
        });

        // TwoMoveAbility from these attributes, computed for the handler's current tile, bounds
        // how many path steps can be walked this turn.
        AdvancedAttr advancedAttr = handleGeneral.ComputingCombatAttributes(handleGeneral.GetCurentTileAttr(), 0);

        CFG_General handleGeneralConf = handleGeneral.GetConf();
        XY     handlePos        = handleGeneral.GetXY();

        // Handler is stored before the config check because SelectAttackableTargets reads
        // pAI.Handler; when the config lookup fails it stays set even though NONE is returned.
        aiMgr.Handler = handleGeneral;

        CFG_AI handStateTemplate = GetAIConfig(handleGeneral.GetConf().AI);
        if(handStateTemplate == null)
        {
            return eAIStateType.AI_STATE_NONE;
        }

        //回血武将，特殊处理
        if(handleGeneral.GetJob() == eGeneralJobType.EmEGeneralJobTypeMedic)
        {
            // Healing candidates are teammates other than the handler; with none, the medic gives
            // up.
            List<General> friends = new List<General>();
            foreach (General friend in teammates)
            {
                if (friend.instanceId == handleGeneral.instanceId)
                {
                    continue;
                }
                
                friends.Add(friend);
            }

            if (friends.Count > 0)
            {
                List<KeyValuePair<General, List<A_STAR.PathNode>>> atkTargets = new List<KeyValuePair<General, List<A_STAR.PathNode>>>();
                List<KeyValuePair<General, List<A_STAR.PathNode>>> moveTargets = new List<KeyValuePair<General, List<A_STAR.PathNode>>>();
                // Friends already in range or within TwoMoveAbility steps go to atkTargets,
                // farther ones to moveTargets; friends with no standable tile in range or no path
                // land in neither.
                SelectAttackableTargets(aiMgr, friends, atkTargets, moveTargets);

                if (atkTargets.Count > 0)
                {
                    //从移动能力范围内的随从中找hp比例最低的
                    var best = atkTargets.GetEnumerator();
                    best.MoveNext();

                    // Ratio is CurrentHp over HpMaxPlus, for example 30 of 120 gives 0.25; the
                    // first entry counts as full (1) when its HpMaxPlus is zero or less, and such
                    // entries are skipped below.
                    float         lowestLifeRatio = 1;
                    if (best.Current.Key.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus > 0)
                    {
                        lowestLifeRatio = (float)best.Current.Key.m_attrs.CurrentHp / best.Current.Key.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus;
                    }

                    // List<T>.Enumerator is a struct, so best = other copies the position and best
                    // keeps pointing at the chosen entry while other moves on.
                    var other = atkTargets.GetEnumerator();
                    other.MoveNext();
                    // The first entry was consumed by the MoveNext above, so comparison starts at
                    // the second entry; strict < keeps the earlier entry on ties.
                    while (other.MoveNext())
                    {
                        if (other.Current.Key.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus <= 0)
                        {
                            continue;
                        }

                        float         lifeRatio = (float)other.Current.Key.m_attrs.CurrentHp / other.Current.Key.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus;
                        if(lifeRatio < lowestLifeRatio)
                        {
                            lowestLifeRatio = lifeRatio;
                            best = other;
                        }
                    }

                    //若满血，跳过
                    if (lowestLifeRatio < 1)
                    {
                        // A ratio below 1 means someone is hurt; an empty path means they are
                        // already in heal range, so FIGHT without moving.
                        aiMgr.Enemy = best.Current.Key;
                        if (best.Current.Value.Count == 0)
                        {
                            return eAIStateType.AI_STATE_FIGHT;
                        }

                        aiMgr.EnemyPath = best.Current.Value;
                        return eAIStateType.AI_STATE_MOVE_FIGHT;
                    }
                }

                //当前不用补血，考虑移动后补血
                while (moveTargets.Count > 0)
                {
                    // Each pass picks the most hurt far friend; if its path cannot end on a
                    // standable tile the entry is removed and the loop retries with the rest.
                    var entry = moveTargets.GetEnumerator();
                    entry.MoveNext();
                    float lowestLifeRatio = 1;
                    if (entry.Current.Key.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus > 0)
                    {
                        lowestLifeRatio = (float)entry.Current.Key.m_attrs.CurrentHp / entry.Current.Key.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus;
                    }

                    var other = moveTargets.GetEnumerator();
                    other.MoveNext();
                    while (other.MoveNext())
                    {
                        if (other.Current.Key.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus <= 0)
                        {
                            continue;
                        }

                        float lifeRatio = (float)other.Current.Key.m_attrs.CurrentHp / other.Current.Key.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus;
                        if (lifeRatio < lowestLifeRatio)
                        {
                            lowestLifeRatio = lifeRatio;
                            entry = other;
                        }
                    }

                    //若满血，跳过
                    if (lowestLifeRatio < 1)
                    {
                        // This is the same list stored in moveTargets, so the trimming below
                        // changes that entry as well.
                        List<A_STAR.PathNode> path = entry.Current.Value;

                        //裁剪掉无法到达的节点
                        int maxStepNum = advancedAttr.TwoMoveAbility;
                        // Keeps the start node plus TwoMoveAbility steps. Example: TwoMoveAbility
                        // 3 and a 7-node path leaves 4 nodes.
                        while (path.Count - 1 > maxStepNum)
                        {
                            path.RemoveAt(path.Count - 1);
                        }

                        //考虑只有远程攻击范围内才可移动到的情况
                        //查找从后向前最近一个可停留的节点
                        A_STAR.PathNode stopPoint = path[path.Count - 1];  //可以暂时停留的点
                        bool unreachable = false;
                        // Backs off from the end until the last node is a tile the unit may stand
                        // on; if every node is removed the friend is unreachable this turn.
                        while (! war.IsPositionStand(stopPoint.x, stopPoint.y))
                        {
                            path.RemoveAt(path.Count - 1);
                            if (path.Count == 0)
                            {
                                moveTargets.Remove(entry.Current);
                                unreachable = true;
                                break;
                            }
                            
                            stopPoint = path[path.Count - 1];
                        }

                        if (unreachable)
                        {
                            continue;
                        }

                        aiMgr.Enemy = entry.Current.Key;
                        aiMgr.EnemyPath = path;
                        return eAIStateType.AI_STATE_MOVE;
                    }

                    // Reached when every remaining far friend is at full HP.
                    break;
                }
            }

            // Medics return here in every case that reaches this point and never enter the combat
            // logic below.
            return eAIStateType.AI_STATE_GIVEUP;
        }

        //选出警戒范围内的随从（只过滤距离）
        List<General> fightersInAlertArea = SelectTargetsInAlertArea(handleGeneral, handStateTemplate.EyeShot, ref fighterCache);

        //警戒范围内没有敌人  则闲着吧
        if(fightersInAlertArea.Count == 0)
        {
            // With no enemy within EyeShot tiles the AI does nothing this turn.
            return eAIStateType.AI_STATE_GIVEUP;
        }

        //进入逃跑 条件：敌人大于2，自己体力1/3以下
        if(fightersInAlertArea.Count > 2 && handleGeneral.m_attrs.CurrentHp <= (int)(handleGeneral.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus * 0.3f)
           && handleGeneral.CanAIEscape())
        {
            //逃向我方集合点
            var warFlag = aiMgr.OperatorHeroInstanceID == war.HeroInstanceId_A ? 1 : 2;
            // Escape applies with more than 2 enemies in alert range, HP at most 30% of HpMaxPlus
            // truncated to int (max 100 gives 30), and CanAIEscape true; the side flag is 1 when
            // this AI operates hero A, else 2.
            XY toPoint = war.GetEscapePos(warFlag);
            if (toPoint == XY.InvalidValue)
            {
                MyDebug.LogError(string.Format("没有找到此地图的{0}方集合点", warFlag));
                return eAIStateType.AI_STATE_GIVEUP;
            }

            //尝试寻找最近路径，就是直线
            int distance = CalcBeelineDistance(handlePos.X, handlePos.Y, toPoint.X, toPoint.Y);

            //逃跑太远就算了
            if(distance > s_escapeRange)
            {
                // Example: handler at (2,2) and rally point at (5,4) are 3+2 = 5 tiles apart, more
                // than 3, so the escape state takes over and computes its own path.
                return eAIStateType.AI_STATE_ESCAPE;
            }

            //逃跑距离很近 顺手打死被克制的怪物  //仍然按照原来的逻辑判断，打不到的
            fightersInAlertArea = SelectRestrainedTargets(handleGeneral, fightersInAlertArea);

            // Within s_escapeRange the unit attacks, without moving, the first restrained enemy
            // already between MinAtkDis and MaxAtkDis; the list is lowest HP first, and with none
            // in range it gives up.
            for(int i = 0; i < fightersInAlertArea.Count; ++i)
            {
                General target = fightersInAlertArea[i];
                XY targetPos = target.GetXY();

                int targetDistance = CalcBeelineDistance(handlePos.X, handlePos.Y, targetPos.X, targetPos.Y);
                if(targetDistance >= handleGeneralConf.MinAtkDis && targetDistance <= handleGeneralConf.MaxAtkDis)
                {
                    aiMgr.Enemy = target;

                    return eAIStateType.AI_STATE_FIGHT;
                }
            }

            return eAIStateType.AI_STATE_GIVEUP;
        }

        //选出被克制的随从，进入我指定的范围
        fightersInAlertArea = SelectRestrainedTargets(handleGeneral, fightersInAlertArea);

        //可攻击的敌人，和无法攻击的敌人

        //从警戒范围内随从筛选出可攻击（本回合可移动并攻击）的随从列表和不可攻击的随从列表，附带移动路径
        List<KeyValuePair<General, List<A_STAR.PathNode>>> cannotAtkFighters = new List<KeyValuePair<General, List<A_STAR.PathNode>>>();
        List<KeyValuePair<General, List<A_STAR.PathNode>>> canAtkFighters = new List<KeyValuePair<General, List<A_STAR.PathNode>>>();
        // Targets in range or reachable within TwoMoveAbility go to canAtkFighters, those whose
        // path is too long to cannotAtkFighters; targets with no standable attack tile or no path
        // appear in neither.
        SelectAttackableTargets(aiMgr, fightersInAlertArea, canAtkFighters, cannotAtkFighters);

        //无论如何最近的总可以前去
        if (canAtkFighters.Count == 0)
        {
            // Picks the target with the shortest path, trims it to what can be walked and backs
            // off to a standable tile; a target whose path empties is removed and the next is
            // tried, giving up once none is left.
            while (true)
            {
                if (cannotAtkFighters.Count == 0)
                {
                    return eAIStateType.AI_STATE_GIVEUP;
                }

                //找最近的可以停留的点前去
                int selected = 0;
                // The increment sits in the condition, so comparison starts at index 1 against
                // index 0; strict < keeps the earlier, lower-HP target on equal lengths.
                for (int i = 0; ++i < cannotAtkFighters.Count; )
                {
                    if (cannotAtkFighters[i].Value.Count < cannotAtkFighters[selected].Value.Count)
                    {
                        selected = i;
                    }
                }

                List<A_STAR.PathNode> path = cannotAtkFighters[selected].Value;

                //源自可以走到的点，从可以走到的点为实际停留开始, 向前查找可停留的最近点
                int maxStep = advancedAttr.TwoMoveAbility;
                while (path.Count - 1 > maxStep)
                {
                    path.RemoveAt(path.Count - 1);
                }

                A_STAR.PathNode stopPoint = path[path.Count - 1];  //可以暂时停留的点
                bool unreachable = false;
                while (!war.IsPositionStand(stopPoint.x, stopPoint.y))
                {
                    path.RemoveAt(path.Count - 1);
                    if (path.Count == 0)
                    {
                        cannotAtkFighters.RemoveAt(selected);
                        unreachable = true;
                        break;
                    }

                    stopPoint = path[path.Count - 1];
                }

                if (unreachable)
                {
                    continue;
                }

                aiMgr.Enemy = cannotAtkFighters[selected].Key;
                aiMgr.EnemyPath = path;
                return eAIStateType.AI_STATE_MOVE;
            }
        }

        //在不移动的情况下可以攻击的就直接打
        for(int i = 0; i < canAtkFighters.Count; ++i)
        {
            // An empty path means already in attack range; the first such entry wins, the
            // lowest-HP of them since the input list came sorted by CurrentHp.
            if(canAtkFighters[i].Value.Count == 0)
            {
                aiMgr.Enemy = canAtkFighters[i].Key;
                return eAIStateType.AI_STATE_FIGHT;
            }
        }

        //需要移动时选择步数最短的
        int foundTarget = 0;
        // Otherwise the shortest path wins; its length already fits TwoMoveAbility, so it is used
        // untrimmed.
        for(int i = 0; i < canAtkFighters.Count; ++i)
        {
            if(canAtkFighters[i].Value.Count < canAtkFighters[foundTarget].Value.Count)
            {
                foundTarget = i;
            }
        }

        aiMgr.Enemy = canAtkFighters[foundTarget].Key;
        aiMgr.EnemyPath = canAtkFighters[foundTarget].Value;
        return eAIStateType.AI_STATE_MOVE_FIGHT;
    }

    //返回None情况
    public static CFG_AI GetAIConfig(int aiID)
    {
        // Logs and returns null when the AI id has no row; callers treat null as no usable AI.
        CFG_AI aiTemplate = Kernel<ConfigLoaderManager>.Instance().GetAIConfig(aiID);
        if (aiTemplate == null)
        {
            MyDebug.LogError(string.Format("AI表中 AI = [{0}] 在 AI 表中找不到！", aiID));
            return null;
        }

        return aiTemplate;
    }

    /// <summary>
    /// 选择AI执行者
    /// </summary>
    public static General GetHandleGeneral(List<General> allGenerals, ulong heroInstanId)
    {
        if (allGenerals == null || allGenerals.Count == 0)
        {
            return null;
        }

        // Job slots are indexed by the integer value of the general's job; slot 7 holds the map's
        // master general and slot 8 the first general whose job is not listed in the switch.
        General[] aiGenerals = new General[9];

        foreach (var fighter in allGenerals)
        {
            //不是自己的随从，跳过
            if (fighter.HeroInstanceId != heroInstanId)
            {
                continue;
            }

            //援军随从，跳过
            if (fighter.IsReinforcements)
            {
                continue;
            }

            //武将已经行动完，跳过
            if (fighter.CommpletedThisRound)
            {
                continue;
            }

            // The master general is kept apart and chosen only when no job slot and no slot 8 is
            // filled; if two qualify, an error is logged and the later one is kept.
            if (Map.master != null && fighter.instanceId == Map.master.GeneralId)
            {
                if (aiGenerals[7] != null)
                {
                    MyDebug.LogError(string.Format("有两个武将同时为主将!!"));
                }

                aiGenerals[7] = fighter;
                continue;
            }

            eGeneralJobType generalJob = fighter.GetJob();
            int generalJobIndex = (int)generalJob;
            //非战斗随从，作为备选
            switch (generalJob)
            {
                case eGeneralJobType.EmEGeneralJobTypeBraveWarrior:
                case eGeneralJobType.EmEGeneralJobTypeJiashi:
                case eGeneralJobType.EmEGeneralJobTypeCavalry:
                case eGeneralJobType.EmEGeneralJobTypeInfantry:
                case eGeneralJobType.EmEGeneralJobTypeMedic:
                case eGeneralJobType.EmEGeneralJobTypeArcher:
                case eGeneralJobType.EmEGeneralJobTypeStrategicAdviser:
                    break;
                default:
                    // Only the first general of an unlisted job is kept; later ones are ignored.
                    if (aiGenerals[8] == null)
                    {
                        aiGenerals[8] = fighter;
                    }
                    continue;
            }

            //找到警戒范围最大的随从
            if (aiGenerals[generalJobIndex] == null)
            {
                aiGenerals[generalJobIndex] = fighter;
            }
            else
            {
                //比较存储的AI执行者和新随从的AI状态
                CFG_AI saveAiTemplate = GetAIConfig(aiGenerals[generalJobIndex].GetConf().AI);
                // Within one job the general whose AI config has the larger EyeShot is kept; ties
                // and missing configs keep the one stored first.
                if (saveAiTemplate == null)
                {
                    continue;
                }

                CFG_AI curAiTemplate = GetAIConfig(fighter.GetConf().AI);
                if (curAiTemplate == null)
                {
                    continue;
                }

                //警戒范围比较大的为AI执行者
                if (saveAiTemplate.EyeShot < curAiTemplate.EyeShot)
                {
                    aiGenerals[generalJobIndex] = fighter;
                }
            }
        }

        //若已经找齐所有的随从职业类型，则按优先级取出，否则取其他类型的随从
        int[] aijobsPriority = new int[]{ 2, 3, 0, 1, 5, 6, 4 };

        // Job slots are tried in the order 2, 3, 0, 1, 5, 6, 4, then slot 8, then slot 7; the
        // result is null when all are empty.
        int priorityJobType = 0;
        General selectedGeneral = null;

        for (int i = 0; i < aijobsPriority.Length; ++i)
        {
            priorityJobType = aijobsPriority[i];
            selectedGeneral = aiGenerals[priorityJobType];

            if (selectedGeneral != null)
            {
                return selectedGeneral;
            }
        }

        if (aiGenerals[8] != null)
        {
            selectedGeneral = aiGenerals[8];
        }
        else if (aiGenerals[7] != null)
        {
            selectedGeneral = aiGenerals[7];
        }

        return selectedGeneral;
    }

    /// <summary>
    /// Keeps each general whose Manhattan distance from the handler is at most eyeShot; the list
    /// passed by ref is only read.
    /// </summary>
    private static List<General> SelectTargetsInAlertArea(General pHandler, int eyeShot, ref List<General> pFighterCache)
    {
        //筛选出警戒范围内的随从
        XY currPos = pHandler.GetXY();
        List<General> fightersInAlertArea = new List<General>(); //just に 过滤范围
        for (int i = 0; i < pFighterCache.Count; ++i)
        {
            General selectedFighter = pFighterCache[i];
            XY otherPos = selectedFighter.GetXY();

            int distance = CalcBeelineDistance(currPos.X, currPos.Y, otherPos.X, otherPos.Y);

            if(distance > eyeShot)
            {
                continue;
            }

            fightersInAlertArea.Add(selectedFighter);
        }

        return fightersInAlertArea;
    }

    private static List<General> SelectRestrainedTargets(General pHandler, List<General> fighterCache)
    {
        // Starts from the caller's list itself; if no filter below narrows it, the final Sort
        // reorders the caller's list in place.
        List<General> fightersInAlertArea = fighterCache;     //输出  暴露出去 修改

        //过滤出兵种克制的随从
        List<General> selectedFilter = new List<General>();
        // Each restraint filter (weapon, then job, then element) keeps targets for which
        // GetRestraint returns 1, but only if at least one matches, otherwise the previous set
        // stays. Example: 5 enemies, 2 weapon-restrained, none job-restrained, 1
        // element-restrained leaves that 1.
        for (int i = 0; i < fightersInAlertArea.Count; i++)
        {
            General selectedFighter = fightersInAlertArea[i];
            if (pHandler.GetRestraint(RestraintType.Weapon, selectedFighter.instanceId) == 1)
            {
                selectedFilter.Add(selectedFighter);
            }
        }

        if (selectedFilter.Count > 0)
        {
            fightersInAlertArea = selectedFilter;
        }

        //过滤出职业克制的随从
        selectedFilter = new List<General>();
        for (int i = 0; i < fightersInAlertArea.Count; ++i)
        {
            General selectedFighter = fightersInAlertArea[i];
            if (pHandler.GetRestraint(RestraintType.Job, selectedFighter.instanceId) == 1)
            {
                selectedFilter.Add(selectedFighter);
            }
        }

        if (selectedFilter.Count > 0)
        {
            fightersInAlertArea = selectedFilter;
        }

        //过滤属性克制的随从
        FightAttrForEnemy fightAttr = new FightAttrForEnemy();

        selectedFilter = new List<General>();
        for (int i = 0; i < fightersInAlertArea.Count; ++i)
        {
            General selectedFighter = fightersInAlertArea[i];
            if (pHandler.GetRestraint(RestraintType.Element, selectedFighter.instanceId) == 1)
            {
                selectedFilter.Add(selectedFighter);
            }
        }

        if (selectedFilter.Count > 0)
        {
            fightersInAlertArea = selectedFilter;
        }

        //优先选择克制双倍攻击的
        selectedFilter = new List<General>();
        for (int i = 0; i < fightersInAlertArea.Count; ++i)
        {
            General selectedFighter = fightersInAlertArea[i];
            if (fightAttr.IsDouble)
            {
                selectedFilter.Add(selectedFighter);
            }
        }

        if (selectedFilter.Count > 0)
        {
            fightersInAlertArea = selectedFilter;
        }

        //警戒范围内的被克制的随从列表按照体力升序  添加到被克制的过滤列表构成 SelectRestrainedTargets
        List<General> sortedRestrained = fightersInAlertArea;
        // Orders by CurrentHp ascending; equal HP compares as 0, and List.Sort is not stable, so
        // equal-HP targets may come in any order.
        sortedRestrained.Sort(delegate(General lhs, General rhs){
            return SortByLife(lhs, rhs) ? -1 : (SortByLife(rhs, lhs) ? 1 : 0);
        });

        //将最后返回的 警戒范围内的被克制的随从列表
        return fightersInAlertArea;
    }

    //计算两点格子距离
    public static int CalcBeelineDistance(int myX, int myY, int tarX, int tarY)
    {
        // Manhattan distance. Example: (1,2) to (4,0) is 3 + 2 = 5.
        return UnityEngine.Mathf.Abs(myX - tarX) + UnityEngine.Mathf.Abs(myY - tarY);
    }

    //找出到按要求点的最近点
    public static XY CalcNearestPoint(int myX, int myY, int tarX, int tarY, int minRange, int maxRange, War war)
    {
        //找到备选点
        int xDownBound = tarX - maxRange;
        // The search box is the square of maxRange around the target, clamped to 0 and to
        // mapWidth/mapHeight inclusive.
        if (xDownBound < 0)
        {
            xDownBound = 0;
        }

        int xUpBound = tarX + maxRange;
        if (xUpBound > war.CurrentMap.mapWidth)
        {
            xUpBound = war.CurrentMap.mapWidth;
        }

        int yDownBound = tarY - maxRange;
        if (yDownBound < 0)
        {
            yDownBound = 0;
        }

        int yUpBound = tarY + maxRange;
        if (yUpBound > war.CurrentMap.mapHeight)
        {
            yUpBound = war.CurrentMap.mapHeight;
        }

        // 10000 serves as the starting best distance; if no tile passes the filters the result
        // stays XY.InvalidValue.
        int minStep = 10000;
        XY   candicateResult = XY.InvalidValue;
        for (int xTemp = xDownBound; xTemp <= xUpBound; ++xTemp)
        {
            for (int yTemp = yDownBound; yTemp <= yUpBound; ++yTemp)
            {
                //过滤掉随从的位置
                if (xTemp == tarX && yTemp == tarY)
                {
                    continue;
                }

                //过滤掉不可停留的点
                if(! war.IsPositionStand(xTemp, yTemp))
                {
                    continue;
                }

                //过滤掉范围外的点
                int distance = UnityEngine.Mathf.Abs(xTemp - tarX) + UnityEngine.Mathf.Abs(yTemp - tarY);
                // Keeps tiles whose distance to the target is within minRange..maxRange inclusive.
                // Example: target (5,5) with range 1 to 2 accepts (6,6) at 2 and rejects (7,6) at
                // 3.
                if (distance < minRange ||
                    distance > maxRange)
                {
                    continue;
                }

                //找距离最近的
                int currStep = UnityEngine.Mathf.Abs(xTemp - myX) + UnityEngine.Mathf.Abs(yTemp - myY);
                // The skip is strict >, so a later tile at equal distance from (myX, myY) replaces
                // an earlier one: ties go to the largest x, then the largest y.
                if (currStep > minStep)
                {
                    continue;
                }

                //选择新的最近点
                minStep = currStep;

                candicateResult.X = xTemp;
                candicateResult.Y = yTemp;
            }
        }

        return candicateResult;
    }

    public static void SelectAttackableTargets(AIManager pAI, List<General> targets, List<KeyValuePair<General, List<A_STAR.PathNode>>> atkTargets, List<KeyValuePair<General, List<A_STAR.PathNode>>> moveTargets)
    {
        // War comes from WorldManager rather than pAI.CurrentWar, and pAI.Handler must already be
        // set, which StateDecision does first.
        War war = Kernel<WorldManager>.Instance().war;
        General handler = pAI.Handler;
        XY        handlePos        = handler.GetXY();
        AdvancedAttr advancedAttr = handler.ComputingCombatAttributes(handler.GetCurentTileAttr(), 0);
        CFG_General handleGeneralConf = handler.GetConf();

        //将可以直接攻击的或者可移动后攻击的随从和路径分开
        for (int i = 0; i < targets.Count; ++i)
        {
            General general = targets[i];
            XY         generalPos      = general.GetXY();
            int        beelineDistance = CalcBeelineDistance(handlePos.X, handlePos.Y, generalPos.X, generalPos.Y);

            //可直接攻击，则此路径为空表示不用移动
            if (beelineDistance >= handleGeneralConf.MinAtkDis &&
                beelineDistance <= handleGeneralConf.MaxAtkDis)
            {
                // An empty path marks a target attackable without moving.
                List<A_STAR.PathNode> path = new List<A_STAR.PathNode>();

                atkTargets.Add(new KeyValuePair<General, List<A_STAR.PathNode>>(targets[i], path));
            }
            else
            {
                //找一个最近的可到达点
                XY toPos = CalcNearestPoint(handlePos.X, handlePos.Y, generalPos.X, generalPos.Y, handleGeneralConf.MinAtkDis, handleGeneralConf.MaxAtkDis, war);
                // A target with no usable tile in attack range is skipped and lands in neither
                // list.
                if (toPos.X < 0 || toPos.Y < 0)
                {
                    continue;
                }

                //路径搜索
                List<A_STAR.PathNode> path = war.WayFinder.FindPath(war.CurOperatorInsId == war.HeroInstanceId_A ? 1 : 2,
                    handlePos.X, handlePos.Y, toPos.X, toPos.Y);

                // The path search uses side flag 1 on hero A's turn, else 2; a target with no path
                // is dropped.
                if (path.Count == 0)
                {
                    continue;
                }

                //需要走的距离与实际能走的步骤作比较，若能够到达，则加入可攻击列表，否则加入不可攻击列表
                int reachablePoints = path.Count;  //but first node not reachable 方便算吧
                // Steps are nodes minus the start node. Example: with TwoMoveAbility 4, a 6-node
                // path is 5 steps and goes to moveTargets, a 5-node path goes to atkTargets.
                if(reachablePoints - 1 > advancedAttr.TwoMoveAbility)
                {
                    moveTargets.Add(new KeyValuePair<General, List<A_STAR.PathNode>>(targets[i], path));
                }
                else
                {
                    atkTargets.Add(new KeyValuePair<General, List<A_STAR.PathNode>>(targets[i], path));
                }
            }
        }
    }

    //血量由小到大
    public static bool SortByLife(General v1, General v2)
    {
        // Strict less-than on CurrentHp, so equal HP gives false both ways.
        return v1.m_attrs.CurrentHp < v2.m_attrs.CurrentHp;
    }
}
