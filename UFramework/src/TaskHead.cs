/*
 * Binds one mission to a list entry. Init shows the mission's localized name and hooks the
 * button's state changes, and ChooseClick reports the stored mission through ClickAction.
 */
using System;
using UFramework;
using UnityEngine;
using UnityEngine.UI;
using UiExtComponent;


public class TaskHead : MonoBehaviour
{
    public Action<Mission> ClickAction;
    public BaseButton mButton;
    public Text MissionName;
    public GameObject[] ChooseOrNo;
    public GameObject[] MissionTypeChoose;
    public GameObject[] MissionType;

    private Mission MissionData;

    public void Init(Mission mMission)
    {
        mButton.OnStateChanged = StateChangedCallBack;
        MissionData = mMission;
        MissionName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(MissionData.GetConf.Name);
        // Applies the Normal state once at setup, before any real state change arrives.
        StateChangedCallBack(ButtonStateType.Disabled, ButtonStateType.Normal);

    }

    public void ChooseClick()
    {
        if (ClickAction != null)
            ClickAction(MissionData);
    }

    private void StateChangedCallBack(ButtonStateType type1, ButtonStateType type2)
    {
        switch (type2)
        {
            case ButtonStateType.Normal:
                break;
            case ButtonStateType.Selected:
                break;
        }
    }
}
