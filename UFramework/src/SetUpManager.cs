/*
 * Loads sound and crowd-display settings from PlayerPrefs in Awake and exposes them as read-only
 * properties. Each Set overload updates the property and writes the same PlayerPrefs key at once,
 * so values survive restarts without a separate save. The int overload accepts PeopleCount,
 * PlayMusic and PlayAudio, and the float overload accepts only MusicValue. Any other type only
 * logs an error.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SetUpManager : Kernel<SetUpManager>
{
    public enum SetUpType
    {
        Performance, //性能相关,
        PeopleCount, //屏蔽人数设置
        PlayMusic, //是否开启音乐
        PlayAudio, //是否开启音效
        MusicValue, //音量值
        None,
    }
    
    /// <summary>
    /// Indexed by PeopleCount: the stored default 2 selects 10000.
    /// </summary>
    private readonly int[] PeopleList = {10,20,10000};

    /// <summary>
    /// 屏蔽头像类型
    /// 0,1,2
    /// </summary>
    public int PeopleCount { get; private set; }

    /// <summary>
    /// 是否开启音乐
    /// 0.关 1.开
    /// </summary>
    public int PlayMusic { get; private set; }

    /// <summary>
    /// 是否开启音效
    /// 0.关 1.开
    /// </summary>
    public int PlayAudio { get; private set; }

    /// <summary>
    /// 音量大小
    /// </summary>
    public float MusicValue { get; private set; }

    private Dictionary<SetUpType, Action> mDic = new Dictionary<SetUpType, Action>();

    public int GetPeopleCount(int type)
    {
        // type must be 0, 1 or 2; anything else throws IndexOutOfRangeException.
        return PeopleList[type];
    }

    private void Awake()
    {
        AssignInstance();
        GetSetUp();
    }

    private void SaveSetUp()
    {
        PlayerPrefs.SetInt("PeopleCount", PeopleCount);
        PlayerPrefs.SetInt("PlayMusic", PlayMusic);
        PlayerPrefs.SetInt("PlayAudio", PlayAudio);
        PlayerPrefs.SetFloat("MusicValue", MusicValue);
    }

    private void GetSetUp()
    {
        // Defaults used when a key was never saved: PeopleCount 2, both sound switches on, volume
        // 1.
        PeopleCount = PlayerPrefs.GetInt("PeopleCount", 2);
        PlayMusic = PlayerPrefs.GetInt("PlayMusic", 1);
        PlayAudio = PlayerPrefs.GetInt("PlayAudio", 1);
        MusicValue = PlayerPrefs.GetFloat("MusicValue", 1f);
    }

    /// <summary>
    /// 设置值
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public void Set(SetUpType type, int value)
    {
        // Values are stored as given, so callers keep PeopleCount within 0 to 2 for GetPeopleCount
        // and the switches at 0 or 1.
        switch (type)
        {
            case SetUpType.PeopleCount:
                PeopleCount = value;
                PlayerPrefs.SetInt("PeopleCount", value);
                break;
            case SetUpType.PlayMusic:
                PlayMusic = value;
                PlayerPrefs.SetInt("PlayMusic", value);
                break;
            case SetUpType.PlayAudio:
                PlayAudio = value;
                PlayerPrefs.SetInt("PlayAudio", value);
                break;
            default:
                MyDebug.LogError("传入的类型和参数不匹配");
                break;
        }
    }
    
    public void Set(SetUpType type, float value)
    {
        if (type == SetUpType.MusicValue)
        {
            MusicValue = value; 
            PlayerPrefs.SetFloat("MusicValue", value);
        }
        else
        {
            MyDebug.LogError("传入的类型和参数不匹配");
        }
    }
    
}
