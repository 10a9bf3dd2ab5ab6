/*
 * Abstract base for ranger entity parameters, adding two move-speed fields to EntityParam.
 */
using UnityEngine;

public abstract class RangerParam : EntityParam
{
    public float moveSpeedCity;
    public float moveSpeedWorld;
}
