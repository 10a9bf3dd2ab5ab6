using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Google.Protobuf;
using UFramework;
using UnityEngine;
using Xunit;

// The war rules the war list and the fights rest on: a war's open conditions as CFG_War_Loader reads
// them from the table and Master checks them, and the element/job/weapon restraint tables as
// CFG_GameConfig_Loader builds them. Tables are loaded through the bundle path as the game loads them.
[Collection("Engine")]
public class WarRulesTests : IClassFixture<WarRulesTests.Loaded>
{
    public class Loaded : ConfigTables
    {
        public Loaded()
            : base(new Table<CFG_War_Loader>(CFG_War_Loader.resName, Wars()),
                new Table<CFG_GameConfig_Loader>(CFG_GameConfig_Loader.resName, Restraints()),
                new Table<CFG_Mission_Loader>(CFG_Mission_Loader.resName, Missions()))
        {
        }
    }

    static CFG_War_ARRAY Wars()
    {
        CFG_War_ARRAY table = new CFG_War_ARRAY();
        table.Items.Add(new CFG_War { WarID = 9002, OpenConditions = "null" });
        table.Items.Add(new CFG_War { WarID = 1001, OpenConditions = "[{\"openType\":1,\"value\":9002}]" });
        table.Items.Add(new CFG_War { WarID = 1002, OpenConditions = "[{\"openType\":2,\"value\":5},{\"openType\":3,\"value\":1060}]" });
        table.Items.Add(new CFG_War { WarID = 1003, OpenConditions = "[{\"openType\":9,\"value\":1}]" });
        table.Items.Add(new CFG_War { WarID = 1004, OpenConditions = "[{\"openType\":1," });
        return table;
    }

    static CFG_GameConfig_ARRAY Restraints()
    {
        CFG_GameConfig_ARRAY table = new CFG_GameConfig_ARRAY();
        // Element rows None, Ice, Fire, Thunder: ice beats fire, fire beats thunder, thunder beats ice.
        table.Items.Add(new CFG_GameConfig { Id = (int)eGameConfig.GameConfigRestraintElement0, StrValue = "0,0,0,0" });
        table.Items.Add(new CFG_GameConfig { Id = (int)eGameConfig.GameConfigRestraintElement1, StrValue = "0,0,1,-1" });
        table.Items.Add(new CFG_GameConfig { Id = (int)eGameConfig.GameConfigRestraintElement2, StrValue = "0,-1,0,1" });
        table.Items.Add(new CFG_GameConfig { Id = (int)eGameConfig.GameConfigRestraintElement3, StrValue = "0,1,-1,0" });
        // Weapon rows by eEquipSubClassType (None .. Arch): only the bow row (5) is non-zero.
        for (int i = 0; i < 6; i++)
            table.Items.Add(new CFG_GameConfig { Id = (int)eGameConfig.GameConfigRestraintWeapon0 + i, StrValue = i == 5 ? "0,0,1,-1,0,0" : "0,0,0,0,0,0" });
        // Job rows Job1..Job7 hold the jobs 0..6: the cavalry row (Job3) beats infantry, the archer row (Job6) beats cavalry.
        for (int i = 0; i < 7; i++)
        {
            string row = "0,0,0,0,0,0,0";
            if (i == 2) row = "0,0,0,1,0,0,0";
            if (i == 5) row = "0,0,1,0,0,0,-1";
            table.Items.Add(new CFG_GameConfig { Id = (int)eGameConfig.GameConfigRestraintJob1 + i, StrValue = row });
        }
        table.Items.Add(new CFG_GameConfig { Id = 1000, StrValue = "0.5" });
        table.Items.Add(new CFG_GameConfig { Id = 1020, StrValue = "1.2" });   // the element advantage's attack factor
        return table;
    }

    static CFG_Mission_ARRAY Missions()
    {
        CFG_Mission_ARRAY table = new CFG_Mission_ARRAY();
        // A side mission and a daily one, each done at one NPC and handed in at another.
        table.Items.Add(new CFG_Mission { ID = 2001, MissionType = (int)eMissionType.Branch, ActivNpcId = "7", TargetNpc = 7, DeliverNpcId = 8 });
        table.Items.Add(new CFG_Mission { ID = 3001, MissionType = (int)eMissionType.Day, ActivNpcId = "17", TargetNpc = 17, DeliverNpcId = 18 });
        // A thread mission and a side one, each to win a war, with a story before the war and one after it.
        table.Items.Add(new CFG_Mission { ID = 1001, MissionType = (int)eMissionType.Thread, ActivNpcId = "1", Warid = 1001, Startalk = 1, Endtalk = 2 });
        table.Items.Add(new CFG_Mission { ID = 2002, MissionType = (int)eMissionType.Branch, ActivNpcId = "1", Warid = 1002, Startalk = 3, Endtalk = 4 });
        return table;
    }

    readonly ConfigLoaderManager m_manager;

    public WarRulesTests(Loaded loaded)
    {
        m_manager = loaded.Manager;
    }

