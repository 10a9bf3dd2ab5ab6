/*
 * Owns the map, war, fight, login and role-creation worlds, builds them in Awake and ticks them in
 * Update. Entering the map, login or role creation first leaves the other worlds that are active.
 * Entering a war or a fight only leaves and re-enters that one world. The class also creates a
 * shared "Common" spawn pool and a SpriteRoot transform that is kept across scenes and found or
 * made on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static NetMessage;
using PathologicalGames;



public class WorldManager : Kernel<WorldManager>
{
    /// <summary>
    /// 格子的显示宽度
    /// </summary>
    public const float TILE_WIDTH = 0.64f;

    /// <summary>
    /// 格子的显示高度
    /// </summary>
    public const float TILE_HEIGHT = 0.64f;
    
    private Transform m_spriteRoot;

    public Map map { get; private set; }
    public War war { get; private set; }
    public Fight fight { get; private set; }
    public Login login { get; private set; }
    public CreatRole creatrole { get; private set; }

    /// <summary>
    /// 实体Prefab资源常驻池
    /// </summary>
    public SpawnPool commonPreloadPool { get; private set; }

    /////////////////////////////////////////////////////////

    public Transform spriteRoot
    {
        get
        {
            // Cached after the first lookup. An object named SpriteRoot already in the scene is
            // reused; otherwise one is made at the origin with identity rotation and unit scale
            // and kept across scene loads. A destroyed root compares equal to null in Unity, so
            // the next access searches again.
            if (m_spriteRoot == null)
            {
                GameObject rootGO = GameObject.Find("SpriteRoot");
                if (rootGO == null)
                {
                    rootGO = new GameObject("SpriteRoot");
                    rootGO.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    rootGO.transform.localRotation = Quaternion.identity;
                    rootGO.transform.localScale = Vector3.one;
                    GameObject.DontDestroyOnLoad(rootGO);
                }

                m_spriteRoot = rootGO.transform;
            }
            return m_spriteRoot;
        }
    }

    //////////////////////////////////////////////////////////////////////////

    public void EnterMap(int mapID, float posX, float posY)
    {
        // A full reload happens only when the map is inactive, has no config, or holds another map
        // id; entering map 5 while map 5 is active just moves the master, without the loading
        // window.
        if (!map.isActive || map.mapConfig == null || mapID != map.mapConfig.MapID)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowLoading", true);

            // Every other world and then the current map are left, in this order, before map.Enter
            // runs.
            LeaveLogin();
            LeaveCreatRole();
            LeaveFight();
            LeaveWar();
            LeaveMap();

            map.Enter(mapID, posX, posY);
        }
        else
        {
            if (Map.master != null)
                Map.master.SetPosition(posX, posY, true);
        }
    }

    private void LeaveMap()
    {
        if (!map.isActive)
            return;
        map.Leave();
    }

    public void EnterWar(int warID, UInt64 aInstanceID, UInt64 bInstanceID, string aHeroName, string bHeroName)
    {
        // Only a running war is left first; the map and other worlds are not touched.
        Kernel<UIManager>.Instance().OpenWindow("WindowLoading", true);
        if (war.isActive)
            war.Leave();
        war.Enter(warID, aInstanceID, bInstanceID, aHeroName, bHeroName);
    }

    public void LeaveWar()
    {
        if (!war.isActive)
            return;

        war.Leave();
    }

    public void EnterFight(int fightID)
    {
        // Ends a running fight first, so entering the same fightID again restarts it.
        LeaveFight();
        fight.Enter(fightID);
    }

    public void LeaveFight()
    {
        if (!fight.isActive)
            return;

        fight.Leave();
    }

    /// <summary>
    /// 进入登录界面
    /// </summary>
    /// <param name="id"></param>
    public void EnterLogin(int id = 0)
    {
        // Refused with an error while login is active; otherwise fight, war, map and role creation
        // are left before entering.
        if (login.isActive)
        {
            MyDebug.LogError("不要重复进入 Login！");
            return;
        }

        LeaveFight();
        LeaveWar();
        LeaveMap();
        LeaveCreatRole();

        login.Enter(id);
    }

    private void LeaveLogin()
    {
        if (!login.isActive)
            return;

        login.Leave();
    }

    public void EnterCreatRole(int id = 0)
    {
        // Same guard as EnterLogin, but it leaves login instead of role creation.
        if (creatrole.isActive)
        {
            MyDebug.LogError("不要重复进入 CreateRole！");
            return;
        }

        LeaveLogin();
        LeaveFight();
        LeaveWar();
        LeaveMap();

        creatrole.Enter(id);
    }

    private void LeaveCreatRole()
    {
        if (!creatrole.isActive)
            return;

        creatrole.Leave();
    }

    /// <summary>
    /// 恢复战斗
    /// </summary>
    /// <param name="warInsId"></param>
    /// <param name="warTemplateId"></param>
    /// <param name="heroInstanceIdA"></param>
    /// <param name="heroInstanceIdB"></param>
    /// <param name="myFighters"></param>
    /// <param name="isMyFighterOperated"></param>
    /// <param name="myFighterActiveSkillCD"></param>
    /// <param name="myReinforcementFighterDetails"></param>
    /// <param name="isMyReinforcementFighterRest"></param>
    /// <param name="enemyFighters"></param>
    /// <param name="isEnemyFighterOperated"></param>
    /// <param name="enemyFormationLogic"></param>
    public void RecoverWar(UInt64 warInsId, UInt32 warTemplateId, UInt64 heroInstanceIdA, UInt64 heroInstanceIdB, int curRoundNum, float passedTimeSec, UInt64 curOperatorInsId, List<WarFighterInfo> myFighters, List<bool> isMyFighterOperated, Int32[] myFighterActiveSkillCD, List<WarFighterDetail> myReinforcementFighterDetails, List<bool> isMyReinforcementFighterRest, List<WarFighterDetail> enemyFighters, List<bool> isEnemyFighterOperated, FormationLogic enemyFormationLogic, List<FighterBuffInfo> allFighterBuffInfos)
    {
        // The template id is narrowed to int for War.Recover; every other argument passes through
        // unchanged.
        war.Recover(warInsId, (int)warTemplateId, heroInstanceIdA, heroInstanceIdB,curRoundNum,passedTimeSec,curOperatorInsId, myFighters, isMyFighterOperated, myFighterActiveSkillCD, myReinforcementFighterDetails, isMyReinforcementFighterRest, enemyFighters, isEnemyFighterOperated, enemyFormationLogic, allFighterBuffInfos);
    }

    //////////////////////////////////////////////////////////////////////////

    void Awake()
    {
        AssignInstance();

        // Each world receives this manager; the Enter and Leave methods dereference these fields,
        // so they must not be called before Awake.
        map = new Map(this);
        war = new War(this);
        fight = new Fight(this);
        login = new Login(this);
        creatrole = new CreatRole(this);
        // Shared prefab pool exposed as commonPreloadPool; this class only creates it.
        commonPreloadPool = PoolManager.Pools.Create("Common");
    }

    void Update()
    {
        // Worlds are ticked in a fixed order (war, fight, login, role creation, then map) every
        // frame, active or not; the base World.Update returns at once when its world is inactive.
        if (war != null)
        {
            war.Update();
        }

        if (fight != null)
        {
            fight.Update();
        }

        if (login != null)
        {
            login.Update();
        }

        if (creatrole != null)
        {
            creatrole.Update();
        }

        if (map !=null )
        {
            map.Update();
        }
        
    }
}
