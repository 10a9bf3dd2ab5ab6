/*
 * Monster entity and its parameters, adding a template id to AttackerParam.
 */
using UnityEngine;
using UFramework;

public class MonsterParam : AttackerParam
{
    public int templateID;
}

public class Monster : Attacker
{
}
