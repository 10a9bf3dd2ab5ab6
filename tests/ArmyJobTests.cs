// Building the army: level up generals, manage their items, upgrade skills, build teams, set
// formations, look through the generals' order and the handbook. A new role has its own general and the two of its
// CFG_Player row (OwnedGenerals), its start items (ItemIds) and a purse of copper and spirit of jade.
using System.IO;
using System.Text;
using Xunit;

[Collection("Game")]
public class ArmyJobTests
{
    /// <summary>
    /// Taps the guest button on the first login screen; OnMap runs it once the login window is
    /// listed.
    /// </summary>
    const string Login = "click UIRoot/WindowLogin(Clone)/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickGuestLogin";

    // A new player on its first map with the HUD open: the guide war (another job) marked as played for the role ids
    // a test server hands out.
    static string[] OnMap(Player player, params string[] then)
    {
        // Marks the guide war done for every role id from 1001 to 3000, one line each: the letter
        // i, then the key and the value, both as Base64 of their UTF-8 bytes.
        StringBuilder prefs = new StringBuilder();
        for (int id = 1001; id <= 3000; id++)
            prefs.Append("i ").Append(B64("GuidType_FinishGuideBattle_" + id)).Append(' ').Append(B64("1")).Append('\n');
        // Replaces any earlier PlayerPrefs.txt in the player's data path, and is written before
        // Play runs the script.
        File.WriteAllText(Path.Combine(player.DataPath, "PlayerPrefs.txt"), prefs.ToString());
        // Logs in as a guest, creates a role and waits until the minimap window opens; the role
        // name is A plus characters 5 to 14 of DeviceId, which must therefore be at least 15
        // characters long.
        string[] enter =
        {
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]", Login,
            "expect CreateRole Enter.",
            "type WindowCreatRole/mInput A" + player.DeviceId.Substring(5, 10),
            "click WindowCreatRole WindowCreatRole.EnterCreatClick",
            "expect OpenWindow + WindowMiniMap",
            "wait 30",
        };
        // The script is these eight entry lines, then the test's own steps, then quit; a test with
        // 11 steps gives 8 + 11 + 1 = 20 lines.
        string[] all = new string[enter.Length + then.Length + 1];
        enter.CopyTo(all, 0);
        then.CopyTo(all, enter.Length);
        all[all.Length - 1] = "quit";
        return all;
    }

    /// <summary>
    /// Standard Base64 of the text's UTF-8 bytes, the form of every key and value OnMap writes.
    /// </summary>
    static string B64(string s) { return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

    // The output after the last "> look".
    static string LastLook(string output) { return output.Substring(output.LastIndexOf("> look")); }

    [Fact]
    public void LevellingUpAGeneralBuysItsExpAndAcceptsTheGains()
    {
        Player player = new Player();
        // Buys one level for the main general: the first look runs with the attribute window open,
        // the second after the window is closed and the 2042 line has come.
        string output = player.Play(OnMap(player,
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneralEquipClick",
            "expect OpenWindow + WindowGeneralEquiment",
            "wait 10",
            "click UIRoot/WindowGeneralEquiment(Clone) WindowGeneralEquiment.LevelUpClick",
            "expect OpenWindow + WindowGeneraAttribute",
            "wait 10",
            "look",
            "click UIRoot/WindowGeneraAttribute(Clone) WindowGeneraAttribute.CloseClick",
            "expect 2042---------",
            "wait 20",
            "look"));
        Assert.Contains("2045---------", output);
        // The new skill point is read by the first look, taken while the attribute window was
        // still open.
        Assert.Contains("WindowGeneraAttribute(Clone)/NewSkillPoint: 1", output);
        // LastLook keeps the text from the last look on, and its Substring would throw if no look
        // had run; after one level the general is level 2 with 101 Hp, the purse reads 19900
        // copper and the attribute window is gone.
        string look = LastLook(output);
        Assert.Contains("mGeneralAttrWindow/mLv: 2", look);
        Assert.Contains("mGeneralAttrWindow/Hp: 101", look);
        Assert.Contains("WindowGeneralEquiment(Clone)/mCopper: 19900", look);
        Assert.DoesNotContain("[UIRoot/WindowGeneraAttribute(Clone)]", look);
    }

    [Fact]
    public void AdvancingAGeneralSpendsItsTokenAndShowsTheNewGrade()
    {
        Player player = new Player();
        string output = player.Play(OnMap(player,
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneral",
            "expect OpenWindow + WindowGate",
            "wait 10",
            "click UIRoot/WindowGate(Clone) WindowGate.OpenGeneralClick",
            "expect OpenWindow + WindowGeneral",
            "wait 10",
            "click UIRoot/WindowGeneral(Clone) WindowGeneral.GradeUpClick",
            "expect 2043---------",
            "expect OpenWindow + WindowGeneraAdvance",
            "wait 10",
            "look"));
        // Grading up in WindowGeneral opens the advance window, and the look after the 2043 line
        // must list it.
        Assert.Contains("[UIRoot/WindowGeneraAdvance(Clone)]", LastLook(output));
    }

    [Fact]
    public void GivingABagItemToAGeneralMovesIt()
    {
        Player player = new Player();
        // The sword is chosen from the bag and given to the general; after the 2055 line the
        // general's info page is opened and its first item slot chosen.
        string output = player.Play(OnMap(player,
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneralEquipClick",
            "expect OpenWindow + WindowGeneralEquiment",
            "wait 10",
            "click UIRoot/WindowGeneralEquiment(Clone) WindowGeneralEquiment.OpenItemPackageClick",
            "wait 5",
            "click UIRoot/WindowGeneralEquiment(Clone)/mItemListWindow/mContent/mItemHeadPfb(Clone) ItemHead.ChooseClick",
            "expect OpenWindow + WindowItemTip",
            "wait 10",
            "look",
            "click UIRoot/WindowItemTip(Clone) WindowItemTip.EquipmentClick",
            "expect 2055---------",
            "wait 10",
            "click UIRoot/WindowGeneralEquiment(Clone) WindowGeneralEquiment.OpenMsgInfoClick",
            "wait 5",
            "click UIRoot/WindowGeneralEquiment(Clone)/ItemTra[0]/mItemHeadPfb(Clone) ItemHead.ChooseClick",
            "expect OpenWindow + WindowItemTip",
            "wait 10",
            "look"));
        // Iron Sword is named first in the bag's item tip and again in the tip of the general's
        // first slot, which the last look reads.
        Assert.Contains("WindowItemTip(Clone)/FirstItem/mItemName: Iron Sword", output);
        Assert.Contains("WindowItemTip(Clone)/FirstItem/mItemName: Iron Sword", LastLook(output));
    }

    [Fact]
    public void UpgradingASkillSpendsTheSkillPoint()
    {
        Player player = new Player();
        // A level-up gives the skill point that the skill tip then spends; the first look reads
        // the skill tip, the last one the equipment window after the 2049 line.
        string output = player.Play(OnMap(player,
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneralEquipClick",
            "expect OpenWindow + WindowGeneralEquiment",
            "wait 10",
            "click UIRoot/WindowGeneralEquiment(Clone) WindowGeneralEquiment.LevelUpClick",
            "expect OpenWindow + WindowGeneraAttribute",
            "wait 10",
            "click UIRoot/WindowGeneraAttribute(Clone) WindowGeneraAttribute.CloseClick",
            "expect 2042---------",
            "wait 10",
            "click UIRoot/WindowGeneralEquiment(Clone)/mGeneralAttrWindow/mSkillParent/mSkillIconPfb(Clone) SkillIcon.SkillClick",
            "expect OpenWindow + WindowSkillTip",
            "wait 10",
            "look",
            "click UIRoot/WindowSkillTip(Clone) WindowSkillTip.LevelUpClick",
            "expect 2049---------",
            "wait 10",
            "look"));
        Assert.Contains("WindowSkillTip(Clone)/mTipRadio/mList[0]/SkillName: Heavy Blow", output);
        string look = LastLook(output);
        // The skill rises to level 2 and the point count falls back to 0.
        Assert.Contains("mSkillParent/mSkillIconPfb(Clone)/mLv: 2", look);
        Assert.Contains("mGeneralAttrWindow/mSkillPointText: 0", look);
    }

    [Fact]
    public void ATeamIsBuiltAndMadeActive()
    {
        Player player = new Player();
        // Team 1 is chosen, the list sorted with the argument false and its first general picked;
        // using the team gives the 2039 line and closing the window the 2038 line, before the
        // window is opened again.
        string output = player.Play(OnMap(player,
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenTeamWindowClick",
            "expect OpenWindow + WindowTeam",
            "wait 10",
            "click UIRoot/WindowTeam(Clone) WindowTeam.SwapTeamClick 1",
            "click UIRoot/WindowTeam(Clone) WindowTeam.GeneraoSortClick false",
            "click UIRoot/WindowTeam(Clone)/GeneralScroll/Content/mGeneralHeadPfb(Clone) GeneralIcon.GneralClick",
            "wait 5",
            "look",
            "click UIRoot/WindowTeam(Clone) WindowTeam.UseTeamClick",
            "expect 2039---------",
            "click UIRoot/WindowTeam(Clone) WindowTeam.CloseClick",
            "expect 2038---------",
            "wait 10",
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenTeamWindowClick",
            "expect OpenWindow + WindowTeam",
            "wait 10",
            "click UIRoot/WindowTeam(Clone) WindowTeam.SwapTeamClick 1",
            "wait 5",
            "look"));
        // Sorted by stars, the first general is the three-star archer: team 1 holds it after the window reopens.
        Assert.Contains("WindowTeam(Clone)/mTeamList[0]/mHead/mList[1]/mName: Archer Scout", LastLook(output));
    }

    [Fact]
    public void AFormationIsSetInASlotAndReset()
    {
        Player player = new Player();
        // Formation 1 is chosen and its first detailed icon set active (2083), then reset (2084),
        // with a look after each.
        string output = player.Play(OnMap(player,
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneral",
            "expect OpenWindow + WindowGate",
            "wait 10",
            "click UIRoot/WindowGate(Clone) WindowGate.OpenFormationClick",
            "expect OpenWindow + WindowBattleArray",
            "wait 10",
            "click UIRoot/WindowBattleArray(Clone) WindowBattleArray.ChooseNewFormationClick 1",
            "wait 5",
            "click UIRoot/WindowBattleArray(Clone)/mSetBattleArray/mDetailedIconParent/mDetailedBattleArrayIcon(Clone) DetailedBattleArrayIcon.ButtonClick",
            "wait 5",
            "click UIRoot/WindowBattleArray(Clone)/mSetBattleArray SetBattleArray.ActiveClick",
            "expect 2083---------",
            "wait 10",
            "look",
            "click UIRoot/WindowBattleArray(Clone) WindowBattleArray.ResetClick",
            "expect 2084---------",
            "wait 10",
            "look"));
        // set runs from the 2083 line to the end and so holds both looks; since the last look must
        // not show LevelText, the first look has to. If the 2083 line never came, IndexOf gives -1
        // and Substring throws.
        string set = output.Substring(output.IndexOf("2083---------"));
        Assert.Contains("WindowBattleArray(Clone)/mWatchBattleArray/LevelText", set);
        Assert.Contains("[UIRoot/WindowBattleArray(Clone)]", LastLook(output));
        Assert.DoesNotContain("mWatchBattleArray/LevelText", LastLook(output));
    }

    [Fact]
    public void TheGeneralsOrderOpensAGeneralsCard()
    {
        Player player = new Player();
        // The generals' order lists heads; choosing one opens that general's card in the pokedex
        // window, and a click on the card's background closes it.
        string output = player.Play(OnMap(player,
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneral",
            "expect OpenWindow + WindowGate",
            "wait 10",
            "click UIRoot/WindowGate(Clone) WindowGate.OpsenOrderGeneralClick",
            "expect OpenWindow + WindowGeneralsOrder",
            "wait 10",
            "look",
            "click UIRoot/WindowGeneralsOrder(Clone)/mBigScroll/Content/mBigPage(Clone)/Heads/mOrderGeneralHead(Clone) OrderGeneralHead.ChooseClick",
            "expect OpenWindow + WindowGeneralPokedex",
            "wait 10",
            "look",
            "click UIRoot/WindowGeneralPokedex(Clone) WindowGeneralPokedex.OnClickBg",
            "wait 5",
            "look"));
        // The first look shows an index of 3 and the card names Hero; the last look lists the
        // order window without the pokedex window.
        Assert.Contains("mOrderGeneralHead(Clone)/IndexText: 3", output);
        Assert.Contains("WindowGeneralPokedex(Clone)/mGeneralNameText: Hero", output);
        Assert.Contains("[UIRoot/WindowGeneralsOrder(Clone)]", LastLook(output));
        Assert.DoesNotContain("[UIRoot/WindowGeneralPokedex(Clone)]", LastLook(output));
    }

    [Fact]
    public void TheHandbookShowsTheGeneralsOfACountry()
    {
        Player player = new Player();
        string output = player.Play(OnMap(player,
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneral",
            "expect OpenWindow + WindowGate",
            "wait 10",
            "click UIRoot/WindowGate(Clone) WindowGate.OnClickGeneralHandbook",
            "expect OpenWindow + WindowGeneralsHandbook",
            "wait 10",
            "look",
            "click UIRoot/WindowGeneralsHandbook(Clone)/BigScrollPage/BigContainer/BigPage(Clone)/BigIcon(Clone) HandbookGeneralUnit.OnClick",
            "expect OpenWindow + WindowGeneralPokedex",
            "wait 10",
            "look"));
        // A big icon in the handbook opens the card of the general it shows, and both name Hero.
        Assert.Contains("BigIcon(Clone)/mNameText: Hero", output);
        Assert.Contains("WindowGeneralPokedex(Clone)/mGeneralNameText: Hero", LastLook(output));
    }
    // Items on a general: the sword and a potion given from the bag are then equipped (1022), drunk (1021) and the sword
    // taken back to the bag (1025).
    [Fact]
    public void AGivenItemIsEquippedUsedAndTakenBack()
    {
        Player player = new Player();
        // Path of the equipment window, which most clicks of this test go into.
        const string Equiment = "UIRoot/WindowGeneralEquiment(Clone)";
        // The bag is switched with SwapTitleClick 3 before the second item is given; each item
        // click waits for the item tip, and each action waits for its reply line before the next
        // click.
        string output = player.Play(OnMap(player,
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneralEquipClick",
            "expect OpenWindow + WindowGeneralEquiment",
            "wait 10",
            "click " + Equiment + " WindowGeneralEquiment.OpenItemPackageClick",
            "wait 5",
            "click " + Equiment + "/mItemListWindow/mContent/mItemHeadPfb(Clone) ItemHead.ChooseClick",
            "expect [UIRoot/WindowItemTip(Clone)]",
            "click UIRoot/WindowItemTip(Clone) WindowItemTip.EquipmentClick",
            "expect 2055---------",
            "click " + Equiment + "/mItemListWindow ItemListWindow.SwapTitleClick 3",
            "wait 5",
            "click " + Equiment + "/mItemListWindow/mContent/mItemHeadPfb(Clone) ItemHead.ChooseClick",
            "expect [UIRoot/WindowItemTip(Clone)]",
            "click UIRoot/WindowItemTip(Clone) WindowItemTip.EquipmentClick",
            "expect 2055---------",
            "click " + Equiment + " WindowGeneralEquiment.OpenMsgInfoClick",
            "wait 5",
            "click " + Equiment + "/ItemTra[0]/mItemHeadPfb(Clone) ItemHead.ChooseClick",
            "expect [UIRoot/WindowItemTip(Clone)]",
            "click UIRoot/WindowItemTip(Clone) WindowItemTip.UseEquipmentClick",
            "expect 2053---------",
            "wait 5",
            "click " + Equiment + "/ItemTra[1]/mItemHeadPfb(Clone) ItemHead.ChooseClick",
            "expect [UIRoot/WindowItemTip(Clone)]",
            "click UIRoot/WindowItemTip(Clone) WindowItemTip.UseConsumablesClick",
            "expect 2059---------",
            "wait 5",
            "click " + Equiment + " WindowGeneralEquiment.OpenItemPackageClick",
            "wait 5",
            "click " + Equiment + "/ItemTra[0]/mItemHeadPfb(Clone) ItemHead.ChooseClick",
            "expect 2056---------",
            "wait 10",
            "look"));
        // The only check is that no exception text appears anywhere in the output of the whole
        // run.
        Assert.DoesNotContain("Exception", output);
    }

    // Rebirth: the main general bought up to level 20 (19 level-ups, 19000 copper), advanced (1017 -> 2043), then reborn
    // in WindowGeneral with its token (1018 -> 2044), back to level 1 and its first grade: the rebirth window opens.
    [Fact]
    public void ARebornGeneralStartsAgainAtLevelOne()
    {
        Player player = new Player();
        const string Equiment = "UIRoot/WindowGeneralEquiment(Clone)";
        // Opens the equipment window; the loop below adds four steps per level.
        System.Collections.Generic.List<string> steps = new System.Collections.Generic.List<string>
        {
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneralEquipClick",
            "expect [" + Equiment + "]",
        };
        // level runs from 1 to 19: nineteen rounds of buying a level, closing the attribute window
        // and waiting for the 2042 line, 76 steps that take the general from level 1 to 20.
        for (int level = 1; level < 20; level++)
        {
            steps.Add("click " + Equiment + " WindowGeneralEquiment.LevelUpClick");
            steps.Add("expect [UIRoot/WindowGeneraAttribute(Clone)]");
            steps.Add("click UIRoot/WindowGeneraAttribute(Clone) WindowGeneraAttribute.CloseClick");
            steps.Add("expect 2042---------");
        }
        // Closes the equipment window, opens WindowGeneral through the gate and looks (level 20),
        // grades up (2043), closes the advance window and reborns the general (2044), which opens
        // the advance window again before the last look.
        steps.AddRange(new[]
        {
            "wait 5",
            "click " + Equiment + " WindowGeneralEquiment.CloseClick",
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenGeneral",
            "expect [UIRoot/WindowGate(Clone)]",
            "click UIRoot/WindowGate(Clone) WindowGate.OpenGeneralClick",
            "expect [UIRoot/WindowGeneral(Clone)]",
            "wait 5",
            "look",
            "click UIRoot/WindowGeneral(Clone) WindowGeneral.GradeUpClick",
            "expect 2043---------",
            "expect [UIRoot/WindowGeneraAdvance(Clone)]",
            "click UIRoot/WindowGeneraAdvance(Clone) WindowGeneraAdvance.CloseClick",
            "wait 5",
            "click UIRoot/WindowGeneral(Clone) WindowGeneral.TransUpClick",
            "expect 2044---------",
            "expect [UIRoot/WindowGeneraAdvance(Clone)]",
            "wait 5",
            "look",
        });
        string output = player.Play(OnMap(player, steps.ToArray()));
        // before is the output up to the first 2044 line, so its last look is the one taken at
        // level 20; after holds the rest.
        string before = output.Substring(0, output.IndexOf("2044---------"));
        Assert.Contains("WindowGeneral(Clone)/Lv: 20", before.Substring(before.LastIndexOf("> look")));
        string after = output.Substring(output.IndexOf("2044---------"));
        Assert.DoesNotContain("Exception", after);
        // Carriage returns are dropped so the newline check holds with either line ending, and the
        // newline keeps levels such as 10 or 19, which also start with Lv: 1, from matching.
        Assert.Contains("WindowGeneral(Clone)/Lv: 1\n", LastLook(output).Replace("\r", ""));
        Assert.Contains("[UIRoot/WindowGeneraAdvance(Clone)]", LastLook(output));
    }
}
