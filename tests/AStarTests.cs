/*
 * Checks AStar's path search on small grids, which Grid fills with walkable cells before a test
 * blocks some of them, judging the list FindPath returns by its length and by the cells at chosen
 * indexes.
 */
using A_STAR;
using Xunit;

public class AStarTests
{
    static Cell[,] Grid(int w, int h)
    {
        var cells = new Cell[w, h];
        for (int x = 0; x < w; x++)
            for (int y = 0; y < h; y++)
                cells[x, y] = new Cell { walkable = true };
        return cells;
    }

    [Fact]
    public void FindPathGoesAroundAWallAndRefusesABlockedEnd()
    {
        var cells = Grid(3, 3);
        cells[1, 0].walkable = false;
        cells[1, 1].walkable = false;
        var star = new AStar(cells, false);
        var path = star.FindPath(0, 0, 0, 2, 0);
        // With (1,0) and (1,1) blocked, the path climbs column 0 to (0,2), crosses at (1,2) and
        // comes down column 2: seven cells, so no diagonal step is taken.
        Assert.Equal(7, path.Count);
        Assert.Equal((0, 0), (path[0].x, path[0].y));
        Assert.Equal((1, 2), (path[3].x, path[3].y));
        Assert.Equal((2, 0), (path[6].x, path[6].y));
        // Blocking (1,2) as well cuts column 1 off completely, and the empty result shows AStar
        // sees this change to the array it was given.
        cells[1, 2].walkable = false;
        Assert.Empty(star.FindPath(0, 0, 0, 2, 0));
    }

    [Fact]
    public void FindPathTakesTheShortestWayOverAWall()
    {
        var cells = Grid(7, 5);
        foreach (var (x, y) in new[] { (1, 3), (4, 3), (4, 2), (2, 1), (4, 1), (3, 0) })
            cells[x, y].walkable = false;
        var path = new AStar(cells, false).FindPath(0, 0, 3, 5, 0);
        Assert.Equal(11, path.Count);
    }
}
