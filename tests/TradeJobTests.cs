// The trade jobs played through the host: doctor, shops, pub, duel, campsite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

[Collection("Game")]
public class TradeJobTests
{
    // Taps on the NPCs of map 1001 (their sprites under SpriteRoot, named after them): the hero walks there and talks.
    const string Doctor = "click SpriteRoot/Doctor EventTrigger.OnPointerClick 0,0", Merchant = "click SpriteRoot/Merchant EventTrigger.OnPointerClick 0,0",
        Innkeeper = "click SpriteRoot/Innkeeper EventTrigger.OnPointerClick 0,0";
    // The campsite of map 1001 (three tiles right of the born point): the hero walks there and its talk opens.
    const string Campsite = "click \"SpriteRoot/Campsite_[X = 18, Y = 15]\" EventTrigger.OnPointerClick 640,360";

    // A new player on the map: the guide war and the shop guide marked done for the role ids the server hands out.
    static Player NewPlayer(out List<string> script)
    {
        Player player = new Player();
        StringBuilder prefs = new StringBuilder();
        for (int id = 1001; id < 4000; id++)
        {
            foreach (string key in new[] { "GuidType_FinishGuideBattle_" + id, "GuidType_Shop_" + id })
                prefs.Append("i ").Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(key))).Append(' ').Append(Convert.ToBase64String(Encoding.UTF8.GetBytes("1"))).Append('\n');
        }
        File.WriteAllText(Path.Combine(player.DataPath, "PlayerPrefs.txt"), prefs.ToString());
        script = new List<string>
        {
            "expect ReceiveDataCallback, 4001",
            "expect [UIRoot/WindowLogin(Clone)]",
            "click UIRoot/WindowLogin(Clone)/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickGuestLogin",
            "expect CreateRole Enter.",
            "type WindowCreatRole/mInput T" + Guid.NewGuid().ToString("N").Substring(0, 10),
            "click WindowCreatRole WindowCreatRole.EnterCreatClick",
            "expect OpenWindow + WindowMapMain",
            "wait 30",
        };
        return player;
    }

    // Walk to an NPC and read its dialogue to the end (its function button shows).
    static IEnumerable<string> Talk(string tapNpc)
    {
        return new[] { tapNpc, "expect OpenWindow + WindowTalk", "wait 30", "click UIRoot/WindowTalk(Clone) WindowTalk.NextClick", "wait 30" };
    }

    [Fact]
    public void DoctorSaysNoGeneralNeedsTreatment()
    {
        List<string> script;
        Player player = NewPlayer(out script);
        script.AddRange(Talk(Doctor));
        script.AddRange(new[]
        {
            "click UIRoot/WindowTalk(Clone) WindowTalk.OpenTheTreatmentClick",
            "expect OpenWindow + WindowPromptBox",
            "wait 5", "look", "quit",
        });
        string output = player.Play(script.ToArray());
        Assert.Contains("UIRoot/WindowPromptBox(Clone)/Msg: No general needs treatment.", output);
    }

    [Fact]
    public void SellThenBuyAtTheMerchant()
    {
        List<string> script;
        Player player = NewPlayer(out script);
        script.AddRange(Talk(Merchant));
        script.AddRange(new[]
        {
            // Sell the start sword (weapons tab) for its price in copper.
            "click UIRoot/WindowTalk(Clone) WindowTalk.OpenSellShopClick",
            "expect OpenWindow + WindowShopSell",
            "wait 5", "look",
            "click UIRoot/WindowShopSell(Clone) WindowShopSell.SwapTypeClick 1",
            "click UIRoot/WindowShopSell(Clone)/ItemList/Viewport/Content/mItemPfb(Clone) ItemHead.ChooseClick",
            "click UIRoot/WindowShopSell(Clone) WindowShopSell.SellAllClick",
            "expect NmShopSaleRes",
            "wait 10", "look",
            "click UIRoot/WindowShopSell(Clone) WindowShopSell.CloseClick",
        });
        script.AddRange(Talk(Merchant));
        script.AddRange(new[]
        {
            // Buy it back: 100 copper.
            "click UIRoot/WindowTalk(Clone) WindowTalk.OpenShopClick",
            "expect OpenWindow + WindowShopBuy",
            "wait 5",
            "click UIRoot/WindowShopBuy(Clone)/BuyList/Viewport/Content/mBuyHeadPfb(Clone) BuyHead.OpenBuyClick",
            "click UIRoot/WindowShopBuy(Clone) WindowShopBuy.BuyThisClick",
            "expect NmItemAddSyn",
            "expect NmShopBuyRes",
            "wait 10", "look", "quit",
        });
        string output = player.Play(script.ToArray());
        // Copper shown before the sale, after it (+ the sword's price 100) and after buying the sword back (- 100).
        int sold = output.IndexOf("NmShopSaleRes", StringComparison.Ordinal);
        int bought = output.IndexOf("NmShopBuyRes", StringComparison.Ordinal);
        Assert.Contains("NmItemDelSyn", output.Substring(0, sold));
        int before = Copper(output, 0, "WindowShopSell"), afterSale = Copper(output, sold, "WindowShopSell"), afterBuy = Copper(output, bought, "WindowShopBuy");
        Assert.Equal(before + 100, afterSale);
        Assert.Equal(afterSale - 100, afterBuy);
        int buy = output.IndexOf("WindowShopBuy.BuyThisClick", StringComparison.Ordinal);
        Assert.Contains("NmItemAddSyn", output.Substring(buy, bought - buy));
    }

    // The copper a shop window shows in the first look after position from.
    static int Copper(string output, int from, string window)
    {
        string label = "UIRoot/" + window + "(Clone)/mCopper: ";
        int at = output.IndexOf(label, output.IndexOf("> look", from, StringComparison.Ordinal), StringComparison.Ordinal);
        Assert.True(at >= 0, label + " not shown");
        at += label.Length;
        int end = output.IndexOf('\n', at);
        return int.Parse(output.Substring(at, end - at).Trim());
    }

    // The day's free draw, then a paid one (CFG_Pub: 100 acer, the new role's purse).
    [Fact]
    public void FreeAndPaidDrawsAtThePubRecruitGenerals()
    {
        List<string> script;
        Player player = NewPlayer(out script);
        script.AddRange(Talk(Innkeeper));
        script.AddRange(new[]
        {
            "click UIRoot/WindowTalk(Clone) WindowTalk.OpenShopClick",
            "expect OpenWindow + WindowPub",
            "wait 5",
            "click UIRoot/WindowPub(Clone) WindowPub.BuyClick true",
            "expect NmGeneralListSyn",
            "expect NmPubOpenRes",
            "wait 10", "look",
            "click UIRoot/WindowPub(Clone) WindowPub.BuyClick false",
            "expect NmGeneralListSyn",
            "expect NmPubOpenRes",
            "wait 10", "look", "quit",
        });
        string output = player.Play(script.ToArray());
        int paid = output.IndexOf("WindowPub.BuyClick false", StringComparison.Ordinal);
        Assert.Contains("UIRoot/WindowPub(Clone)/AwardGeneral/mName: ", output.Substring(0, paid));
        Assert.Contains("/title(Clone)/Acer: 100", output.Substring(0, paid));
        string shown = output.Substring(output.LastIndexOf("> look", StringComparison.Ordinal));
        Assert.Contains("UIRoot/WindowPub(Clone)/AwardGeneral/mName: ", shown);
        Assert.Contains("UIRoot/WindowPub(Clone)/Attr[0]: ", shown);
        Assert.Contains("/title(Clone)/Acer: 0", shown);
    }

    // Two players on map 1001: the first taps the second and challenges; the second answers through the new-info flag.
    [Fact]
    public void DuelAnotherPlayer()
    {
        List<string> first, second;
        Player inviter = NewPlayer(out first), invitee = NewPlayer(out second);
        string inviteeName = second[4].Substring("type WindowCreatRole/mInput ".Length);
        second.AddRange(new[]
        {
            "expect NmChallengeForwardInviteSyn",
            "wait 5",
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OnClickNewInfoFlag",
            "expect OpenWindow + WindowChallengeReply",
            "wait 5", "look",
            "click UIRoot/WindowChallengeReply(Clone) WindowChallengeReply.OnClickAgreeChallenge",
            "expect NmChallengeReplyRes",
            "expect NmWarStartSyn",
            "wait 10", "quit",
        });
        System.Threading.Tasks.Task<string> answer = System.Threading.Tasks.Task.Run(() => invitee.Play(second.ToArray()));
        invitee.WaitUntilShown("OpenWindow + WindowMapMain", answer);
        first.AddRange(new[]
        {
            "click SpriteRoot/" + inviteeName + " EventTrigger.OnPointerClick 0,0",
            "expect OpenWindow + WindowInteractive",
            "expect NmQueryRoleBaseInfoRes",
            "wait 5",
            "click UIRoot/WindowInteractive(Clone) WindowInteractive.OnClickChallenge",
            "expect OpenWindow + WindowChallengeWait",
            "expect NmChallengeForwardReplySyn",
            "expect NmWarStartSyn",
            "expect OpenWindow + WindowWarReady",
            "quit",
        });
        string invited = inviter.Play(first.ToArray());
        string answered = answer.Result;
        Assert.Contains("UIRoot/WindowChallengeReply(Clone)/m_contentText: ", answered);
        Assert.Contains("OpenWindow + WindowWarReady", answered);
        Assert.Contains("OpenWindow + WindowWarReady", invited);
    }

    // Walk to the campsite and pitch a tent: the camp window opens.
    static IEnumerable<string> Camp()
    {
        return new[]
        {
            Campsite, "expect OpenWindow + WindowCampsiteTalk", "wait 60",
            "click UIRoot/WindowCampsiteTalk(Clone) WindowCampsiteTalk.OnClickCamping",
            "expect NmCampsiteCampingRes", "expect OpenWindow + WindowCamp", "wait 10",
        };
    }

    // Camp for the level 1 camp's time (5 s), then harvest: wood, ore and copper are paid and the camp window closes.
    // Back from the report page, strike the camp (the tent is left standing otherwise, and other players would list it).
    static IEnumerable<string> StrikeCamp()
    {
        return new[]
        {
            "click UIRoot/WindowCamp(Clone)/Report CampBattleReportPage.OnClickBack", "wait 5",
            "click UIRoot/WindowCamp(Clone)/Main CampMainPage.OnClickStrikeCamp",
            "expect NmCampsiteDiscampingRes", "wait 5", "quit",
        };
    }

    [Fact]
    public void CampAndHarvest()
    {
        List<string> script;
        Player player = NewPlayer(out script);
        script.AddRange(Camp());
        script.AddRange(new[]
        {
            "look",
            "wait 180",
            "click UIRoot/WindowCamp(Clone)/Main CampMainPage.OnClickGain",
            "expect NmCampsiteDiscampingRes",
            "expect OpenWindow + WindowMapMain",
            "wait 5", "look", "quit",
        });
        string output = player.Play(script.ToArray());
        int gain = output.IndexOf("CampMainPage.OnClickGain", StringComparison.Ordinal);
        Assert.Contains("UIRoot/WindowCamp(Clone)/Main/LevelText: 1", output.Substring(0, gain));
        Assert.Contains("UIRoot/WindowCamp(Clone)/Main/HarvestTextList[0]: 10", output.Substring(0, gain));
        string after = output.Substring(gain);
        Assert.Equal(3, after.Split("NmCurrencyChangeSyn").Length - 1);
        string shown = output.Substring(output.LastIndexOf("> look", StringComparison.Ordinal));
        Assert.Contains("UIRoot/WindowLiftoff(Clone)/mPfb(Clone): Wood", shown);
        Assert.DoesNotContain("[UIRoot/WindowCamp(Clone)]", shown);
    }

    // Harvest (10 wood), camp again and spend the wood on the level 2 camp; then open the camp's battle reports.
    [Fact]
    public void UpgradeTheCampAndReadItsReports()
    {
        List<string> script;
        Player player = NewPlayer(out script);
        script.AddRange(Camp());
        script.AddRange(new[]
        {
            "wait 180",
            "click UIRoot/WindowCamp(Clone)/Main CampMainPage.OnClickGain",
            "expect NmCampsiteDiscampingRes", "expect OpenWindow + WindowMapMain", "wait 10",
        });
        script.AddRange(Camp());
        script.AddRange(new[]
        {
            "click UIRoot/WindowCamp(Clone)/Main CampMainPage.OnClickUpgrade",
            "wait 5",
            "click UIRoot/WindowCamp(Clone)/Upgrade CampUpgradePage.OnClickConfirm",
            "expect NmCampsiteUpgradeRes",
            "expect NmCampsiteUpdateSyn",
            "wait 5",
            "click UIRoot/WindowCamp(Clone)/Upgrade CampUpgradePage.OnClickBack",
            "wait 5", "look",
            "click UIRoot/WindowCamp(Clone)/Main CampMainPage.OnClickBattleReport",
            "expect NmCampsiteReportRes",
            "wait 5", "look",
        });
        script.AddRange(StrikeCamp());
        string output = player.Play(script.ToArray());
        string upgraded = output.Substring(output.IndexOf("CampUpgradePage.OnClickBack", StringComparison.Ordinal));
        Assert.Contains("UIRoot/WindowCamp(Clone)/Main/LevelText: 2", upgraded);
        Assert.Contains("UIRoot/WindowCamp(Clone)/Main/HarvestTextList[0]: 20", upgraded);
        Assert.Contains("[UIRoot/WindowCamp(Clone)]", output.Substring(output.LastIndexOf("> look", StringComparison.Ordinal)));
    }

    // Two players on map 1001: the first camps; the second taps the campsite, lists the camps and raids the first's.
    // The robber is paid; both get the report, and the robbed player's report page lists the raid.
    [Fact]
    public void RaidAnotherPlayersCamp()
    {
        List<string> first, second;
        Player camper = NewPlayer(out first), robber = NewPlayer(out second);
        string camperName = first[4].Substring("type WindowCreatRole/mInput ".Length);
        string robberName = second[4].Substring("type WindowCreatRole/mInput ".Length);
        first.AddRange(Camp());
        first.AddRange(new[]
        {
            "expect NmCampsiteWarReportSyn",
            "wait 5",
            "click UIRoot/WindowCamp(Clone)/Main CampMainPage.OnClickBattleReport",
            "expect NmCampsiteReportRes",
            "wait 5", "look",
        });
        first.AddRange(StrikeCamp());
        System.Threading.Tasks.Task<string> camped = System.Threading.Tasks.Task.Run(() => camper.Play(first.ToArray()));
        camper.WaitUntilShown("NmCampsiteCampingRes", camped);
        second.AddRange(new[]
        {
            Campsite,
            "expect OpenWindow + WindowCampsiteTalk",
            "wait 60",
            "click UIRoot/WindowCampsiteTalk(Clone) WindowCampsiteTalk.OnClickRobCamp",
            "expect NmCampsiteQueryRes",
            "expect OpenWindow + WindowCampList",
            "wait 5", "look",
            "click UIRoot/WindowCampList(Clone)/List/Viewport/Content/mUnitpfb(Clone) CampListUnit.OnClick",
            "expect NmCampsiteFireRes",
            "expect NmCampsiteWarReportSyn",
            "wait 5", "quit",
        });
        string robbed = robber.Play(second.ToArray());
        string report = camped.Result;
        // The robber raids the first camp listed: the other player's, unless a camp of an earlier run still stands.
        string listed = "/mUnitpfb(Clone)/HeroNameLabel: ";
        int at = robbed.IndexOf(listed, StringComparison.Ordinal) + listed.Length;
        Assert.Equal(camperName, robbed.Substring(at, robbed.IndexOf('\n', at) - at).Trim());
        // The level 1 camp's robbable share: FireScale 0.3 of its make values 10, 10, 20.
        Assert.Contains("UIRoot/WindowCampList(Clone)/List/Viewport/Content/mUnitpfb(Clone)/RabLabels[2]: 6", robbed);
        int fire = robbed.IndexOf("CampListUnit.OnClick", StringComparison.Ordinal);
        Assert.Equal(3, robbed.Substring(fire).Split("NmCurrencyChangeSyn").Length - 1);
        string shown = report.Substring(report.LastIndexOf("> look", StringComparison.Ordinal));
        Assert.Contains(robberName, shown);
        Assert.Contains("/RobLabels[2]: 6", shown);
    }
}
