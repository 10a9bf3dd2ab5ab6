// Battle, and the guide war: a new player's first map entry plays the scripted war 9002,
// tapping tiles of the war map ("tap x y", world units: tile (x, y) is centred at ((x + .5) * .64, (y + .5) * .64)).
// War 9002's data puts the hero's one born tile at (5, 2) and the bandit (general 103) at (6, 6).
using Xunit;

[Collection("Game")]
public class WarJobTests
{
    const string Login = "click UIRoot/WindowLogin(Clone)/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickGuestLogin";

    // The guide war, played as a new player's first map entry, up to the map.
    static readonly string[] GuideWar =
    {
        "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]", Login,
        "expect CreateRole Enter.",
        "type WindowCreatRole/mInput {name}",
        "click WindowCreatRole WindowCreatRole.EnterCreatClick",
        "expect OpenWindow + WindowBlackTalk",
        "wait 20",
        "click UIRoot/WindowBlackTalk(Clone) WindowBlackTalk.NextClick",
        "wait 10",
        "click UIRoot/WindowBlackTalk(Clone) WindowBlackTalk.OverClick",
        "expect OpenWindow + WindowNoviceGuidance",
        "wait 10",
        "click UIRoot/WindowNoviceGuidance(Clone) WindowNoviceGuidance.CloseClick",
        "wait 10",
        "tap 3.52 1.60",            // the hero at (5, 2): its move field opens
        "wait 10",
        "tap 3.52 2.88",            // (5, 4): the hero walks there
        "wait 60",
        "tap 3.52 2.88",            // the hero again: move confirmed
        "expect 移动到 X:[5] Y:[4]",
        "expect OpenWindow + WindowNoviceGuidance",
        "wait 10",
        "click UIRoot/WindowNoviceGuidance(Clone) WindowNoviceGuidance.CloseClick",
        "wait 10",
        "tap 3.52 2.88",            // the hero
        "wait 10",
        "tap 3.52 3.52",            // the bandit, come next to the hero at (5, 5): target chosen
        "wait 10",
        "tap 3.52 3.52",            // again: attack
        "expect 战棋成功发送比试包",
        "expect OpenWindow + WindowGetExp",
        "expect OpenWindow + WindowPVESettle",
        "wait 10",
        "look",
        "click UIRoot/WindowPVESettle(Clone) WindowPVESettle.OnPointerClick 640,360",
        "expect OpenWindow + WindowMiniMap",
    };

    static string[] Then(string[] first, params string[] rest)
    {
        string[] all = new string[first.Length + rest.Length];
        first.CopyTo(all, 0);
        rest.CopyTo(all, first.Length);
        return all;
    }

    // The story, the move lesson to (5, 4) (1009), the attack lesson on general 103 (1010),
    // then auto battle to the win; the result window's tap returns to the map.
    [Fact]
    public void TheGuideWarIsPlayedOnTheFirstMapEntryAndLeadsToTheMap()
    {
        Player player = new Player();
        string output = player.Play(Then(GuideWar, "quit"));
        Assert.Contains("m_Title/Win: Victory", output);
        Assert.Contains("War Leave.", output);
    }

    // War 1001 (opened by winning 9002), chosen at the Eastgate's challenge list, up to its preparation.
    static readonly string[] ToStage =
    {
        "click SpriteRoot/Eastgate EventTrigger.OnPointerClick 640,360",
        "expect OpenWindow + WindowTransGate",
        "wait 60",
        "click UIRoot/WindowTransGate(Clone) WindowTransGate.ChallengeClick",
        "expect OpenWindow + WindowWarsInfo",
        "wait 10",
        "look",
        "click UIRoot/WindowWarsInfo(Clone) WindowWarsInfo.OnClickEnterWar",
        "expect OpenWindow + WindowWarReady",
        "wait 10",
    };

    // The stage list shows war 1001's cost and the start request enters its preparation.
    [Fact]
    public void AStageChosenAtTheGateStartsItsBattle()
    {
        Player player = new Player();
        string output = player.Play(Then(Then(GuideWar, ToStage), "look", "quit"));
        Assert.Contains("m_warTagContainer/WarTagPfb(Clone)/m_highLightedNameTxt: Bandit Camp", output);
        Assert.Contains("m_challengeCostText: 1", output);
        Assert.Contains("[UIRoot/WindowWarReady(Clone)]", output.Substring(output.LastIndexOf("> look")));
    }

