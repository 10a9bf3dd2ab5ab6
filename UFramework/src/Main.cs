/*
 * Starts up the game from one MonoBehaviour. Awake turns logging on, starts an analytics session
 * and launches a coroutine that adds every manager through a KernelManager in a fixed order. Each
 * yield waits for one step, so asset bundles are ready before the config tables load, and every
 * table is loaded before input, network, audio and the pools are created. Login is entered only
 * after all of these. Pause and quit events resume or stop the analytics session.
 */
using System.Collections;

using UnityEngine;

public class Main : MonoBehaviour
{
    void Awake()
    {
        MyDebug.isOpenLog = true;
        TapDB.onStart("YOUR_TAPDB_APP_ID", "0", "v1.0", true);

        StartCoroutine(Startup());
    }

    IEnumerator Startup()
    {
        KernelManager kernelMgr = new KernelManager();

        //这两个在资源配置管理器之前
        AssetBundleManager ResMgr = kernelMgr.AddKernel<AssetBundleManager>();
        // Startup waits here until the asset bundle manager finishes initializing, so every later
        // step can use it.
        AssetBundleInitializeOperation abInitOp = ResMgr.Initialize();
        yield return abInitOp;

        WorldManager worldMgr = kernelMgr.AddKernel<WorldManager>();

        UIManager uiMgr = kernelMgr.AddKernel<UIManager>();

        // The loading window opens before any config table loads, so it is on screen while the
        // loads below run.
        Kernel<UIManager>.Instance().OpenWindow("WindowLoading", true);

        ConfigLoaderManager configMgr = kernelMgr.AddKernel<ConfigLoaderManager>();

        // Tables load one at a time; each yield resumes only after that load completes.
        yield return configMgr.LoadConfig<CFG_Language_Loader>(CFG_Language_Loader.resName);

        yield return configMgr.LoadConfig<CFG_Map_Loader>(CFG_Map_Loader.resName);

        yield return configMgr.LoadConfig<CFG_Campsite_Loader>(CFG_Campsite_Loader.resName);
        yield return configMgr.LoadConfig<CFG_War_Loader>(CFG_War_Loader.resName);
        
        yield return configMgr.LoadConfig<CFG_Player_Loader>(CFG_Player_Loader.resName);
        
        yield return configMgr.LoadConfig<CFG_General_Loader>(CFG_General_Loader.resName);        
        
        yield return configMgr.LoadConfig<CFG_TransferGate_Loader>(CFG_TransferGate_Loader.resName);

        yield return configMgr.LoadConfig<CFG_Skill_Loader>(CFG_Skill_Loader.resName);

        yield return configMgr.LoadConfig<CFG_ServerUrl_Loader>(CFG_ServerUrl_Loader.resName);

        yield return configMgr.LoadConfig<CFG_Item_Loader>(CFG_Item_Loader.resName);
        yield return configMgr.LoadConfig<CFG_ItemConsume_Loader>(CFG_ItemConsume_Loader.resName);
        yield return configMgr.LoadConfig<CFG_ItemEquip_Loader>(CFG_ItemEquip_Loader.resName);

        yield return configMgr.LoadConfig<CFG_GameConfig_Loader>(CFG_GameConfig_Loader.resName);

        yield return configMgr.LoadConfig<CFG_LevelUpGeneral_Loader>(CFG_LevelUpGeneral_Loader.resName);
        yield return configMgr.LoadConfig<CFG_LevelUpPlayer_Loader>(CFG_LevelUpPlayer_Loader.resName);

        //NPC
        yield return configMgr.LoadConfig<CFG_Npc_Loader>(CFG_Npc_Loader.resName);

        //任务
        yield return configMgr.LoadConfig<CFG_Mission_Loader>(CFG_Mission_Loader.resName);
        yield return configMgr.LoadConfig<CFG_Rewards_Loader>(CFG_Rewards_Loader.resName);

        yield return configMgr.LoadConfig<CFG_OtherItem_Loader>(CFG_OtherItem_Loader.resName);
        
        yield return configMgr.LoadConfig<CFG_AI_Loader>(CFG_AI_Loader.resName);

        //商店
        yield return configMgr.LoadConfig<CFG_Shop_Loader>(CFG_Shop_Loader.resName);

        //名称
        yield return configMgr.LoadConfig<CFG_RandomName_Loader>(CFG_RandomName_Loader.resName);

        yield return configMgr.LoadConfig<CFG_MaskWord_Loader>(CFG_MaskWord_Loader.resName);

        //随从
        yield return configMgr.LoadConfig<CFG_Pub_Loader>(CFG_Pub_Loader.resName);

        //阵法
        yield return configMgr.LoadConfig<CFG_Formation_Loader>(CFG_Formation_Loader.resName);

        //剧情对白
        yield return configMgr.LoadConfig<CFG_PlotDialogue_Loader>(CFG_PlotDialogue_Loader.resName);

        //地形
        yield return configMgr.LoadConfig<CFG_TileAttr_Loader>(CFG_TileAttr_Loader.resName);

        //buff
        yield return configMgr.LoadConfig<CFG_Buff_Loader>(CFG_Buff_Loader.resName);

        yield return configMgr.LoadConfig<CFG_PassiveSkill_Loader>(CFG_PassiveSkill_Loader.resName);

        // These managers are added after every table has loaded, and none of them is waited on.
        InputManager inputMgr = kernelMgr.AddKernel<InputManager>();
        NetworkManager networkMgr = kernelMgr.AddKernel<NetworkManager>();
        AudioManager audioMgr = kernelMgr.AddKernel<AudioManager>();

        SetUpManager setUpMgr = kernelMgr.AddKernel<SetUpManager>();

        // Each pool's Initialize is yielded, so its setup finishes before the next pool is added.
        yield return kernelMgr.AddKernel<LoginPool>().Initialize();
        yield return kernelMgr.AddKernel<MapPool>().Initialize();

        yield return kernelMgr.AddKernel<WarPool>().Initialize();
        yield return kernelMgr.AddKernel<FightPool>().Initialize();

        yield return kernelMgr.AddKernel<ChatManager>();
        yield return kernelMgr.AddKernel<FPSCounter>();

        // Login is entered last, after all managers and pools exist, and the name-head window is
        // opened after it.
        Kernel<WorldManager>.Instance().EnterLogin();

        Kernel<UIManager>.Instance().OpenWindow("WindowNameHead");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus false means the app is coming back to the foreground, so the session
        // resumes; true stops it.
        if (pauseStatus == false)
        {
            TapDB.onResume();
        }
        else
        {
            TapDB.onStop();
        }

        Debug.Log("OnApplicationPause");
    }

    void OnApplicationQuit()
    {
        TapDB.onStop();

        Debug.Log("OnApplicationQuit");
    }
}
