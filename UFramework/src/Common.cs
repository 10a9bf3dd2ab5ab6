/*
 * Declares shared enumerations for window kinds, states and sort-order bases, tip layouts,
 * restraint and display kinds, user profiles and AI states; it holds only constants, with no logic
 * or state.
 */
using UnityEngine;
using System;

public enum WindowType
{
    PopUp, Main, Common, CommonSub, Battle
}

public enum WindowState
{
    Opening, Opened, Closing, Closed
}

/// <summary>
/// Values ascend in declaration order, from Battle at 0 to ErrorTip at 1500, spaced 300 apart from
/// General upward.
/// </summary>
public enum WindowSortOrderBase
{
    Battle = 0,
    Main = 100,
    General = 300,
    PopUpActive = 600,
    PopUpPassive = 900,
    Loading = 1200,
    ErrorTip = 1500
}

public enum TipType
{
    TipType_OneButton, TipType_TwoButton
}

public enum RestraintType
{
    Weapon, Job, Element, Double
}

public enum ShowType
{
    UpLevel, Advanced, TurnAround, ScrapeBones
}

public enum TGTUserSex
{
    TGTSexMale, TGTSexFemale, TGTSexUnknown
}

public enum TGTUserType
{
    TGTTypeAnonymous, TGTTypeRegistered
}

public enum eAIStateType
{
    AI_STATE_NONE,
    AI_STATE_IDLE,
    AI_STATE_GIVEUP,
    AI_STATE_MOVE,
    AI_STATE_FIGHT,
    AI_STATE_MOVE_FIGHT,
    AI_STATE_ESCAPE,
    AI_STATE_USEITEM
}
