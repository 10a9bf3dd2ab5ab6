/*
 * Shows one row in the server list. Init stores the ServerInfo and displays its name. A click
 * sends the server number to Login, unless the status blocks selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UFramework;

public class SeverUnit : MonoBehaviour
{
    public Text mNameText;

    public ServerInfo Info
    {
        // Set only through Init; it stays null until Init is given a server.
        get;
        private set;
    }

    public void Init(ServerInfo info)
    {
        Info = info;
        if (null != info && null != mNameText)
        {
            mNameText.text = info.Name;
        }
    }

    public void OnClick()
    {
        if (null != Info)
        {
            // Status 0 shows the maintenance prompt and status 3 the full prompt; neither selects
            // the server.
            if (Info.Status == 0 )
            { //弹出维护框
                Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, 
                    Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400033), null, null);
            }
            else if( Info.Status == 3 )
            {//弹出爆满框
                Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, 
                    Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400034), null, null);
            }
            else
            {
                // ServerListCompoment notices the new number in its Update and moves its
                // highlight.
                Kernel<WorldManager>.Instance().login.SetServerNum(Info.Num);
            }
        }
    }
}
