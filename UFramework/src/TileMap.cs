/*
 * Holds a grid map's size, a cache of per-cell rectangles and the per-cell tile event data.
 * Assigning TileDatas replaces the list, with null becoming an empty list, and rebuilds
 * CampRegions. Each distinct camp centre in the data is mapped to its valid, passable neighbours
 * in eight directions plus the centre itself. GetCollisionByXY treats null entries as passable and
 * indices below 0 or past the end of the list as blocked. RecordsAllRect must run before
 * GetRectByXY can return anything other than Rect.zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileMap : MonoBehaviour
{
	//The dimensions of each tile
	public static float sTileWidth = 0.64f;
	public static float sTileHeight = 0.64f;

	//The dimensions of the map
	public int mapWidth;
	public int mapHeight;

	public Dictionary<XY, Rect> m_allRects = new Dictionary<XY, Rect>();

	/// <summary>
	/// 阵营区域
	/// </summary>
	public Dictionary<XY, List<XY>> CampRegions { get; set; }

    private List<TileEventData> _tileDatas = new List<TileEventData>();
	public List<TileEventData> TileDatas
	{
		get
		{
			return _tileDatas;
		}
		set
		{
			if( value != null )
			{
				_tileDatas = value;
			}
			else
			{
				_tileDatas = new List<TileEventData>();
			}

			// Rebuilt from scratch on every assignment, so regions never carry over from earlier
			// data.
			CampRegions = new Dictionary<XY, List<XY>>();
			// 以要塞为中心 生成占领范围
			for ( int i = 0; i < _tileDatas.Count; i++ )
			{
				TileEventData tileData = _tileDatas[i];
				XY centerXY = tileData != null ? new XY( tileData.CampCenterX, tileData.CampCenterY ) : XY.InvalidValue;
				// A duplicate centre is added only once, and entries that give XY.InvalidValue are
				// skipped.
				if ( tileData != null && centerXY != XY.InvalidValue && !CampRegions.ContainsKey( centerXY ) )
				{
					CampRegions.Add( centerXY, new List<XY>() );
				}
			}

			XY[] dirs = new XY[] {
				new XY( -1, 1 ), new XY( 0, 1 ), new XY( 1, 1 ), new XY( 1, 0 ), new XY( 1, -1 ),
				new XY( 0, -1 ), new XY( -1, -1 ), new XY( -1, 0 )
			};
			foreach ( var kv in CampRegions )
			{
				XY xy = kv.Key;
				List<XY> regions = kv.Value;
				for ( int i = 0; i < dirs.Length; i++ )
				{
					XY curXY = xy + dirs[i];
					// Neighbours are checked through GetCollisionByXY against the newly assigned
					// _tileDatas, which is why the list is stored before this loop runs.
					if ( MapHelper.CheckXYIsValied( this, curXY ) && GetCollisionByXY( curXY ) == eMapCollisionType.Passable )
					{
						regions.Add( curXY );
					}
				}
				// The centre is appended last, and its own collision type is not checked.
				regions.Add( xy );
			}
		}
	}

	public float MapSceneWidth
	{
		get
		{
			// A map 30 tiles wide gives 30 * 0.64 = 19.2 scene units.
			return mapWidth * sTileWidth;
		}
	}

	public float MapSceneHeight
	{
		get
		{
			return mapHeight * sTileHeight;
		}
	}

    /// <summary>
    /// 预加载所有的矩形
    /// </summary>
	public void RecordsAllRect()
    {
        m_allRects.Clear();
        for (int i = 0; i < mapHeight; ++i)
        {
            for (int j = 0; j < mapWidth; ++j)
            {
                // i is the row and j the column, and the key puts the column first. Key (2, 1)
                // covers x from 1.28 to 1.92 and y from 0.64 to 1.28.
                Rect rect = new Rect(sTileWidth * j, sTileHeight * i, sTileWidth, sTileHeight);
                // Add throws on a repeated key, so the Clear above is what allows this method to
                // run more than once.
                m_allRects.Add(new XY(j, i), rect);
            }
        }
    }

    public Rect GetRectByXY(XY xy)
    {
        if (m_allRects.ContainsKey(xy))
        {
            return m_allRects[xy];
        }

        Debug.LogError(string.Format("本张地图没有找到对应坐标下的矩形:{0}", xy));

        return Rect.zero;
    }

    public eMapCollisionType GetCollisionByXY(XY xy)
    {
        int index = MapHelper.GetIdxByXY(this, xy);
        if (index >= 0 && _tileDatas.Count > index)
        {
            TileEventData tileData = _tileDatas[index];
            if (tileData == null)
            {
                return eMapCollisionType.Passable;
            }
            return tileData.CollisionTp;
        }

        return eMapCollisionType.Block;
    }
}