    // Leaving in preparation surrenders (1007 -> 2031) back to the map; ready starts the first turn (1006 -> 2029).
    [Fact]
    public void LeavingThePreparationReturnsToTheMapAndReadyStartsTheBattle()
    {
        Player player = new Player();
        string output = player.Play(Then(Then(Then(GuideWar, ToStage),
            "click UIRoot/WindowWarReady(Clone) WindowWarReady.OnClickLeaveWar",
            "expect NmWarEndRes",
            "expect OpenWindow + WindowMiniMap"), Then(ToStage,
            "click UIRoot/WindowWarReady(Clone) WindowWarReady.OnClickStartBattle",
            "expect NmWarBeginRoundRes",
            "expect OpenWindow + WindowWarMain",
            "quit")));
        Assert.Contains("War Leave.", output);
    }

    // War 1001 started with its ready button, on the first turn.
    static readonly string[] Started = Then(Then(GuideWar, ToStage),
        "click UIRoot/WindowWarReady(Clone) WindowWarReady.OnClickStartBattle",
        "expect OpenWindow + WindowWarMain",
        "wait 60");

    // Confirming a team with every general taken off is refused; the team in the war stays as it was.
    [Fact]
    public void AnEmptyTeamIsNotConfirmedInThePreparation()
    {
        const string Choose = "UIRoot/WindowWarReady(Clone)/FightGeneralChoseCompoment";
        Player player = new Player();
        string output = player.Play(Then(Then(GuideWar, ToStage),
            "click UIRoot/WindowWarReady(Clone) WindowWarReady.OnClickAdjustFightGeneral",
            "wait 10",
            "click " + Choose + "/m_cardList[0] GeneralCard.OnClickTakeOffBtn",
            "click " + Choose + "/m_cardList[1] GeneralCard.OnClickTakeOffBtn",
            "click " + Choose + "/m_cardList[2] GeneralCard.OnClickTakeOffBtn",
            "click " + Choose + " FightGeneralChoose.OnClickAdjustComplete",
            "click UIRoot/WindowWarReady(Clone) WindowWarReady.OnClickAdjustFightGeneral",
            "wait 10",
            "look",
            "quit"));
        Assert.Contains("m_cardList[0]/m_generalInfoRoot/m_nameText: Hero", output.Substring(output.LastIndexOf("> look")));
    }

    // Giving up the turn (1012 -> 2037, 1013) hands it to the enemy and back (2030); surrender (1007)
    // loses (2031), and the result window's retry starts the stage again (1046).
    [Fact]
    public void GivingUpTheTurnThenSurrenderLosesAndTheStageCanBeRetried()
    {
        Player player = new Player();
        string output = player.Play(Then(Started,
            "click UIRoot/WindowWarMain(Clone) WindowWarMain.OnClickGiveupRound",
            "expect NmWarRoundGiveupRes",
            "expect NmWarNextRoundRes",
            "expect NmWarNextRoundRes",
            "wait 60",
            "click UIRoot/WindowWarMain(Clone) WindowWarMain.OnClickSurrender",
            "expect OpenWindow + WindowPVESettle",
            "wait 10",
            "look",
            "click UIRoot/WindowPVESettle(Clone) WindowPVESettle.OnClickChallengeAgain",
            "expect OpenWindow + WindowWarReady",
            "quit"));
        Assert.Contains("m_Title/Lose: Defeat", output);
    }

    // Auto battle moves the generals toward the enemy (1009) and attacks after a move (1011) by itself; the attacker's
    // exp comes with it (2040).
    [Fact]
    public void AutoBattleMovesAndAttacksOnItsOwn()
    {
        Player player = new Player();
        string output = player.Play(Then(Started,
            "click UIRoot/WindowWarMain(Clone) WindowWarMain.OnClickAutoFight",
            "expect 战棋成功发送移动包",
            "expect 战棋成功发送(移动并比试)请求",
            "expect NmFighterAddExpSyn",
            "quit"));
        Assert.Contains("OpenWindow + WindowGetExp", output);
    }

