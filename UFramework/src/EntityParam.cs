/*
 * Abstract base of the entity parameter objects that Initialize receives; subclasses such as
 * CampsiteParam add their own public fields.
 */
using UnityEngine;

public abstract class EntityParam
{
    public ulong instanceId;                    //生物实列ID“
    public string name;                             //生物默认名称
    public string spriteResName;              // 实物资源名
    public GameObject spriteRes;              // 实物资源
    public Vector2 pos;                              //生物初始化位置
    public DirectionType direction;          //默认方向
}
