/*
 * Drives the formation-setup screen. Init loads the formation config, shows the one BattleArray
 * whose list position matches the config index, and builds icon lists of the player's generals.
 * Each refresh re-sorts the generals through GetSortList, reuses or clones pooled icons in either
 * the detailed or the simple scroll view, and tags icons that cannot be picked. Clicks on either
 * icon type go through ChooseClick, which edits mSelectList, pushes it to the shown BattleArray
 * and recomputes tags without re-initialising the icons. ActiveClick sends the selection to the
 * network only when every slot is filled.
 */
using System.Collections.Generic;
using System.Linq;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class SetBattleArray : MonoBehaviour
{
    /// <summary>
    /// Pooled detailed icons, reused by position on each refresh. Surplus icons are hidden rather
    /// than destroyed.
    /// </summary>
    private List<DetailedBattleArrayIcon> BattleArrayList = new List<DetailedBattleArrayIcon>();
    /// <summary>
    /// Pooled simple icons, reused and hidden the same way as BattleArrayList.
    /// </summary>
    private List<BattleArrayIcon> BattleArraysimpleList = new List<BattleArrayIcon>();
    /// <summary>
    /// 阵型列表
    /// </summary>
    public List<BattleArray> mList;
    /// <summary>
    /// 阵型属性
    /// </summary>
    public BattleAttr mBattleAttr;

    /// <summary>
    /// 详细武将列表item
    /// </summary>
    public DetailedBattleArrayIcon mDetailedBattleArrayIcon;
    /// <summary>
    /// 详细列表父类
    /// </summary>
    public GameObject mDetailedIconParent;
    /// <summary>
    /// 简单武将列表item
    /// </summary>
    public BattleArrayIcon mGeneralHead;
    /// <summary>
    /// 简单列表父类
    /// </summary>
    public GameObject mGeneralHeadParent;
    /// <summary>
    /// 滑动界面集合 0为详细界面 1为简单界面
    /// </summary>
    public GameObject[] Scroll;

    public GameObject ShowTypeObj;

    /// <summary>
    /// 是否为详细
    /// </summary>
    private bool IsDetailed = true;

    /// <summary>
    /// 未拥有武将个数
    /// </summary>
    private int NotHaveGeneralCount = 0;

    /// <summary>
    /// 记录选择列表
    /// </summary>
    private List<ulong> mSelectList = new List<ulong>();

    /// <summary>
    /// 排列类型
    /// </summary>
    private int showtypes = 0;


    /// <summary>
    /// Loaded in Init. Its Index picks which BattleArray is shown, and its GeneralCount caps
    /// mSelectList.
    /// </summary>
    private CFG_Formation conf;
    /// <summary>
    /// 显示的阵列
    /// </summary>
    private BattleArray mUseBattleArray;

    /// <summary>
    /// 当前所点击的位置
    /// </summary>
    private int mIndex;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="Tid">阵法id</param>
    /// <param name="mRoleModel"></param>
    public void Init(int Index, int Tid, List<CreatRoleModel> mRoleModel, Transform mTra)
    {
        conf = Kernel<ConfigLoaderManager>.Instance().GetFormationConfig(Tid);
        mIndex = Index;
        mBattleAttr.Init(Tid, 0);
        // Each Init starts from an empty selection, and ChooseClick grows it from there.
        mSelectList.Clear();

        // Only the entry at position conf.Index is shown and initialised. If conf.Index is outside
        // mList, none is, and mUseBattleArray keeps its previous value.
        for (int i = 0; i < mList.Count; i++)
        {
            if (conf.Index == i)
            {
                mList[i].gameObject.SetActive(true);
                mList[i].Init(mRoleModel, null, mTra);
                mUseBattleArray = mList[i];
            }
            else
            {
                mList[i].gameObject.SetActive(false);
            }
        }
        // True builds or re-initialises the icons for the current view.
        UpdateBattleArray(true);
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="IsSetState">是否刷新图标信息</param>
    private void UpdateBattleArray(bool IsSetState = true)
    {
        // Only the active view is refreshed, so the hidden view's icons go stale until
        // SetDetailedClick switches back with a full rebuild.
        if (IsDetailed)
        {
            Scroll[0].SetActive(true);
            Scroll[1].SetActive(false);
            UpdateDetailed(IsSetState);
        }
        else
        {
            Scroll[1].SetActive(true);
            Scroll[0].SetActive(false);
            UpdateSimple(IsSetState);
        }
    }

    /// <summary>
    /// 刷新详细界面
    /// </summary>
    private void UpdateDetailed(bool IsSetState)
    {
        // GetSortList also recomputes NotHaveGeneralCount, which the tagging below depends on.
        List<GeneralLogic> mList = GetSortList();

        int i = 0;
        for (; i < mList.Count; i++)
        {

            // When false (after a click), icons keep their current ids and only their tags are
            // recomputed. This relies on the sort order being unchanged since the last full
            // rebuild.
            if (IsSetState)
            {
                // A new icon is cloned from the template only when the pool is shorter than the
                // list.
                if (BattleArrayList.Count <= i)
                {
                    var go = Object.Instantiate(mDetailedBattleArrayIcon.gameObject, mDetailedIconParent.transform);

                    var roleItem = go.GetComponent<DetailedBattleArrayIcon>();
                    if (roleItem != null)
                    {
                        roleItem.gameObject.SetActive(true);
                        // This binds the ChooseClick overload that takes DetailedBattleArrayIcon.
                        roleItem.ClickAction = ChooseClick;
                        roleItem.Init(mList[i].instanceId);
                        BattleArrayList.Add(roleItem);
                    }
                }
                else
                {
                    BattleArrayList[i].gameObject.SetActive(true);
                    BattleArrayList[i].Init(mList[i].instanceId);
                }
            }
            // GetSortList moved the unavailable generals to the tail. With 10 generals and 3
            // unavailable, indices 7 to 9 get the language text 11400024.
            if (i >= mList.Count - NotHaveGeneralCount)
            {
                BattleArrayList[i].SetState(true, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400024));
            }
            else
            {
                // The tag is cleared first, so a general that is no longer a repeat loses its old
                // mark.
                BattleArrayList[i].SetState(false, string.Empty);

                // Selected generals are skipped, so only candidates whose addition would duplicate
                // an existing formation are tagged.
                if (!mSelectList.Contains(mList[i].instanceId) && IsRepeat(mList[i].instanceId))
                {
                    BattleArrayList[i].SetState(true, "重复咯");
                }
            }
        }

        // The counter i continues from the list length, so this hides every pooled icon beyond it.
        for (; i < BattleArrayList.Count; i++)
        {
            BattleArrayList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新简单界面
    /// </summary>
    private void UpdateSimple(bool IsSetState)
    {
        // Mirrors UpdateDetailed for the simple pool and template. Both methods need the same
        // change whenever the tagging rules change.
        List<GeneralLogic> mList = GetSortList();

        int i = 0;
        for (; i < mList.Count; i++)
        {

            if (IsSetState)
            {
                if (BattleArraysimpleList.Count <= i)
                {
                    var go = Object.Instantiate(mGeneralHead.gameObject, mGeneralHeadParent.transform);

                    BattleArrayIcon roleItem = go.GetComponent<BattleArrayIcon>();
                    if (roleItem != null)
                    {
                        roleItem.gameObject.SetActive(true);
                        // This binds the ChooseClick overload that takes BattleArrayIcon.
                        roleItem.ClickAction = ChooseClick;
                        roleItem.Init(mList[i].instanceId);
                        BattleArraysimpleList.Add(roleItem);
                    }
                }
                else
                {
                    BattleArraysimpleList[i].gameObject.SetActive(true);
                    BattleArraysimpleList[i].Init(mList[i].instanceId);
                }
            }

            if (i >= mList.Count - NotHaveGeneralCount)
            {
                BattleArraysimpleList[i].SetState(true, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400024));
            }
            else
            {
                BattleArraysimpleList[i].SetState(false, string.Empty);

                if (!mSelectList.Contains(mList[i].instanceId) && IsRepeat(mList[i].instanceId))
                {
                    BattleArraysimpleList[i].SetState(true, "重复咯");
                }
            }
        }

        for (; i < BattleArraysimpleList.Count; i++)
        {
            BattleArraysimpleList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取排序排列
    /// </summary>
    /// <returns></returns>
    private List<GeneralLogic> GetSortList()
    {
        // Reset on every call because the loop below rebuilds the count from scratch.
        NotHaveGeneralCount = 0;
        List<GeneralLogic> mList = Map.master.GetGeneralLogicDic.GetSortList();

        // Any other showtypes value keeps the order returned by GetGeneralLogicDic. OrderBy is
        // stable, so ties keep that order too.
        switch (showtypes)
        {
            case 0:
                mList = mList.OrderBy(s => s.Index).ToList();
                break;
            case 1:
                mList = mList.OrderBy(s => s.Attr.Translevel).ToList();
                break;
            case 2:
                mList = mList.OrderBy(s => s.GetConf().JobType).ToList();
                break;
        }
        List<GeneralLogic> lastList = new List<GeneralLogic>();
        // A general whose formation usage count equals Translevel + 1 is moved out; for Translevel
        // 2, a general already used in 3 formations is moved. Decrementing i after RemoveAt stops
        // the following element from being skipped.
        for (int i = 0; i < mList.Count; i++)
        {
            if (Map.master.GetFormation.GetGeneralInFormationCount(mList[i].instanceId) == Map.master.GetGeneralLogicDic.GetValueT(mList[i].instanceId).Attr.Translevel + 1)
            {
                lastList.Add(mList[i]);
                mList.RemoveAt(i);
                i--;
                NotHaveGeneralCount++;
            }
        }
        // Appending keeps the moved generals in their sorted order at the tail.
        for (int i = 0; i < lastList.Count; i++)
        {
            mList.Add(lastList[i]);
        }
        return mList;
    }

    /// <summary>
    /// 点击选择武将
    /// </summary>
    /// <param name="Head"></param>
    private void ChooseClick(DetailedBattleArrayIcon Head)
    {
        // A selected id is replaced by 0 rather than removed, so the other entries keep their
        // positions in the list given to UpdateGeneral. Clicking 7 on [5,7,9] gives [5,0,9].
        if (mSelectList.Contains(Head.GetId))
        {
            for (int i = 0; i < mSelectList.Count; i++)
            {
                if (mSelectList[i] == Head.GetId)
                {
                    mSelectList[i] = 0;
                    mUseBattleArray.UpdateGeneral(mSelectList);
                    // False only recomputes tags, because a selection change does not alter the
                    // sort order.
                    UpdateBattleArray(false);
                    Head.SetChoose(false);
                    return;
                }
            }
        }
        else
        {
            // A new pick first fills the earliest 0 hole, so clicking 8 on [5,0,9] gives [5,8,9].
            for (int i = 0; i < mSelectList.Count; i++)
            {
                if (mSelectList[i] == 0)
                {
                    mSelectList[i] = Head.GetId;
                    mUseBattleArray.UpdateGeneral(mSelectList);
                    UpdateBattleArray(false);
                    Head.SetChoose(true);

                    return;
                }
            }

            // The list grows only when it has no hole, and only up to conf.GeneralCount. Past
            // that, the click just logs an error and the icon stays unchosen.
            if (mSelectList.Count < conf.GeneralCount)
            {
                mSelectList.Add(Head.GetId);
                mUseBattleArray.UpdateGeneral(mSelectList);
                UpdateBattleArray(false);
                Head.SetChoose(true);
                return;
            }
            MyDebug.LogError("这个阵法只能装备这么多个武将");
        }
    }

    /// <summary>
    /// 点击选择武将
    /// </summary>
    /// <param name="Head"></param>
    private void ChooseClick(BattleArrayIcon Head)
    {
        // Same toggle logic as the DetailedBattleArrayIcon overload, applied to simple-view icons.
        if (mSelectList.Contains(Head.GetId))
        {
            for (int i = 0; i < mSelectList.Count; i++)
            {
                if (mSelectList[i] == Head.GetId)
                {
                    mSelectList[i] = 0;
                    mUseBattleArray.UpdateGeneral(mSelectList);
                    UpdateBattleArray(false);
                    Head.SetChoose(false);
                    return;
                }
            }
        }
        else
        {
            for (int i = 0; i < mSelectList.Count; i++)
            {
                if (mSelectList[i] == 0)
                {
                    mSelectList[i] = Head.GetId;
                    mUseBattleArray.UpdateGeneral(mSelectList);
                    UpdateBattleArray(false);
                    Head.SetChoose(true);

                    return;
                }
            }

            if (mSelectList.Count < conf.GeneralCount)
            {
                mSelectList.Add(Head.GetId);
                mUseBattleArray.UpdateGeneral(mSelectList);
                UpdateBattleArray(false);
                Head.SetChoose(true);
                return;
            }
            MyDebug.LogError("这个阵法只能装备这么多个武将");
        }
    }

    /// <summary>
    /// 激活阵法
    /// </summary>
    public void ActiveClick()
    {
        // Activation needs a full-length list with no 0 holes. Both a short list and a full-length
        // list with a hole open the same one-button prompt instead of sending.
        if (mSelectList.Count == conf.GeneralCount)
        {
            for (int i = 0; i < mSelectList.Count; i++)
            {
                if (mSelectList[i] == 0)
                {
                    //提示布阵数量不够
                    Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400024), null, null);
                    return;
                }
            }
            // mIndex and conf.Id are set in Init, so Init must run before this.
            Kernel<NetworkManager>.Instance().Send_Formation_Active(mIndex, conf.Id, mSelectList);
        }
        else
        {
            //提示布阵数量不够
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400024), null, null);
            return;
        }
    }

    /// <summary>
    /// 进行同阵型检查，是否已经添加过
    /// </summary>
    /// <param name="Id"></param>
    /// <returns></returns>
    private bool IsRepeat(ulong Id)
    {
        // The candidate set is the non-zero selection plus Id. For each unlocked slot with an
        // active formation, it is a repeat if the candidate covers all of that formation's
        // generals, or, once the candidate is full size, if that formation covers the whole
        // candidate. If a formation holds {5,7}, the selection is [5,0] and Id is 7, the candidate
        // {5,7} covers it and the result is true.
        bool mbool = false;
        List<ulong> mDataA = mSelectList.Where(s => s != 0).ToList();
        mDataA.Add(Id);
        for (int i = 0; i < Map.master.GetFormation.UnLockList.Count; i++)
        {
            Formation f = Map.master.GetFormation.UnLockList[i].UseFormation;
            if (f == null)
            {
                continue;
            }
            List<ulong> mDataB = f.GeneralList;

            // The assignment inside the condition keeps the result so the loop can stop at the
            // first match.
            if (mbool = AContainB(mDataA, mDataB))
            {
                break;
            }

            if (mDataA.Count == conf.GeneralCount)
            {
                if (mbool = AContainB(mDataB, mDataA))
                {
                    break;
                }
            }
        }
        return mbool;
    }

    /// <summary>
    /// 检测A是否完全包按含B的所有数据
    /// </summary>
    /// <param name="Adata"></param>
    /// <param name="Bdata"></param>
    /// <returns></returns>
    private bool AContainB(List<ulong> Adata, List<ulong> Bdata)
    {
        // Returns true when Bdata is empty. Duplicates in Bdata are only checked for presence, not
        // for count.
        for (int j = 0; j < Bdata.Count; j++)
        {
            if (!Adata.Contains(Bdata[j]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 打开隐藏排序按钮
    /// </summary>
    /// <param name="IsOpen"></param>
    public void ShowTypeClick(bool IsOpen)
    {
        ShowTypeObj.SetActive(IsOpen);
    }

    /// <summary>
    /// 是否为详细
    /// </summary>
    /// <param name="IsDetail"></param>
    public void SetDetailedClick(bool IsDetail)
    {
        // Switching views uses the default true, so the newly shown pool is rebuilt from the
        // current sort.
        IsDetailed = IsDetail;
        UpdateBattleArray();
    }

    /// <summary>
    /// 设置排序
    /// </summary>
    /// <param name="typeid"></param>
    public void SetTypeClick(int typeid)
    {
        // A new sort order moves generals to different icon positions, so a full rebuild is
        // needed.
        showtypes = typeid;
        UpdateBattleArray();
    }
}
