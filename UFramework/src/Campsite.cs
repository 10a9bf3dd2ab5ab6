/*
 * Map entity for a campsite. It takes its centre cell and full flag from a CampsiteParam,
 * precomputes the nine cells it covers and hooks a click handler onto its sprite. Level data
 * arrives through CampLevelSync, which stores it for CanBeRob and forwards valid arrays to a
 * CampsiteSprite. A click starts the map's touch move toward this entity and marks it as the click
 * target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Campsite : Entity
{
    //实例中心点
    public XY CenterXY { get; private set; }
    //是否full状态

    public bool IsFull { get; private set; }

    private byte[] CampBaseInfoDatas { get; set; }
    //营区中的位置消息列表

    public List<XY> CampRegions { get; set; }

    public override bool Initialize<T>(EntityParam param)
    {
        if (!base.Initialize<T>(param)) return false;

        // param is expected to be a CampsiteParam, since its fields are read straight after the
        // as-cast.
        entityType = EntityType.Campsite;
        CampsiteParam campsiteParam = param as CampsiteParam;
        CenterXY = campsiteParam.xy;
        IsFull = campsiteParam.isFull;

        // 客户端将(-1,-1)(-1,0)(-1,1)(0,1)(1,1)(1,0)(1,-1)(0,-1)8个方向判定为营区中心点形成的营区范围
        XY[] offsets = {
            new XY(-1, 1),
            new XY(0, 1),
            new XY(1, 1),
            new XY(1, 0),
            new XY(1, -1),
            new XY(0, -1),
            new XY(-1, -1),
            new XY(-1, 0)
        };
        // For centre (10,10) the list starts with (9,11), (10,11) and (11,11) and ends with
        // (10,10) itself, nine cells in all.
        CampRegions = new List<XY>();

        foreach (var offset in offsets)
        {
            XY xy = CenterXY + offset;
            CampRegions.Add(xy);
        }
        CampRegions.Add(CenterXY);

        // 仅用于关联事件
        EventTrigger trigger = m_sprite.gameObject.GetComponent<EventTrigger>();

        if (trigger == null)
        {
            trigger = m_sprite.gameObject.AddComponent<EventTrigger>();
        }
        // Clearing the triggers means a repeated Initialize on the same sprite leaves a single
        // click entry.
        trigger.triggers.Clear();

        UnityAction<BaseEventData> call = new UnityAction<BaseEventData>(OnTouch);

        EventTrigger.Entry entry1 = new EventTrigger.Entry();
        entry1.eventID = EventTriggerType.PointerClick;
        entry1.callback.AddListener(call);

        trigger.triggers.Add(entry1);
        return true;
    }

    //营地等级同步更新
    public void CampLevelSync(byte[] newLevelDatas)
    {
        // The array is stored before it is checked, so a null or wrong-length array still becomes
        // what CanBeRob reads; only the sprite update is skipped.
        CampBaseInfoDatas = newLevelDatas;
        if (newLevelDatas == null)
        {
            MyDebug.LogError("营区中基本信息同步时, 传入的新的营帐等级数据数组不能为NULL");
            return;
        }
        if (newLevelDatas.Length != (int)(StringLeng.MAX_CAMPSITE_BASEINFO_CAMPS))
        {
            MyDebug.LogError(string.Format("营区中基本信息同步时, 营帐等级数据长度[{0}]有误, 应该为MAX_CAMPSITE_BASEINFO_CAMPS[{1}]",
                newLevelDatas.Length, StringLeng.MAX_CAMPSITE_BASEINFO_CAMPS));
            return;
        }

        if (m_sprite != null && m_sprite is CampsiteSprite)
        {
            CampsiteSprite img = m_sprite as CampsiteSprite;
            img.CampLevelSync(newLevelDatas);
        }
    }

    // 营区中是否还有帐篷可被抢夺
    public bool CanBeRob()
    {
        // Returns true as soon as any entry is above zero; null or all-zero data gives false.
        if (CampBaseInfoDatas != null) {
            for (var i = 0; i < CampBaseInfoDatas.Length; i++) {
                if(CampBaseInfoDatas[i] > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //图片点击函数 
    private void OnTouch(BaseEventData data)
    {
        // 设置移动
        Map.master.StartTouchMove(GetPosition());
        Map.master.clickTarget = this;
        //图标提示

        if (m_sprite is CampsiteSprite)
        {
            (m_sprite as CampsiteSprite).SetActive();
        }
    }


}
