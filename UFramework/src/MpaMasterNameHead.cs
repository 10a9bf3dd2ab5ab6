/*
 * Subclass of MapNameHead whose overrides only call the base methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class MpaMasterNameHead : MapNameHead
{
    public override void InitMaster(Entity mEntity, Camera m_Camera)
    {
        base.InitMaster(mEntity, m_Camera);
    }
    public override void MyUpdate()
    {
        base.MyUpdate();
    }
}
