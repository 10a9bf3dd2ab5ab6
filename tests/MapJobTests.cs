// Exploring the map: move by tapping, talk to NPCs, take and hand in a mission, track it and
// auto-path, travel through a gate (open and locked), gather at a collection NPC, look at the map.
// A tap on the map or on an NPC/gate sprite goes through its EventTrigger with a pointer at a screen point
// ("EventTrigger.OnPointerDown x,y"), as the boot scene's event system delivers it.
using System.IO;
using System.Text;
using Xunit;

[Collection("Game")]
public class MapJobTests
{
    /// <summary>
    /// The guest-login click used in the entry steps that NewPlayerOnMap builds.
    /// </summary>
    const string Login = "click UIRoot/WindowLogin(Clone)/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickGuestLogin";

    // A new player on map 1001 with its HUD: the guide war and the shop guide (other jobs) marked as seen for the
    // role ids a test server hands out.
    static Player NewPlayerOnMap(out string[] enter)
    {
        Player player = new Player();
        StringBuilder prefs = new StringBuilder();
        // Both marks for every id from 1001 to 3000 inclusive: 2000 ids times 2 keys gives 4000
        // lines, each made of "i", the Base64 key and the Base64 of "1".
        for (int id = 1001; id <= 3000; id++)
            foreach (string guide in new[] { "GuidType_FinishGuideBattle_", "GuidType_Shop_" })
                prefs.Append("i ").Append(B64(guide + id)).Append(' ').Append(B64("1")).Append('\n');
        // Written before the first Play so the first start reads the marks; any file already there
        // is replaced.
        File.WriteAllText(Path.Combine(player.DataPath, "PlayerPrefs.txt"), prefs.ToString());
        // Returned through the out parameter so each test can append its own steps with Then; the
        // steps end once the mini map window shows, after the new role has entered the map.
        enter = new[]
        {
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]", Login,
            "expect CreateRole Enter.",
            "type WindowCreatRole/mInput {name}",
            "click WindowCreatRole WindowCreatRole.EnterCreatClick",
            "expect [UIRoot/WindowMiniMap(Clone)]",
        };
        return player;
    }

    static string B64(string s) { return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

    static string[] Then(string[] first, params string[] rest)
    {
        // A new array sized to hold both, with first's steps and then rest's, in order; neither
        // input is changed.
        string[] all = new string[first.Length + rest.Length];
        first.CopyTo(all, 0);
        rest.CopyTo(all, first.Length);
        return all;
    }

    [Fact]
    public void TapOnTheMapWalksTheHeroThere()
    {
        string[] enter;
        Player player = NewPlayerOnMap(out enter);
        // A tap is a pointer down and then up at the same screen point, 800,360, and the script
        // then waits for the arrival log line.
        string output = player.Play(Then(enter,
            "click Map_1001 EventTrigger.OnPointerDown 800,360",
            "click Map_1001 EventTrigger.OnPointerUp 800,360",
            "expect 到达目的地",
            "quit"));
        Assert.Contains("到达目的地", output);
    }

    [Fact]
    public void TappingAnNpcOpensItsDialogueWithItsFunction()
    {
        string[] enter;
        Player player = NewPlayerOnMap(out enter);
        string output = player.Play(Then(enter,
            "click SpriteRoot/Innkeeper EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTalk",
            "wait 60",
            "look",
            "click UIRoot/WindowTalk(Clone) WindowTalk.CloseClick",
            "wait 5",
            "look",
            "quit"));
        // first serves only this check; if it fails, Assert.True shows the whole output as its
        // message.
        int first = output.IndexOf("[UIRoot/WindowTalk(Clone)]");
        Assert.True(first >= 0, output);
        Assert.Contains("WindowTalk(Clone)/m_TalkAnimation/mtext: Heroes drink here.", output);
        Assert.Contains("WindowTalk(Clone)/NpcName: Innkeeper", output);
        Assert.Contains("WindowTalk(Clone)/OpenShop/Label: Shop", output);
        // The close must take the window away: the last look, taken after the close click, no
        // longer lists it.
        Assert.DoesNotContain("[UIRoot/WindowTalk(Clone)]", output.Substring(output.LastIndexOf("> look")));
    }

    [Fact]
    public void PreviousOnTheFirstDialogueLineKeepsIt()
    {
        string[] enter;
        Player player = NewPlayerOnMap(out enter);
        // BeforClick is pressed after the wait, once the first line has been shown, and the last
        // look must still show that same first line.
        string output = player.Play(Then(enter,
            "click SpriteRoot/Innkeeper EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTalk",
            "wait 60",
            "click UIRoot/WindowTalk(Clone) WindowTalk.BeforClick",
            "wait 5",
            "look",
            "quit"));
        Assert.Contains("WindowTalk(Clone)/m_TalkAnimation/mtext: Heroes drink here.", output.Substring(output.LastIndexOf("> look")));
    }

    [Fact]
    public void MissionIsTakenDoneByVisitingAMapAndHandedIn()
    {
        string[] enter;
        Player player = NewPlayerOnMap(out enter);
        // The Scout is tapped twice: the first GetTaskClick takes the mission, and the second
        // press of the same button is followed by a map entry; the west gate then brings the
        // player back, where a third talk with the Scout hands the mission in with GetAwardClick.
        string output = player.Play(Then(enter,
            "click SpriteRoot/Scout EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTalk",
            "wait 60",
            "click UIRoot/WindowTalk(Clone) WindowTalk.GetTaskClick",
            "expect 接取任务",
            "click SpriteRoot/Scout EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTalk",
            "wait 60",
            "click UIRoot/WindowTalk(Clone) WindowTalk.GetTaskClick",
            "expect Map Enter.",
            "expect OpenWindow + WindowMiniMap",
            "look",
            "click SpriteRoot/Westgate EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTransGate",
            "wait 60",
            "click UIRoot/WindowTransGate(Clone) WindowTransGate.MoveGate",
            "expect Map Enter.",
            "expect OpenWindow + WindowMiniMap",
            "click SpriteRoot/Scout EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTalk",
            "wait 60",
            "look",
            "click UIRoot/WindowTalk(Clone) WindowTalk.GetAwardClick",
            "wait 30",
            "look",
            "quit"));
        // Stone Pass is the map name seen after the first map change, so it is matched anywhere in
        // the output.
        Assert.Contains("mMapNameText: Stone Pass", output);
        Assert.Contains("WindowTalk(Clone)/AwardObj/Label: Claim reward", output);
        // After the hand-in, the last look must show the home map with no mission name or target
        // left on the HUD.
        string last = output.Substring(output.LastIndexOf("> look"));
        Assert.DoesNotContain("TaskName: Scout the Pass", last);
        Assert.DoesNotContain("MisstionTarget", last);
        Assert.Contains("mMapNameText: Green Valley", last);
    }

    // The talk text is typed one letter a frame and its Accept button shows when it is done: a click before that leaves
    // the cached window's typing cut short, and the next talk in it shows the rest of the old text.
    [Fact]
    public void TrackedMissionAutoPathsToItsNpc()
    {
        string[] enter;
        Player player = NewPlayerOnMap(out enter);
        // The mission is taken, picked in the task list with ChooseTitleClick 1 and tracked, and
        // then a tap at 1000,360 walks the hero elsewhere before AutoFindMission must bring up the
        // Scout's talk.
        string output = player.Play(Then(enter,
            "click SpriteRoot/Scout EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTalk",
            "wait 60",
            "click UIRoot/WindowTalk(Clone) WindowTalk.GetTaskClick",
            "expect 接取任务",
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenTaskWindowClick",
            "expect [UIRoot/WindowTask(Clone)]",
            "click UIRoot/WindowTask(Clone) WindowTask.ChooseTitleClick 1",
            "click UIRoot/WindowTask(Clone) WindowTask.SetTrackTaskIdClick",
            "click UIRoot/WindowTask(Clone) WindowTask.CloseTaskClick",
            "click Map_1001 EventTrigger.OnPointerDown 1000,360",
            "click Map_1001 EventTrigger.OnPointerUp 1000,360",
            "expect 到达目的地",
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.AutoFindMission",
            "expect OpenWindow + WindowTalk",
            "wait 60",
            "look",
            "quit"));
        Assert.Contains("WindowTalk(Clone)/m_TalkAnimation/mtext: Ready to set off for Stone Pass?", output);
    }

    [Fact]
    public void LockedGateShowsWhatMustBeWonFirst()
    {
        string[] enter;
        Player player = NewPlayerOnMap(out enter);
        // MoveGate is pressed on the locked Northgate; the window's text says what must be won
        // first, and no map entry follows.
        string output = player.Play(Then(enter,
            "click SpriteRoot/Northgate EventTrigger.OnPointerClick 640,360",
            "expect OpenWindow + WindowTransGate",
            "wait 60",
            "click UIRoot/WindowTransGate(Clone) WindowTransGate.MoveGate",
            "wait 60",
            "look",
            "quit"));
        Assert.Contains("WindowTransGate(Clone)/m_TalkAnimation/mtext: Win the battle that guards this land first.", output);
        // The last look still shows Green Valley, so the locked gate did not move the player.
        Assert.Contains("mMapNameText: Green Valley", output.Substring(output.LastIndexOf("> look")));
    }

    [Fact]
    public void CollectionNpcGivesItsReward()
    {
        string[] enter;
        Player player = NewPlayerOnMap(out enter);
        // Tapping the collection NPC opens no talk window; the script waits for a log line
        // containing 2097 and then reads the reward window.
        string output = player.Play(Then(enter,
            "click SpriteRoot/Saltpan EventTrigger.OnPointerClick 640,360",
            "expect 2097",
            "wait 10",
            "look",
            "quit"));
        Assert.Contains("WindowLiftoff(Clone)/mPfb(Clone): Wood", output);
    }

    [Fact]
    public void MiniMapOpensTheMap()
    {
        string[] enter;
        Player player = NewPlayerOnMap(out enter);
        // Open and then close: the first look lists the map window, and the last look, after the
        // close click, must not list it.
        string output = player.Play(Then(enter,
            "click UIRoot/WindowMiniMap(Clone) WindowMiniMap.OnClick",
            "expect OpenWindow + WindowMap",
            "wait 5",
            "look",
            "click UIRoot/WindowMap(Clone) WindowMap.OnClickClose",
            "wait 5",
            "look",
            "quit"));
        Assert.Contains("[UIRoot/WindowMap(Clone)]", output);
        Assert.DoesNotContain("[UIRoot/WindowMap(Clone)]", output.Substring(output.LastIndexOf("> look")));
    }
}
