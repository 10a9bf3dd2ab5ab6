/*
 * World state for the role creation and selection screen, keeping a list of RoleInfo records that
 * are filled from outside through AddRoleInfo. Enter loads the CreatRole scene asynchronously, and
 * Update drops the loader reference once it is done. Leave clears the list, closes the
 * WindowChoose window and unloads the scene, so every entry starts with an empty list. Lookups by
 * id scan the list linearly. SortForLastTime replaces the list with a copy ordered by most recent
 * login.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 创建角色
/// </summary>
public class CreatRole : World
{
    private AsyncOperation m_sceneLoader;
    private List<RoleInfo> mRole = new List<RoleInfo>();

    /// <summary>
    /// 角色类型信息
    /// </summary>
    public class RoleInfo
    {
        public ulong id;
        public string name;
        public uint templeteId;
        public uint Body;
        public byte Face;
        public GenderType Gender;
        public int GradeLevel;
        public int TransLevel;
        public int Lv;
        public long LastTime;
    }

    public CreatRole(WorldManager worldMgr) : base(worldMgr) { }

    /// <summary>
    /// An index at or past the end gives null instead of throwing, so callers can loop until null.
    /// </summary>
    public RoleInfo GetRoleInfo(int Count)
    {
        if (Count >= mRole.Count)
        {
            return null;
        }
        return mRole[Count];
    }

    public bool RoleInList(ulong Id)
    {
        for (int i = 0; i < mRole.Count; i++)
        {
            if (mRole[i].id == Id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Duplicates are not rejected here; callers can use RoleInList first when ids must be unique.
    /// </summary>
    public void AddRoleInfo(RoleInfo Count)
    {
        mRole.Add(Count);
    }

    public void DeleteRoleInfo(ulong id)
    {
        // Only the first entry with a matching id is removed, and an unknown id changes nothing.
        for (int i = 0; i < mRole.Count; i++)
        {
            if (mRole[i].id == id)
            {
                mRole.RemoveAt(i);
                return;
            }
        }
    }

    public int GetCount()
    {
        return mRole.Count;
    }

    public override void Enter(int id)
    {
        MyDebug.Log("CreateRole Enter.");
        base.Enter(id);

        m_sceneLoader = SceneManager.LoadSceneAsync("CreatRole");

    }

    private void CloseWindows()
    {
        UIManager uiManager = Kernel<UIManager>.Instance();
        if (uiManager != null)
        {
            uiManager.CloseWindow("WindowChoose", true);
        }
    }

    public override void Leave()
    {
        MyDebug.Log("CreateRole Leave.");
        base.Leave();

        // Cleared on leave so that a later Enter does not show the roles from the previous visit.
        mRole.Clear();
        CloseWindows();
        SceneManager.UnloadSceneAsync("CreatRole");
        m_sceneLoader = null;
    }

    public override void Update()
    {
        base.Update();

        // The loader is kept only while loading, so a null value after Enter means the scene has
        // finished loading.
        if (m_sceneLoader != null && m_sceneLoader.isDone)
        {
            m_sceneLoader = null;
        }
    }

    /// <summary>
    /// 最近登录倒序
    /// </summary>
    public void SortForLastTime()
    {
        // OrderByDescending is stable, so roles with equal LastTime keep their previous relative
        // order.
        mRole = mRole.OrderByDescending(s => s.LastTime).ToList();
    }
}
