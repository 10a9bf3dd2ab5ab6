/*
 * Lays a coloured string out over stacked line objects, measuring each character's advance in the
 * Text component's font and starting a new line once the running width reaches that row's limit.
 * ShowText fills the current line, then calls itself on the leftover characters after CreatNewLine
 * has made the next row current. ShowOneText puts the whole string on one line without measuring.
 * Both methods share Row, CurWidth, CurLine and a pool of line objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图像Want
/// <para>20180105-添加单字(切换语言的时候获得不正确的数据)</para>
/// </summary>
public class GraphicGeneralization : MonoBehaviour
{

    /// <summary>
    /// Width limits are compared against summed glyph advances: the first row allows 280 and every
    /// later row allows 330.
    /// </summary>
    public const int FirstMaxWidth = 280;
    public const int OtherMaxWidth = 330;

    public GameObject First;
    public GameObject Other;

    /// <summary>
    /// 行号
    /// </summary>
    private int Row;
    /// <summary>
    /// 剩余宽度
    /// </summary>
    private int CurWidth;

    /// <summary>
    /// Line objects are indexed by row and reused on later layouts; they are hidden, never
    /// destroyed.
    /// </summary>
    private List<GameObject> mList = new List<GameObject>();
    private GameObject CurLine;

    private void OnEnable()
    {
    }

    /// <summary>
    /// 显示文字
    /// </summary>
    /// <param name="str"></param>
    public void ShowText(string str, Color mColor)
    {
        // A null CurLine starts a fresh layout, hiding every pooled line and restarting at row 0.
        // Both show methods end by clearing CurLine, so every outside call replaces the earlier
        // text.
        if (CurLine == null)
        {
            Row = 0;
            for (int i = 0; i < mList.Count; i++)
            {
                mList[i].SetActive(false);
            }
            CreatNewLine();
        }

        Text mTxt = CurLine.GetComponentInChildren<Text>();
        mTxt.color = mColor;

        //字体对象
        Font mFont = mTxt.font;
        //大小
        int Size = mTxt.fontSize;

        // Glyphs must be in the font texture at this size before GetCharacterInfo can report their
        // advances.
        mFont.RequestCharactersInTexture(str, Size, FontStyle.Normal);

        //当前行文本
        string Cur = string.Empty;
        //当前行总长度
        int Count = 0;
        for (int i = 0; i < str.Length; i++)
        {
            CharacterInfo mInfo;
            //分割一个文字
            char item = str[i];

            if (!mFont.GetCharacterInfo(item, out mInfo, Size))
            {
                Debug.LogError("不正确,[" + item + "]");
            }

            Count += mInfo.advance;

            // The comparison is strict, so a line that reaches its limit exactly still wraps. With
            // 20-unit glyphs, the 14th character makes 280 on row 0, so 13 characters stay there
            // and the rest move on.
            if (Count < CurWidth)
            {
                Cur += item;
            }
            else
            {
                mTxt.text = Cur;
                CurWidth -= Count;
                CreatNewLine();

                // The leftover starts at the first character that did not fit and goes onto the
                // new line that CreatNewLine just made current.
                ShowText(str.Substring(Cur.Length), mColor);
                return;
            }
            
        }
        CurWidth -= Count;
        mTxt.text = Cur;
        CurLine = null;
    }

    /// <summary>
    /// 显示（一个字一个字）
    /// </summary>
    /// <param name="str"></param>
    public void ShowOneText(string str,Color mColor)
    {
        if (CurLine == null)
        {
            Row = 0;
            for (int i = 0; i < mList.Count; i++)
            {
                mList[i].SetActive(false);
            }
            CreatNewLine();
        }

        Text mTxt = CurLine.GetComponentInChildren<Text>();
        mTxt.color = mColor;
        mTxt.text = str;
        CurLine = null;
    }

    void CreatNewLine()
    {
        // Row 0 is always the First object, added to the pool on first use; later rows are clones
        // of Other, parented to this transform.
        if (mList.Count > Row)
        {
            CurLine = mList[Row];

            if (Row == 0)
            {
                CurWidth = FirstMaxWidth;
            }
            else
            {
                CurWidth = OtherMaxWidth;
            }

            
        }
        else
        {
            if (Row == 0)
            {
                CurLine = First;
                CurWidth = FirstMaxWidth;
            }
            else
            {
                CurLine = Instantiate(Other, this.transform);
                CurWidth = OtherMaxWidth;
            }
            mList.Add(CurLine);
        }

        CurLine.SetActive(true);

        Row++;
    }
}
