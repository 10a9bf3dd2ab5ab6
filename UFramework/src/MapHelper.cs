/*
 * Converts between a tile's linear index, its grid XY and its local position, using TileMap's tile
 * size and map width. Grid XY maps to the centre of its tile, and positions are floored back to
 * the tile that contains them. The Check methods test ranges and return false for a null map; the
 * conversions do no range checking.
 */
using UnityEngine;

public static class MapHelper
{
    /// <summary>
    /// 根据in下标算出pos位置，pos是在地图center偏移
    /// </summary>
    /// <param name="map"></param>
    /// <param name="idx"></param>
    /// <returns></returns>
    public static Vector2 GetPosByIdx(TileMap map, int idx)
    {
        XY centerXY = GetXYByIdx(map, idx); ;
        return GetPosByXY(centerXY);
    }

    public static Vector3 TranslaterV3ToV2(Vector2 v2Pos)
    {
        // Depth comes from x: a point at x = 200 gets z = -2, so points further right sit at
        // smaller z.
        return new Vector3(v2Pos.x, v2Pos.y, v2Pos.x * -1 * 0.01f);
    }

    /// <summary>
    /// 根据XY算出pos位置，pos是在地图center偏移
    /// </summary>
    /// <param name="xy"></param>
    /// <returns></returns>
    public static Vector2 GetPosByXY(XY xy)
    {
        // Adding 0.5 gives the tile centre: x = 3 lies at 3.5 tile widths.
        float posX = (xy.X + 0.5f) * TileMap.sTileWidth;
        float posY = (xy.Y + 0.5f) * TileMap.sTileHeight;
        return new Vector2(posX, posY);
    }

    /// <summary>
    /// 根据XY算出pos位置，pos是在地图center偏移
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public static Vector2 GetPosByXY(int x, int y)
    {
        float posX = (x + 0.5f) * TileMap.sTileWidth;
        float posY = (y + 0.5f) * TileMap.sTileHeight;
        return new Vector2(posX, posY);
    }

    
    /// <summary>
    /// 由于坐标系和Grid坐标系的特点，Floor之后，依然可以沿用以下位置换算关系（GetIdxByPos，GetIdxByXY），因为数值左下角数值近似整数。
    /// </summary>
    /// <param name="map"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static int GetIdxByPos(TileMap map, Vector2 pos)
    {
        // Floor, not truncation, so a position just left of 0 yields column -1 instead of 0.
        int x = Mathf.FloorToInt(pos.x / TileMap.sTileWidth);
        int y = Mathf.FloorToInt(pos.y / TileMap.sTileHeight);
        return GetIdxByXY(map, x, y);
    }

    public static int GetIdxByXY(TileMap map, int x, int y)
    {
        // A null map yields 0, which is also the index of tile (0, 0).
        if (null == map)
        {
            MyDebug.Log("传入的Map不能为空值");
            return 0;
        }

        // Row-major: on a 10-wide map (3, 2) gives 23, and (12, 0) gives 12, the same index as (2,
        // 1).
        return y * map.mapWidth + x;
    }
    public static int GetIdxByXY(TileMap map, XY xy)
    {
        return GetIdxByXY(map, xy.X, xy.Y);
    }

    /// <summary>
    /// 养成系统 角色坐标
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static XY GetXYByPos(Vector2 pos)
    {
        return GetXYByPos(pos.x, pos.y);
    }

    public static XY GetXYByPos(float x, float y)
    {
        int _x = Mathf.FloorToInt(x / TileMap.sTileWidth);
        int _y = Mathf.FloorToInt(y / TileMap.sTileHeight);
        return new XY(_x, _y);
    }

    public static XY GetXYByIdx(TileMap map, int idx)
    {
        // Inverse of GetIdxByXY: 23 on a 10-wide map gives (3, 2).
        int x = idx % map.mapWidth;
        int y = idx / map.mapWidth;
        return new XY(x, y);
    }

    public static bool CheckXYIsValied(TileMap map, XY xy)
    {
        if (null == map)
        {
            MyDebug.LogError("参数 map 不能为空");
            return false;
        }
        return (xy.X >= 0 && xy.X < map.mapWidth && xy.Y >= 0 && xy.Y < map.mapHeight);
    }

    public static bool CheckXYIsValied(TileMap map, int x, int y)
    {
        if (null == map)
        {
            MyDebug.LogError("参数 map 不能为空");
            return false;
        }
        return (x >= 0 && x < map.mapWidth && y >= 0 && y < map.mapHeight);
    }

    public static bool CheckPosIsValied(TileMap map, Vector2 pos)
    {
        if (null == map)
        {
            MyDebug.LogError("参数 map 不能为空");
            return false;
        }

        // The far edge is exclusive here, so a position exactly at MapSceneWidth fails, as it
        // floors to column mapWidth, which CheckXYIsValied rejects.
        return (pos.x >= 0 && pos.x < map.MapSceneWidth && pos.y >= 0 && pos.y < map.MapSceneHeight);
    }

    public static bool CheckPosIsValied(TileMap map, float posX, float posY)
    {
        if (null == map)
        {
            MyDebug.LogError("参数 map 不能为空");
            return false;
        }

        return (posX >= 0 && posX < map.MapSceneWidth && posY >= 0 && posY < map.MapSceneHeight);
    }

    public static int GetSortingZByPos(Vector2 pos)
    {
        return GetSortingZByPos(pos.x, pos.y); ;
    }

    public static int GetSortingZByPos(float x, float y)
    {
        // Higher y gives a lower value, and the cast truncates toward zero: y = 1.234 gives -123.
        return (int)(-y * 100);
    }

}
