/*
 * Each test drives a fresh Player through a script of steps and then checks the text its Play call
 * returns. The steps wait for log lines and window names, click named handlers on UI paths and
 * type into fields, and the asserts search the returned output for what the screens showed. The
 * registration test runs two Players one after the other on one account: the first creates the
 * role that the second must then find.
 */
using System;
using Xunit;

// Getting in: the start up to the login window, a guest login, registering and signing in elsewhere.
[Collection("Game")]
public class GettingInTests
{
    const string Login = "UIRoot/WindowLogin(Clone)";

    [Fact]
    public void StartLoadsEverythingAndOpensTheLoginWindow()
    {
        // Only the login window is awaited; the asserts then check, in the same output, the log
        // lines the start wrote before it.
        string output = new Player().Play("expect [" + Login + "]");

        Assert.Contains("OpenWindow + WindowNameHead", output);    // the last step of Main.Startup
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void GuestCreatesARoleAndEntersTheMap()
    {
        Player player = new Player();
        string output = player.Play(
            "expect ReceiveDataCallback, 4001", "expect [" + Login + "]",
            "click " + Login + "/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickGuestLogin",
            "expect [WindowCreatRole]",
            "type WindowCreatRole/mInput " + player.Name,
            "click WindowCreatRole WindowCreatRole.EnterCreatClick",
            "expect Map Enter.",
            // At level 1 the map's first entry starts the guide war (9002) with its opening talk.
            "expect [UIRoot/WindowBlackTalk(Clone)]");

        // The name typed into the creation field comes back as the hero's head label on the map.
        Assert.Contains("MsterPfb/mHeadName: " + player.Name, output);
        Assert.Contains("War Enter.", output);
    }

    [Fact]
    public void RegisteredAccountSignsInWithItsPasswordOnAnotherDevice()
    {
        // An 11-character name, "t" and ten hex digits, so each run registers an account not used
        // before.
        string account = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
        Player player = new Player();
        player.Play(
            "expect ReceiveDataCallback, 4001", "expect [" + Login + "]",
            "click " + Login + " WindowLogin.OnClickAccountCenter",
            "click " + Login + "/mCenter/Main AccountCenterPageMain.OnClickReg",
            "type " + Login + "/mCenter/Reg/mAccountInputField " + account,
            "type " + Login + "/mCenter/Reg/mPasswordInputField pass1234",
            "type " + Login + "/mCenter/Reg/mPasswordConfirmInputField pass1234",
            "click " + Login + "/mCenter/Reg AccountCenterPageReg.OnClickReg",
            "expect [WindowCreatRole]",
            "type WindowCreatRole/mInput " + player.Name,
            "click WindowCreatRole WindowCreatRole.EnterCreatClick",
            "expect Map Enter.");

        // A second, new Player signs in to the account the first one registered, and its role list
        // must hold the role created above.
        string output = new Player().Play(
            "expect ReceiveDataCallback, 4001", "expect [" + Login + "]",
            "click " + Login + " WindowLogin.OnClickAccountCenter",
            "click " + Login + "/mCenter/Main AccountCenterPageMain.OnClickSign",
            "type " + Login + "/mCenter/Sign/mAccountInputField " + account,
            "type " + Login + "/mCenter/Sign/mPasswordInputField pass1234",
            "click " + Login + "/mCenter/Sign AccountCenterPageSign.OnClickLogin",
            "expect [WindowChoose]",
            "wait 30",
            "look",
            "click WindowChoose WindowChoose.EnterInClick",
            "expect Map Enter.",
            "expect [UIRoot/WindowBlackTalk(Clone)]");

        Assert.Contains("[WindowChoose]", output);
        Assert.Contains("RoleName: " + player.Name, output);
        Assert.Contains("MsterPfb/mHeadName: " + player.Name, output);
    }
}
