// Played through the host: choose the server, log in with a saved guest
// account, register and bind, delete a character, be kicked by a second login, chat, read and claim mail.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

[Collection("Game")]
public class LoginAndSocialJobTests
{
    const string Login = "UIRoot/WindowLogin(Clone)";
    /// <summary>
    /// Each test that starts from a new guest role uses this click right after the login window
    /// shows.
    /// </summary>
    const string Guest = "click " + Login + "/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickGuestLogin";

    // A new player whose guide war is marked done for the role ids the server hands out (the map opens at once).
    static Player NewPlayer()
    {
        Player player = new Player();
        StringBuilder prefs = new StringBuilder();
        // One line per role id from 1001 to 3999 inclusive, 2999 lines in all; key and value are
        // both Base64 of UTF-8, so for id 1001 the key is B64 of GuidType_FinishGuideBattle_1001
        // and the value is "MQ==", which is B64("1").
        for (int id = 1001; id < 4000; id++)
            prefs.Append("i ").Append(B64("GuidType_FinishGuideBattle_" + id)).Append(' ').Append(B64("1")).Append('\n');
        // The file is written into this Player's own data folder before any Play call, so the
        // first start already reads the marks; any file already there is replaced.
        File.WriteAllText(Path.Combine(player.DataPath, "PlayerPrefs.txt"), prefs.ToString());
        return player;
    }

    static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

