/*
 * Sets up a map transfer gate placed in the scene. Awake makes sure the gate has a trigger
 * collider. Start loads the gate config by template id, looks up the target map config through
 * GateMapId, and creates a transfer gate entity in the world map, named by the gate's language
 * entry. If no gate config is found, Start returns before creating the entity.
 */
using System;
using UnityEngine;

public class Transfergate : MonoBehaviour
{
    public int m_transfergateTId;
    public UFramework.CFG_TransferGate _transfergateCfg { get; private set; }
    public UFramework.CFG_Map _targetMapCfg { get; private set; }
    public static Action<UFramework.CFG_TransferGate> OnMasterEnterTransfergate = null;
    public static Action OnMasterExitTransfergate = null;
    public DirectionType mtype = DirectionType.L;

    public static UFramework.CFG_TransferGate TriggeredMapCfg = null;

    void Awake()
    {
        // A trigger box is added only when no box collider exists, so one set up in the scene is
        // kept.
        if(GetComponent<BoxCollider2D>() == null) //fixbug 须至少有一种碰撞体，这里补上触发碰撞
        {
            BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
        }
    }

    void Start()
    {
        ConfigLoaderManager manager = Kernel<ConfigLoaderManager>.Instance();
        _transfergateCfg = manager.GetTransfergateConfig(m_transfergateTId);
        if (_transfergateCfg != null)
        {
            _targetMapCfg = manager.GetMapConfig(_transfergateCfg.GateMapId);
        }
        else
        {
            return;
        }

        TransGateParam param = new TransGateParam();
        param.templateID = m_transfergateTId;
        param.name = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(_transfergateCfg.Name);
        param.spriteRes = this.gameObject;
        param.pos = transform.position;
        param.direction = mtype;

        Entity entity = Kernel<WorldManager>.Instance().map.CreateEntity(EntityType.TransferGate, param);
    }
}