    // The Elder's battle mission: taken, then its talk button starts its war 1001 (1046), whose first turn opens with the
    // mission's story talk (CFG_Mission.Startalk), the Elder's line and then the player's.
    [Fact]
    public void TheEldersBattleMissionStartsItsWarWithItsStory()
    {
        Player player = new Player();
        string output = player.Play(Then(GuideWar,
            "click SpriteRoot/Elder EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTalk",
            "wait 60",
            "click UIRoot/WindowTalk(Clone) WindowTalk.GetTaskClick",
            "expect 接取任务",
            "click SpriteRoot/Elder EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTalk",
            "wait 60",
            "click UIRoot/WindowTalk(Clone) WindowTalk.GetTaskClick",
            "expect OpenWindow + WindowWarReady",
            "wait 10",
            "click UIRoot/WindowWarReady(Clone) WindowWarReady.OnClickStartBattle",
            "expect OpenWindow + WindowStoryTalk",
            "wait 90",
            "look",
            "click UIRoot/WindowStoryTalk(Clone) WindowStoryTalk.NextClick",
            "wait 60",
            "look",
            "click UIRoot/WindowStoryTalk(Clone) WindowStoryTalk.NextClick",
            "expect OpenWindow + WindowWarMain",
            "quit"));
        Assert.Contains("loading scene 'War_1001'", output);
        Assert.Contains("WindowStoryTalk(Clone)/Leftobj/LeftName: Elder", output);
        string last = output.Substring(output.LastIndexOf("> look"));
        Assert.Contains("WindowStoryTalk(Clone)/Rightobj/RightTalk: Leave it to me.", last);
        Assert.DoesNotContain("Leftobj", last);
    }

    // A player who leaves during a battle and logs in again gets it back (2025) and plays on; when it ends, the
    // map's windows are back.
    [Fact]
    public void ABattleLeftByLoggingOutComesBackOnTheNextLogin()
    {
        Player player = new Player();
        player.Play(Then(Started, "quit"));
        string output = player.Play(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]",
            "click UIRoot/WindowLogin(Clone)/mSecLoginCompomentRoot SecondLoginCompoment.OnClickEnter",
            "expect [WindowChoose]",
            "wait 30",
            "click WindowChoose WindowChoose.EnterInClick",
            "expect NmWarReconnectSyn",
            "expect [UIRoot/WindowWarMain(Clone)]",
            "wait 60",
            "click UIRoot/WindowWarMain(Clone) WindowWarMain.OnClickSurrender",
            "expect [UIRoot/WindowPVESettle(Clone)]",
            "click UIRoot/WindowPVESettle(Clone) WindowPVESettle.OnPointerClick 640,360",
            "expect War Leave.",
            "expect [UIRoot/WindowMiniMap(Clone)]",
            "wait 30",
            "look",
            "quit");
        Assert.Contains("[UIRoot/WindowMapMain(Clone)]", output.Substring(output.LastIndexOf("> look")));
    }

    // A fighter walks up (1009, its turns given up) until the enemies come next to it and hit it; then a tap on
    // the selected fighter shows its HP, a tap on the bandit next to it (general 103, 8 hp, at (4, 10)) its fight preview, a
    // second tap attacks (1010): the bandit's shown HP drops by the server's damage (20 - (10 + 10 / 2) = 5) and the exp
    // gain shows. War 1001 puts three fighters on four random start tiles of (4..7, 2): the taps at (4, 2) and (5, 2) bring
    // whichever stands there to (4, 5).
    [Fact]
    public void TappingAnEnemyNextToTheSelectedFighterAttacksIt()
    {
        Player player = new Player();
        string output = player.Play(Then(Started,
            "tap 2.88 1.60", "wait 10", "tap 2.88 3.52", "wait 60", "tap 2.88 3.52", "wait 30",
            "tap 3.52 1.60", "wait 10", "tap 2.88 3.52", "wait 60", "tap 2.88 3.52", "wait 30",
            "click UIRoot/WindowWarMain(Clone) WindowWarMain.OnClickGiveupRound",
            "expect 进行第[3]回合", "wait 90",
            "tap 2.88 3.52", "wait 10", "tap 2.88 6.08", "wait 60", "tap 2.88 6.08", "wait 30",
            "click UIRoot/WindowWarMain(Clone) WindowWarMain.OnClickGiveupRound",
            "expect 进行第[5]回合", "wait 90",
            "tap 2.88 6.08", "wait 10", "look",
            "tap 2.88 6.72", "wait 10", "look",
            "tap 2.88 6.72",
            "expect 战棋成功发送比试包",
            "expect [UIRoot/WindowGetExp(Clone)]",
            "wait 60",
            "tap 2.88 6.72", "wait 10", "look", "quit"));
        Assert.Contains("GeneralInfoUnit[0]/m_hpTxt: 90", output);
        Assert.Contains("GeneralPKInfoUnit/m_curHpTxtArr[1]: 8", output);
        Assert.Contains("WindowGetExp(Clone)/mexp: ", output);
        Assert.Contains("GeneralInfoUnit[1]/m_hpTxt: 3", output);
    }
}