    [Fact]
    public void AWarOpensOnlyWhenEveryConditionOfItsRowIsMet()
    {
        m_manager.AssignInstance();
        Master master = new Master();

        Assert.True(master.CheckWarOpened(9002));                   // "null": no conditions
        Assert.False(master.CheckWarOpened(1001));                  // needs war 9002 passed
        Assert.False(master.CheckWarOpened(1002));                  // needs renown level 5 and mission 1060
        Assert.False(master.CheckWarOpened(1003));                  // an unknown condition type never opens
        Assert.True(master.CheckWarOpened(1004));                   // unreadable conditions are dropped
        Assert.False(master.CheckWarOpened(4242));                  // no such war

        master.PassedWarSet = new System.Collections.Generic.HashSet<uint> { 9002 };
        Assert.True(master.CheckWarOpened(1001));
        Assert.True(master.CheckWarPassed(9002));
        Assert.False(master.CheckWarPassed(1001));

        master.SetRenown(5, 0);
        Assert.False(master.CheckWarOpened(1002));                  // level reached, mission not done
        master.GetTask.Complete.Add(1060);
        Assert.True(master.CheckWarOpened(1002));
        master.SetRenown(4, 0);
        Assert.False(master.CheckWarOpened(1002));                  // mission done, level one short

        master.PassedWarSet = null;                                  // a sync with no set clears the passed wars
        Assert.False(master.CheckWarOpened(1001));
    }

    [Fact]
    public void ADoneSideOrDailyMissionTalksOnlyAtItsDeliveryNpc()
    {
        m_manager.AssignInstance();
        global::Task task = new global::Task();
        task.Branch.Add(new Mission { MissionId = 2001, Missiontype = eMissionType.Branch });   // no targets left: done
        task.Daily.Add(new Mission { MissionId = 3001, Missiontype = eMissionType.Day });

        Assert.Equal(0, task.GetMissionTalk(7));
        Assert.Equal(2001, task.GetMissionTalk(8));
        Assert.Equal(0, task.GetMissionTalk(17));
        Assert.Equal(3001, task.GetMissionTalk(18));
    }

    [Fact]
    public void AnOpenMissionsWarTellsItsStartStoryBeforeItAndItsEndStoryAfterIt()
    {
        m_manager.AssignInstance();
        Master saved = Map.master;
        Map.master = new Master();
        try
        {
            Mission thread = new Mission { MissionId = 1001, Missiontype = eMissionType.Thread };
            thread.Target.Add(new MissionTarget(eMissionTargetType.Clearance, 1001, 0, 1));
            Map.master.GetTask.Thread.Add(thread);
            Mission side = new Mission { MissionId = 2002, Missiontype = eMissionType.Branch };
            side.Target.Add(new MissionTarget(eMissionTargetType.Clearance, 1002, 0, 1));
            Map.master.GetTask.Branch.Add(side);

            Assert.Equal(1, Helper.GetPlotDialogue(true, 1001));
            Assert.Equal(2, Helper.GetPlotDialogue(false, 1001));
            Assert.Equal(3, Helper.GetPlotDialogue(true, 1002));
            Assert.Equal(4, Helper.GetPlotDialogue(false, 1002));
            Assert.Equal(0, Helper.GetPlotDialogue(false, 9002));
        }
        finally
        {
            Map.master = saved;
        }
    }

    // The tables write their factors with a decimal point; a device whose locale writes a decimal comma reads them alike.
    [Fact]
    public void AFactorOfTheTablesReadsTheSameUnderACommaLocale()
    {
        m_manager.AssignInstance();
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            elementRelationship element = new elementRelationship();
            element.UpdateMyself(1);
            Assert.Equal(1.2f, element.atk);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void RestraintsAreLookedUpByAttackerRowAndDefenderColumn()
    {
        Assert.Equal(1, m_manager.GetElementRelationship(eElementType.Ice, eElementType.Fire));
        Assert.Equal(-1, m_manager.GetElementRelationship(eElementType.Fire, eElementType.Ice));
        Assert.Equal(1, m_manager.GetElementRelationship(eElementType.Thunder, eElementType.Ice));
        Assert.Equal(0, m_manager.GetElementRelationship(eElementType.None, eElementType.Fire));
        Assert.Equal(0, m_manager.GetElementRelationship((eElementType)(-1), eElementType.Fire));

        Assert.Equal(1, m_manager.GetJobRelationship(eGeneralJobType.EmEGeneralJobTypeCavalry, eGeneralJobType.EmEGeneralJobTypeInfantry));
        Assert.Equal(1, m_manager.GetJobRelationship(eGeneralJobType.EmEGeneralJobTypeArcher, eGeneralJobType.EmEGeneralJobTypeCavalry));
        Assert.Equal(-1, m_manager.GetJobRelationship(eGeneralJobType.EmEGeneralJobTypeArcher, eGeneralJobType.EmEGeneralJobTypeStrategicAdviser));
        Assert.Equal(0, m_manager.GetJobRelationship(eGeneralJobType.EmEGeneralJobTypeInfantry, eGeneralJobType.EmEGeneralJobTypeCavalry));

        Assert.Equal(1, m_manager.GetWeaponRelationship(eEquipSubClassType.Arch, eEquipSubClassType.LongWeapon));
        Assert.Equal(-1, m_manager.GetWeaponRelationship(eEquipSubClassType.Arch, eEquipSubClassType.Shield));
        Assert.Equal(0, m_manager.GetWeaponRelationship(eEquipSubClassType.LongWeapon, eEquipSubClassType.Arch));
    }
}
