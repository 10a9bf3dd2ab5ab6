/*
 * Holds one map tile's grid position with its BornTp, RallyTp, camera flag, collision type, AttrTp
 * and a camp-centre coordinate. Both constructors set the camp centre to (-1, -1), XY's invalid
 * marker; the parameterless one does the same for X and Y.
 */
using UnityEngine;

/// <summary>
/// TileMap中的5D数据索引
/// </summary>
public class TileEventData
{
    public TileEventData()
    {
		X = XY.InvalidValue.X;
        Y = XY.InvalidValue.Y;
        CampCenterX = XY.InvalidValue.X;
        CampCenterY = XY.InvalidValue.Y;
    }

    public TileEventData(int x,int y)
    {
        X = x;
        Y = y;
        CampCenterX = XY.InvalidValue.X;
        CampCenterY = XY.InvalidValue.Y;
    }
    public int X { get; set; }
    public int Y { get; set; }
    public int BornTp { get; set; }
    public int RallyTp { get; set; }
    /// <summary>
    /// 镜头标记
    /// </summary>
    public int CameraFlag { get; set; }
    /// <summary>
    /// 地图区域的类型 是否阻挡行动
    /// </summary>
    public eMapCollisionType CollisionTp { get; set; }
    /// <summary>
    /// 地块属性
    /// </summary>
	public int AttrTp { get; set; }

    public int CampCenterX { get; set; }
    public int CampCenterY { get; set; }
}
