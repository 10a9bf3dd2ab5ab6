/*
 * Plays a sprite-sheet animation on the object's SpriteRenderer. At Start, the sheet in UseTexture
 * is cut into WidthCount by HeightCount cells, and each cell is copied into its own runtime
 * texture and Sprite. Update steps through a run of Frame sprites beginning at StartId.
 * SetActionStartId picks the run from a direction and an action through SwapAction, which sets the
 * run start to the action's enum value times Frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UFramework;

public class FrameAnimation : MonoBehaviour
{
    /// <summary>
    /// Each value times Frame is the first sprite of that action's run, so the declaration order
    /// must match the order of the runs in mSprites.
    /// </summary>
    private enum SoilActionType
    {
        StandUp=0,StandDwon,StandLeft,StandRight,
        WalkUp,WalkDwon,WalkLeft,WalkRight
    }


    public Texture2D UseTexture=null;
    public int WidthCount = 8;
    public int HeightCount = 8;
    public int m_iMinPicWidth = 128;
    public int m_iMinPicHeight = 128;

    /// <summary>
    /// Number of extra frames each sprite is held; 0 advances every frame.
    /// </summary>
    public int ScaleTime =0;
    public int Frame = 0;

    private SpriteRenderer mRender;
    private List<Sprite> mSprites = new List<Sprite>();
    /// <summary>
    /// Index in mSprites of the current run's first sprite.
    /// </summary>
    private int StartId = 56;
    private int CurId =0;
    private int UpdateTime = 0;

    Texture2D newTexture;

    public void Start()
    {
        Init();
    }

    void OnDestroy()
    {
        // These textures and sprites were created at runtime, so they are destroyed here
        // explicitly.
        foreach (Sprite sprite in mSprites)
        {
            Destroy(sprite.texture);
            Destroy(sprite);
        }
        mSprites.Clear();
    }

    void Init()
    {
        mRender = this.gameObject.GetComponent<SpriteRenderer>();
        UpdateTime = ScaleTime;
        // Cells are cut from the top row down and right to left, since texture y starts at the
        // bottom. So index 0 is the top-right cell, and in an 8 by 8 sheet, index 56 is the bottom
        // row's rightmost cell.
        for (int j = HeightCount - 1; j >= 0; j--)
        {
            for (int i = WidthCount - 1; i >= 0; i--)
            {
                DePackTexture(i, j);
            }
        }
        CurId = StartId;
    } 

    void Update()
    {
        // The counter is post-decremented: with ScaleTime 2 it reads 2, 1, then 0, so a new sprite
        // shows every third frame.
        if (UpdateTime--<=0)
        {
            UpdateTime = ScaleTime;
            Debug.LogError(CurId);
            mRender.sprite = mSprites[CurId];
            CurId++;
            // Wrapping on a multiple of Frame works because SwapAction sets StartId to a multiple
            // of Frame. With Frame 8 and StartId 16, sprites 16 to 23 play, then 24 wraps back to
            // 16.
            if (CurId%Frame==0)
            {
                CurId = StartId;
            }
        }
    }

    void DePackTexture(int i, int j)
    {
        int row = i * m_iMinPicWidth;
        int col = j * m_iMinPicHeight;

        Texture2D texture = new Texture2D(m_iMinPicWidth, m_iMinPicHeight);
        // Copies the cell pixel by pixel into a cell-sized texture; GetPixel needs UseTexture to
        // be readable.
        for (int y = col; y < col + m_iMinPicHeight; y++)
        {
            for (int x = row; x < row + m_iMinPicWidth; x++)
            {
                texture.SetPixel(x - row, y - col, UseTexture.GetPixel(x, y));
            }
        }
        texture.Apply();

        // A pivot of Vector2.zero puts the sprite's origin at its bottom-left corner.
        mSprites.Add(Sprite.Create(texture,new Rect(0,0,m_iMinPicWidth,m_iMinPicHeight), Vector2.zero));
    }

    public bool SetActionStartId(DirectionType dirTp,ActionType ActTp)
    {

        // Returns false and changes nothing for any other direction, or for an action other than
        // Standby or Walk.
        switch (dirTp)
        {
            case DirectionType.D:
                if (ActTp== ActionType.Standby)
                {
                    SwapAction(SoilActionType.StandDwon);
                    return true;
                }
                else if (ActTp==ActionType.Walk)
                {
                    SwapAction(SoilActionType.WalkDwon);
                    return true;
                }
                break;
            case DirectionType.U:
                if (ActTp == ActionType.Standby)
                {
                    SwapAction(SoilActionType.StandUp);
                    return true;
                }
                else if (ActTp == ActionType.Walk)
                {
                    SwapAction(SoilActionType.WalkUp);
                    return true;
                }
                break;
            case DirectionType.L:
                if (ActTp == ActionType.Standby)
                {
                    SwapAction(SoilActionType.StandLeft);
                    return true;
                }
                else if (ActTp == ActionType.Walk)
                {
                    SwapAction(SoilActionType.WalkLeft);
                    return true;
                }
                break;
            case DirectionType.R:
                if (ActTp == ActionType.Standby)
                {
                    SwapAction(SoilActionType.StandRight);
                    return true;
                }
                else if (ActTp == ActionType.Walk)
                {
                    SwapAction(SoilActionType.WalkRight);
                    return true;
                }
                break;

        }
        return false;
    }

    void SwapAction(SoilActionType type)
    {
        int vSStart = (int)type*Frame;
        // A request for the run already playing is ignored, so the cycle is not restarted. A new
        // run resets UpdateTime so its first sprite shows on the next Update.
        if (vSStart==StartId)
        {
            return;
        }
        StartId = vSStart;
        CurId = StartId;
        UpdateTime = 0;

    }
}
