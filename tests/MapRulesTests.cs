using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using LitJson;
using UnityEngine;
using Xunit;

// The map's tile rules the walking, the camps and the wars rest on: the shipped tile JSON read as Map
// does, cells found by MapHelper's row-major index, blocked and missing cells, and the camp regions;
// and an NPC's function as its table row gives it.
[Collection("Engine")]
public class MapRulesTests
{
    static string Shipped(string relative, [CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "..", "UFramework", "StreamingAssets", "AssetBundles", "Windows", relative);
    }

    static TileMap Load(string json, int width, int height, System.Action<List<TileEventData>> edit)
    {
        TileMap map = new GameObject("TileMap").AddComponent<TileMap>();
        map.mapWidth = width;
        map.mapHeight = height;
        List<TileEventData> cells = JsonMapper.ToObject<List<TileEventData>>(new JsonReader(File.ReadAllText(json)));
        edit(cells);
        map.TileDatas = cells;
        return map;
    }

    [Fact]
    public void ShippedMapCellsAreFoundByIndexAndBlockedOrMissingCellsAnswerAsTheRulesSay()
    {
        // map_1001 is 32 x 32 (its scene's TileMap); its one camp centre is the cell (18, 15).
        int blockIdx = 0;
        TileMap map = Load(Shipped("scene/map_1001/MapData_1001.json"), 32, 32, cells =>
        {
            Assert.Equal(32 * 32, cells.Count);
            // Block two neighbours of the camp centre, one of them on the row above.
            blockIdx = 16 * 32 + 19;
            cells[blockIdx] = new TileEventData(19, 16) { CollisionTp = eMapCollisionType.Block };
            cells[15 * 32 + 17] = new TileEventData(17, 15) { CollisionTp = eMapCollisionType.Block };
        });

        XY centre = new XY(18, 15);
        int centreIdx = MapHelper.GetIdxByXY(map, centre);
        Assert.Equal(498, centreIdx);
        TileEventData cell = map.TileDatas[centreIdx];
        Assert.Equal((18, 15), (cell.X, cell.Y));
        Assert.Equal(centre, MapHelper.GetXYByIdx(map, centreIdx));
        Assert.Equal(centreIdx, MapHelper.GetIdxByPos(map, MapHelper.GetPosByXY(centre)));

        Assert.Equal(eMapCollisionType.Block, map.GetCollisionByXY(new XY(19, 16)));
        Assert.Equal(eMapCollisionType.Passable, map.GetCollisionByXY(new XY(19, 15)));   // a null (missing) cell
        Assert.Equal(eMapCollisionType.Passable, map.GetCollisionByXY(centre));
        Assert.Equal(eMapCollisionType.Block, map.GetCollisionByXY(new XY(0, 32)));       // past the last row
        Assert.Equal(eMapCollisionType.Block, map.GetCollisionByXY(new XY(0, -1)));
        Assert.False(MapHelper.CheckXYIsValied(map, new XY(32, 0)));
        Assert.True(MapHelper.CheckXYIsValied(map, new XY(31, 31)));

        // The camp region: the centre and its passable neighbours among the eight, never the blocked ones.
        List<XY> region = map.CampRegions[centre];
        Assert.Single(map.CampRegions);
        Assert.Equal(7, region.Count);
        Assert.Contains(centre, region);
        Assert.Contains(new XY(17, 16), region);
        Assert.Contains(new XY(19, 14), region);
        Assert.DoesNotContain(new XY(19, 16), region);
        Assert.DoesNotContain(new XY(17, 15), region);
    }

    [Fact]
    public void ACampAtTheMapEdgeKeepsOnlyNeighboursInsideTheMap()
    {
        // A 16 x 16 war map (war_1001's size): a camp centred on the corner (0, 0) has three neighbours.
        TileMap map = Load(Shipped("scene/war_1001/WarData_1001.json"), 16, 16, cells =>
        {
            Assert.Equal(16 * 16, cells.Count);
            cells[0].CampCenterX = 0;
            cells[0].CampCenterY = 0;
        });
        List<XY> region = map.CampRegions[new XY(0, 0)];
        Assert.Equal(4, region.Count);
        Assert.All(region, xy => Assert.True(MapHelper.CheckXYIsValied(map, xy)));
    }

    [Fact]
    public void APositionOnTheMapsFarEdgeIsOutsideTheMap()
    {
        // A 16 x 16 map: x = MapSceneWidth floors to column 16, past the last one.
        TileMap map = Load(Shipped("scene/war_1001/WarData_1001.json"), 16, 16, cells => { });
        Assert.True(MapHelper.CheckPosIsValied(map, new Vector2(map.MapSceneWidth - 0.01f, 0)));
        Assert.False(MapHelper.CheckPosIsValied(map, new Vector2(map.MapSceneWidth, 0)));
        Assert.False(MapHelper.CheckPosIsValied(map, 0, map.MapSceneHeight));
    }

    [Fact]
    public void AnNpcWithoutTalkLinesStillRunsTheFunctionOfItsAccessLimit()
    {
        UFramework.CFG_Npc npc = new UFramework.CFG_Npc { AccessLimit = "1,1,100|2|1" };
        npc.Init();
        Assert.Empty(npc.TalkList);
        Assert.Equal(eNpcFunctionType.Grocery, npc.NpcFunct.FunctionType);
        Assert.Equal(1, npc.NpcFunct.NpcFunctionId);
    }
}