    /// <summary>
    /// The prefix plus the first nine of the Guid's 32 hex digits, so "G" gives a 10-character
    /// name, and names and accounts differ between runs and between tests.
    /// </summary>
    static string Unique(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 9); }

    // From the role screen of a new account: a role with this name, then the map with its HUD.
    static string[] CreateRoleAndEnterMap(string name)
    {
        // The steps begin once the login step has led to role creation and end after the map HUD
        // window opens, so a caller appends its own steps from there.
        return new[]
        {
            "expect CreateRole Enter.", "wait 15",
            "type WindowCreatRole/mInput " + name,
            "click WindowCreatRole WindowCreatRole.EnterCreatClick",
            "expect OpenWindow + WindowMapMain", "wait 30",
        };
    }

    static string[] Script(params object[] parts)
    {
        // Flattens the parts in order: a string is one step and a string[] adds all of its steps,
        // so ("a", new[] { "b", "c" }, "d") gives a, b, c, d; a part of any other type fails the
        // cast.
        return parts.SelectMany(p => p is string ? new[] { (string)p } : (string[])p).ToArray();
    }

    // The text after the last "> look" line.
    static string LastLook(string output)
    {
        // The ordinal search matches exactly, and the result starts at the "> look" marker itself;
        // output with no "> look" line makes LastIndexOf return -1, and Substring then throws.
        return output.Substring(output.LastIndexOf("> look", StringComparison.Ordinal));
    }

    [Fact]
    public void TheServerListShowsTheServerAndPicksIt()
    {
        // The script has two looks: the first while the server list is open, the last after a
        // server is picked and an empty spot is clicked, when the list must be gone.
        string output = new Player().Play(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]",
            "click " + Login + " WindowLogin.OnClickShowServerList", "wait 5",
            "look",
            "click " + Login + "/mSeverListCompoment/mListContainer/SeverUnit(Clone) SeverUnit.OnClick",
            "click " + Login + "/mSeverListCompoment ServerListCompoment.OnClickEmptyField", "wait 5",
            "look", "quit");

        Assert.Contains(Login + "/mSeverListCompoment/mListContainer/SeverUnit(Clone)/mNameText: Stand-in", output);
        // Only the last look is checked here, because the first look's output still holds the list
        // unit.
        Assert.DoesNotContain("SeverUnit(Clone)", LastLook(output));
        Assert.Contains(Login + "/mServerNameText: Stand-in", LastLook(output));
        // No line of the output may hold a stack frame in ServerListCompoment.
        Assert.DoesNotContain("at ServerListCompoment", output);
    }

    // A saved guest's account page names it by its number; the bind reminder enters the game.
    [Fact]
    public void ASavedGuestEntersFromTheBindReminderAndFindsItsRole()
    {
        Player player = NewPlayer();
        string name = Unique("G");
        // The first run creates the saved guest and its role, then quits; the second Play on the
        // same Player starts from what the first run left in its data folder.
        player.Play(Script("expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]", Guest, CreateRoleAndEnterMap(name), "quit"));

        string output = player.Play(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]",
            "look",
            "click " + Login + " WindowLogin.OnClickAccountCenter", "wait 5",
            "look",
            "click " + Login + "/mCenter/Main AccountCenterPageMain.OnClickClose",
            "click " + Login + "/mBindingTip AccountBindTip.OnClickEnterGame",
            "expect CreateRole Enter.", "wait 30",
            "look", "quit");

        // \d+ matches the guest's number, whatever value it has, both in the bind reminder and on
        // the account page.
        Assert.Matches(new Regex(Regex.Escape(Login + "/mBindingTip/mNameText: ") + @"\d+"), output);
        Assert.Matches(new Regex(Regex.Escape(Login + "/mCenter/Main/AcctText: Guest ") + @"\d+"), output);
        // The role made in the first run must be on the choose screen at level 1 in the last look.
        Assert.Contains("WindowChoose/ChooseTitle[1]/ChooseHero/RoleName: " + name, LastLook(output));
        Assert.Contains("WindowChoose/ChooseTitle[1]/ChooseHero/RoleLv: Lv.1", LastLook(output));
    }

    [Fact]
    public void AGuestBindsANamedAccountAndSignsInWithIt()
    {
        Player player = NewPlayer();
        string name = Unique("B"), account = Unique("b");
        player.Play(Script("expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]", Guest, CreateRoleAndEnterMap(name), "quit"));

        // Binding turns the saved guest into a named account, and the expected log line shows the
        // user type as registered under the chosen name.
        string output = player.Play(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]",
            "click " + Login + "/mBindingTip AccountBindTip.OnClickBindAccount",
            "type " + Login + "/mCenter/Bind/mAccountInputField " + account,
            "type " + Login + "/mCenter/Bind/mPasswordInputField pass1234",
            "type " + Login + "/mCenter/Bind/mPasswordConfirmInputField pass1234",
            "click " + Login + "/mCenter/Bind AccountCenterPageBind.OnClickBind",
            "expect CreateRole Enter.", "wait 30",
            "look", "quit");
        Assert.Contains("userType=TGTTypeRegistered userSex=TGTSexUnknown age=0 name=" + account, output);
        Assert.Contains("RoleName: " + name, LastLook(output));

        // The bound account is saved: the next start offers "enter" without the guest reminder.
        output = player.Play("expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]", "look",
            "click " + Login + "/mSecLoginCompomentRoot SecondLoginCompoment.OnClickEnter",
            "expect CreateRole Enter.", "wait 30", "look", "quit");
        // This is checked on the whole output of the third run, so no look in it may show the bind
        // reminder.
        Assert.DoesNotContain("mBindingTip/mNameText", output);
        Assert.Contains("RoleName: " + name, LastLook(output));
    }

    [Fact]
    public void RegisteringOnTheFirstPageChecksTheFieldsThenLogsIn()
    {
        string account = Unique("r");
        // The first confirm, pass9999, differs from pass1234 and brings up the mismatch prompt;
        // after the prompt is dismissed only the confirm field is retyped, and the account and
        // first password typed earlier are reused by the same click.
        string output = new Player().Play(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]",
            "type " + Login + "/mFirstLoginCompomentRoot/mAccountInputField " + account,
            "type " + Login + "/mFirstLoginCompomentRoot/mPasswordInputField pass1234",
            "type " + Login + "/mFirstLoginCompomentRoot/mPasswordConfirmInputField pass9999",
            "click " + Login + "/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickConfirmLogin",
            "expect OpenWindow + WindowPromptBox", "wait 10",
            "look",
            "click UIRoot/WindowPromptBox(Clone) WindowPromptBox.DetermineClick",
            "type " + Login + "/mFirstLoginCompomentRoot/mPasswordConfirmInputField pass1234",
            "click " + Login + "/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickConfirmLogin",
            "expect CreateRole Enter.", "wait 10",
            "look", "quit");

        Assert.Contains("UIRoot/WindowPromptBox(Clone)/Msg: The two passwords do not match.", output);
        Assert.Contains("userType=TGTTypeRegistered userSex=TGTSexUnknown age=0 name=" + account, output);
        // A new account has no role yet, so the last look shows the create-role window rather than
        // the role list.
        Assert.Contains("[WindowCreatRole]", LastLook(output));
    }

    [Fact]
    public void DeletingACharacterAsksFirstThenEmptiesItsCard()
    {
        Player player = NewPlayer();
        string name = Unique("D");
        player.Play(Script("expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]", Guest, CreateRoleAndEnterMap(name), "quit"));

        // The delete needs the prompt's confirm click, and the script waits for the delete
        // response before the last look.
        string output = player.Play(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]",
            "click " + Login + "/mSecLoginCompomentRoot SecondLoginCompoment.OnClickEnter",
            "expect CreateRole Enter.", "wait 30",
            "click WindowChoose WindowChoose.DeleteClick",
            "expect OpenWindow + WindowPromptBox", "wait 10",
            "look",
            "click UIRoot/WindowPromptBox(Clone) WindowPromptBox.DetermineClick",
            "expect 2005---------NmRoleDeleteRes", "wait 10",
            "look", "quit");

        Assert.Contains("UIRoot/WindowPromptBox(Clone)/Msg: Delete the character " + name + "?", output);
        Assert.Contains("[WindowChoose]", LastLook(output));
        // With the only role deleted, no RoleName label is left in the last look.
        Assert.DoesNotContain("RoleName:", LastLook(output));
    }

    [Fact]
    public void ASecondLoginOfTheAccountKicksTheFirstBackToTheLoginWindow()
    {
        // A registered account rather than a guest, so a second Player can sign in to it by name
        // and password.
        string account = Unique("k");
        Player first = NewPlayer();
        // The first Player runs on a thread-pool task so the second can log in while the first is
        // still on the map; its script ends only after the kick and the return to the login
        // window.
        Task<string> playing = System.Threading.Tasks.Task.Run(() => first.Play(Script(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]",
            "type " + Login + "/mFirstLoginCompomentRoot/mAccountInputField " + account,
            "type " + Login + "/mFirstLoginCompomentRoot/mPasswordInputField pass1234",
            "type " + Login + "/mFirstLoginCompomentRoot/mPasswordConfirmInputField pass1234",
            "click " + Login + "/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickConfirmLogin",
            CreateRoleAndEnterMap(Unique("K")),
            "expect kicked out1",
            "expect [UIRoot/WindowLogin(Clone)]",
            "look", "quit")));
        // The second one signs in once the first is on the map.
        first.WaitUntilShown("OpenWindow + WindowMapMain", playing);

        string second = new Player().Play(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]",
            "click " + Login + " WindowLogin.OnClickAccountCenter",
            "click " + Login + "/mCenter/Main AccountCenterPageMain.OnClickSign",
            "type " + Login + "/mCenter/Sign/mAccountInputField " + account,
            "type " + Login + "/mCenter/Sign/mPasswordInputField pass1234",
            "click " + Login + "/mCenter/Sign AccountCenterPageSign.OnClickLogin",
            "expect CreateRole Enter.", "wait 30", "quit");
        // Result blocks until the first script ends, and that script needs the kick caused by the
        // second login above.
        string output = playing.Result;

        Assert.Contains("CreateRole Enter.", second);
        Assert.Contains("Map Leave.", output);
        Assert.Contains("[" + Login + "]", LastLook(output));
        Assert.DoesNotContain("[UIRoot/WindowMapMain(Clone)]", LastLook(output));
    }

    [Fact]
    public void AChatMessageShowsOnceInTheChatBox()
    {
        string name = Unique("C"), text = Unique("hello");
        string output = NewPlayer().Play(Script(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]", Guest, CreateRoleAndEnterMap(name),
            "type UIRoot/WindowChat(Clone)/mInput " + text,
            "click UIRoot/WindowChat(Clone) WindowChat.SendMsg",
            "expect 2095---------NmChatSendChatRes", "wait 15",
            "look", "quit"));

        // The line as the chat box lists it: the sender's name and the text, joined by a colon,
        // after the <BQ=900> tag.
        string line = "UIRoot/WindowChat(Clone)/mChatMsgPfb/ShowMsgPfb(Clone): <BQ=900>" + name + ":" + text;
        // Regex.Escape is needed because the line holds "(Clone)" and "<BQ=900>"; exactly one
        // match in the last look means the message was not added twice.
        Assert.Single(Regex.Matches(LastLook(output), Regex.Escape(line)));
        Assert.Contains("UIRoot/WindowChat(Clone)/NewMsg[3]: <BQ=900>" + name + ":" + text, LastLook(output));
    }

    [Fact]
    public void TheWelcomeMailIsReadAndItsAttachmentsClaimed()
    {
        string name = Unique("M");
        string output = NewPlayer().Play(Script(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]", Guest, CreateRoleAndEnterMap(name),
            "click UIRoot/WindowMapMain(Clone) WindowMapMain.OpenMailClick",
            "expect OpenWindow + WindowMail", "wait 15",
            "look",
            "click UIRoot/WindowMail(Clone) WindowMail.GetAwardClick",
            "expect 2102---------NmMailRecvRes", "wait 15",
            "look", "quit"));

        Assert.Contains("UIRoot/WindowMail(Clone)/mPfb(Clone)/MailName: Welcome", output);
        Assert.Contains("UIRoot/WindowMail(Clone)/mMsg: Welcome, " + name + "!", output);
        Assert.Contains("UIRoot/WindowMail(Clone)/mAwad[0]/Number: 100", output);
        // The output is cut from the claim click onward, so the currency-change message counts
        // only if it came after claiming; if the click line is missing, IndexOf returns -1 and
        // Substring throws.
        string claimed = output.Substring(output.IndexOf("WindowMail.GetAwardClick", StringComparison.Ordinal));
        Assert.Contains("2069---------NmCurrencyChangeSyn", claimed);
        // The claim must end with no prompt box open.
        Assert.DoesNotContain("[UIRoot/WindowPromptBox(Clone)]", LastLook(output));
        Assert.DoesNotContain("at WindowMail", output);
        Assert.DoesNotContain("传入的Id不正确", output);    // Radio.SetRadio: the mail head's read/new marks
    }

    [Fact]
    public void WebErrorsAndEmptyFieldsShowTheirPrompts()
    {
        // Two tries: first with both sign-in fields empty, then with a fresh account name that was
        // never registered; each must raise its own prompt.
        string output = new Player().Play(
            "expect ReceiveDataCallback, 4001", "expect [UIRoot/WindowLogin(Clone)]",
            "click " + Login + " WindowLogin.OnClickAccountCenter",
            "click " + Login + "/mCenter/Main AccountCenterPageMain.OnClickSign",
            "click " + Login + "/mCenter/Sign AccountCenterPageSign.OnClickLogin",
            "expect OpenWindow + WindowPromptBox", "wait 10",
            "look",
            "click UIRoot/WindowPromptBox(Clone) WindowPromptBox.DetermineClick",
            "type " + Login + "/mCenter/Sign/mAccountInputField " + Unique("nobody"),
            "type " + Login + "/mCenter/Sign/mPasswordInputField pass1234",
            "click " + Login + "/mCenter/Sign AccountCenterPageSign.OnClickLogin",
            "expect OpenWindow + WindowPromptBox", "wait 10",
            "look", "quit");

        // This is searched in the whole output, because the first prompt was dismissed before the
        // last look.
        Assert.Contains("UIRoot/WindowPromptBox(Clone)/Msg: Account or password is empty or wrong.", output);
        Assert.Contains("UIRoot/WindowPromptBox(Clone)/Msg: The account does not exist.", LastLook(output));
        // Neither try may reach role creation.
        Assert.DoesNotContain("CreateRole Enter.", output);
    }
}
