/*
 * Keeps a screen-space name label positioned over a hero or the master on the map. InitHero or
 * InitMaster store the entity's instance id and the camera; for a matching entity type they also
 * set the name text and the name-point transform. MyUpdate finds a missing camera or transform and
 * mirrors the hero's IsDisplayed flag into the label's active state through IsShow. It then moves
 * the label to the camera's screen projection of the name point. IsEqual lets an owner find the
 * label for an instance id.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 名字头的类
/// </summary>
public class MapNameHead : MonoBehaviour
{
    public Text mHeadName;
    private Camera mCamera;
    /// <summary>
    /// Name point whose world position is projected to place the label.
    /// </summary>
    private Transform tra;
    /// <summary>
    /// Instance id used to look the entity up again on every MyUpdate.
    /// </summary>
    private ulong Id;
    /// <summary>
    /// Last visibility applied to the label; it starts true.
    /// </summary>
    private bool IsShow = true;

    /// <summary>
    /// Name and transform are set only for a Hero; otherwise only the id and camera are stored, and
    /// MyUpdate later resolves the transform.
    /// </summary>
    public void InitHero(Entity mEntity, Camera m_Camera)
    {
        Id = mEntity.instanceId;
        mCamera = m_Camera;
        if (mEntity is Hero)
        {
            Hero mHero = mEntity as Hero;
            if (mHero != null)
            {
                mHeadName.text = mHero.entityName;
                tra = mHero.GetNamePoint();
            }
        }
    }
    /// <summary>
    /// Hides the label; UnActiveCallBack below shows it.
    /// </summary>
    void ActiveCallBack()
    {
        base.gameObject.SetActive(false);
    }
    void UnActiveCallBack()
    {
        base.gameObject.SetActive(true);
    }

    /// <summary>
    /// Virtual so MpaMasterNameHead can override it.
    /// </summary>
    public virtual void InitMaster(Entity mEntity, Camera m_Camera)
    {
        Id = mEntity.instanceId;
        mCamera = m_Camera;
        if (mEntity is Master)
        {
            Master mHero = mEntity as Master;
            if (mHero != null)
            {
                mHeadName.text = mHero.entityName;
                tra = mHero.GetNamePoint();
            }
        }
    }
    public virtual void MyUpdate()
    {
        //查找video摄像机
        if (mCamera == null)
        {
            // A missing camera is taken from the scene's CameraController object, and the lookup
            // repeats until one is found.
            CameraController tCameraController = GameObject.FindObjectOfType<CameraController>();
            if (tCameraController != null)
            {
                mCamera = tCameraController.gameObject.GetComponent<Camera>();
            }
        }
        //查找Trans
        if (tra == null && Map.master != null)
        {
            // The master is matched directly by id, and other ids are looked up in the current
            // map. If that yields no Hero, the master's name point is used instead.
            Entity e;
            if (this.Id == Map.master.instanceId)
            {
                e = Map.master;
            }
            else
            {
                e = Kernel<WorldManager>.Instance().map.GetEntity(Id);
            }
            if (e != null && e is Hero)
            {
                tra = (e as Hero).GetNamePoint();
            }
            else if (Map.master != null)
            {
                tra = Map.master.GetNamePoint();
            }
        }
        //trans还有cmaera不为空
        if (tra != null && mCamera != null)
        {
            //找到对应的Entity
            Entity _EntityTemp;
            // The entity is fetched anew each pass, so a removed entity simply stops the label
            // from being moved.
            if (Map.master != null && this.Id == Map.master.instanceId)
            {
                _EntityTemp = Map.master;
            }
            else
            {
                _EntityTemp = Kernel<WorldManager>.Instance().map.GetEntity(Id);
            }
            if (null != _EntityTemp && _EntityTemp is Hero)
            {
                // This branch keeps IsShow equal to the hero's IsDisplayed. If both are true, the
                // label is only made active. If both are false, it is made inactive and the method
                // returns. If they differ, IsShow flips to match and is applied, and the method
                // returns when the label is now hidden. Example: IsShow true and the hero hidden
                // gives IsShow false, a deactivated label and no move.
                if (((Hero)_EntityTemp).IsDisplayed == IsShow && IsShow)
                {
                    if (this.gameObject.activeSelf != IsShow)
                    {
                        this.gameObject.SetActive(IsShow);
                    }
                }
                else
                {
                    if (((Hero)_EntityTemp).IsDisplayed == IsShow && !IsShow)
                    {
                        //如果这时候没有隐藏，就隐藏
                        if (this.gameObject.activeSelf != IsShow)
                        {
                            this.gameObject.SetActive(IsShow);
                        }
                        return;
                    }
                    IsShow = !IsShow;
                    //如果这时候没有隐藏，就隐藏
                    if (this.gameObject.activeSelf != IsShow)
                    {
                        this.gameObject.SetActive(IsShow);
                    }
                    //如果这时候是影藏，直接返回不走下面的代码
                    if (!IsShow)
                        return;
                }
                // The name point is re-read before projecting, in case the hero's transform
                // changed.
                tra = (_EntityTemp as Hero).GetNamePoint();
                //将传入的坐标转为屏幕坐标
                this.transform.position = mCamera.WorldToScreenPoint(tra.position);
            }
        }
        else if (IsShow)
        {
            //赋值
            IsShow = false;
            // Without a transform or camera, the label is hidden once. When both appear later and
            // the hero is displayed, the mismatch above flips IsShow back to true.
            this.gameObject.SetActive(IsShow);
        }
    }
    /// <summary>
    /// Compares against the instance id stored by InitHero or InitMaster.
    /// </summary>
    public bool IsEqual(ulong instansid)
    {
        return Id == instansid;

    }
}
