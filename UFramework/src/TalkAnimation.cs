/*
 * Types a string into a UI Text one character at a time, treating paired rich-text tags as colored
 * segments. ShowTextAnimation splits the text into alternating plain and tagged pieces. Update
 * then reveals one character every WaitTime seconds through WriteString or WriteColorString, and
 * NextString hands control from one writer to the other. PlayOver resets the shared cursor state
 * and fires the finish callback; it runs after the last piece is typed, or at once when animation
 * is off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;





public class TalkAnimation : MonoBehaviour
{
    private Action FinishCallBack;
    private string GetString;
    public Text mtext;
    private string ShowString;


    private bool IsPlayAnimation;
    /// <summary>
    /// Delay in seconds between revealed characters; Wait counts down to the next one.
    /// </summary>
    private float WaitTime = 0.03f;


    private List<string> mstringList = new List<string>();
    private List<string> ColorList = new List<string>();

        
    private float Wait;
    private bool IsColor;

    private int UseListCount;
    private int Index;
    private string UseString;

    public void ShowTextAnimation(string str, bool IsAnimation, Action action)
    {
        ShowText(string.Empty);
        // ShowString collects the typed text, and a null start concatenates as empty.
        ShowString = null as string;

        IsPlayAnimation = IsAnimation;
        GetString = str;

        FinishCallBack = action;

        if (IsAnimation)
        {
            mstringList.Clear();
            ColorList.Clear();
            Index = 0;
            IsColor = false;
            UseListCount = 0;
            SetAnimationString();

            Wait = WaitTime;
            // The first piece comes from split index 0, which is plain text, so IsColor starts
            // false.
            UseString = mstringList[UseListCount];
        }
        else
        {
            ShowText(GetString);
            PlayOver();
        }
    }

    private void SetAnimationString()
    {
        // Splitting on both angle brackets puts tag bodies at odd indices: index 1 of each group
        // of four is the opening tag, index 3 the closing tag, and even indices are text. For
        // "a<color=red>b</color>c" this gives mstringList [a, b, c] and ColorList
        // ["<color=red>{0}</color>"]. The {0} is later filled with the tagged text.
        string[] tempStr = GetString.Split(new char[2] { '<', '>' });
        string UseString = "<{0}>";
        string AddString = string.Empty;
        for (int i = 0; i < tempStr.Length; i++)
        {
            if (i % 4 == 1)
            {
                AddString = string.Format(UseString, tempStr[i]) + "{0}";
            }
            else if (i % 4 == 3)
            {
                AddString += string.Format(UseString, tempStr[i]);
                ColorList.Add(AddString);
                AddString = string.Empty;
            }
            if (i % 2 == 0)
            {
                mstringList.Add(tempStr[i]);
            }
        }
    }




    void Update()
    {
        if (IsPlayAnimation)
        {
            // Only one character is written per frame, even if several intervals have passed.
            Wait -= Time.deltaTime;
            if (Wait < 0)
            {
                if (IsColor)
                {
                    WriteColorString();
                }
                else
                {
                    WriteString();
                }

                Wait = WaitTime;
            }
        }
    }

    private void WriteString()
    {
        if (UseString == string.Empty)//空串不用分离处理
        {
            // A plain piece at list position 2j is followed by template j. When no template is
            // left, this was the final piece.
            if (UseListCount / 2 >= ColorList.Count)
            {
                PlayOver();//最后一句的话后面没有颜色
                return;
            }
            // The template is appended with its {0} placeholder still in it; WriteColorString
            // fills the placeholder as the tagged piece grows.
            ShowString += ColorList[UseListCount / 2];
            NextString();
            return;
        }

        // Index is the next character of the current plain piece.
        string tmp = UseString.Substring(Index, 1);
        ShowString += tmp;
        ShowText(ShowString);

        Index++;
        if (Index == UseString.Length)
        {
            if (UseListCount / 2 >= ColorList.Count)
            {
                PlayOver();//最后一句的话后面没有颜色
                return;
            }
            ShowString += ColorList[UseListCount / 2];
            NextString();
        }
    }

    private void WriteColorString()
    {
        if (UseString == string.Empty)//空串不用分离处理
        {
            ShowString = string.Format(ShowString, UseString);
            NextString();
            return;
        }
        // Each tick formats the growing prefix into the template, so the closing tag is always
        // present and the rich text stays well formed. ShowString itself keeps the placeholder
        // until the piece is done.
        string tmp = UseString.Substring(0, Index + 1);
        ShowText(string.Format(ShowString, tmp));

        Index++;
        if (Index == UseString.Length)
        {
            // Bakes the full tagged text into ShowString so the next plain piece is appended after
            // the closing tag.
            ShowString = string.Format(ShowString, UseString);
            NextString();
        }
    }


    /// <summary>
    /// Resets the character cursor, swaps between plain and tagged writing, and moves to the next
    /// piece in mstringList.
    /// </summary>
    private void NextString()
    {
        Index = 0;
        IsColor = !IsColor;
        UseString = mstringList[++UseListCount];
    }


    /// <summary>
    /// Clears the piece lists and cursor so a later ShowTextAnimation starts fresh, stops Update,
    /// then invokes the callback. The text already shown is left as it is.
    /// </summary>
    public void PlayOver()
    {
        mstringList.Clear();
        ColorList.Clear();
        Index = 0;
        IsColor = false;
        UseListCount = 0;
        IsPlayAnimation = false;
        if (FinishCallBack != null)
            FinishCallBack();
    }




    void ShowText(string str)
    {
        mtext.text = str;
    }
}
