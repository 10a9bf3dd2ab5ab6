// Stand-in for the TapDB analytics SDK: each call logs what it was given.
using System;
using UnityEngine;

public static class TapDB
{
    public static void onStart(string appId, string channel, string version, bool isDebug)
    {
        Debug.Log(string.Format("TapDB.onStart appId={0} channel={1} version={2} isDebug={3}", appId, channel, version, isDebug));
    }

    public static void onResume()
    {
        Debug.Log("TapDB.onResume");
    }

    public static void onStop()
    {
        Debug.Log("TapDB.onStop");
    }

    // The user type and sex enums (TGTUserType, TGTUserSex) are declared by the game itself, so
    // they come in as System.Enum.
    public static void setUser(string userId, Enum userType, Enum userSex, int age, string userName)
    {
        Debug.Log(string.Format("TapDB.setUser userId={0} userType={1} userSex={2} age={3} name={4}", userId, userType, userSex, age, userName));
    }

    public static void setLevel(int level)
    {
        Debug.Log("TapDB.setLevel " + level);
    }

    public static void setServer(string server)
    {
        Debug.Log("TapDB.setServer " + server);
    }
}
