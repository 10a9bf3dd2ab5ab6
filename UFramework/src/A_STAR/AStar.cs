/*
 * Finds a shortest route across a grid of Cell data for one unit type and returns the cell
 * coordinates from start to end. The constructor builds one SearchNode per cell once, and every
 * search reuses those nodes. FindPath calls GetPath, which resets the nodes and the open and
 * closed lists, then repeatedly takes the open node with the lowest F, closes it and scores the
 * neighbours that GetSurroundPoints offers, until the end node is closed or nothing is left open.
 * A cell is walkable when its static walkable flag is set and its stand occupancy is free or
 * matches the searching type. Search state lives in fields, so one instance runs one search at a
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_STAR
{
    /// <summary>
    /// A*寻路算法
    /// </summary>
    public class AStar
    {
        /// <summary>
        /// 横纵移动网格代价
        /// </summary>
        private const int m_kCost1 = 10;

        /// <summary>
        /// 斜角移动网格代价
        /// </summary>
        private const int m_kCost2 = 10;

        /// <summary>
        /// 地图数据存储类
        /// </summary>
        private Cell[,] m_cells;

        /// <summary>
        /// 地图节点集合
        /// </summary>
        private SearchNode[,] m_nodes;

        /// <summary>
        /// 开放列表
        /// </summary>
        List<SearchNode> m_openList = new List<SearchNode>();

        /// <summary>
        /// 关闭列表
        /// </summary>
        List<SearchNode> m_closeList = new List<SearchNode>();

        /// <summary>
        /// The grid array is kept as given, not copied, so changes made later to a cell's walkable
        /// or stand values are seen by the next search without rebuilding anything. Dimension 0 of
        /// the array is x (width) and dimension 1 is y (height).
        /// </summary>
        public AStar(Cell[,] cells, bool _isEightMove)
        {
            // 传入地图基础数据
            this.m_cells = cells;
            width = m_cells.GetLength(0);
            height = m_cells.GetLength(1);
            this.isEightMove = _isEightMove;

            // Bad sizes are only logged and construction still goes on; with a zero dimension the
            // node array is empty, so every later search fails its bounds check and returns no
            // path.
            if (width <= 0)
            {
                MyDebug.LogError(string.Format("初始化 A* 库时，传入的地图宽度[{0}]异常！", width));
            }

            if (height <= 0)
            {
                MyDebug.LogError(string.Format("初始化 A* 库时，传入的地图高度[{0}]异常！", height));
            }

            // 初始化地图所有节点
            m_nodes = new SearchNode[width, height];
            // Each node stores its own grid coordinates because FindPath rebuilds the route by
            // reading x and y while it follows parent links.
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    m_nodes[i, j] = new SearchNode();
                    m_nodes[i, j].x = i;
                    m_nodes[i, j].y = j;
                }
            }
        }

        /// <summary>
        /// 地图宽度
        /// </summary>
        public int width { get; private set; }

        /// <summary>
        /// 地图高度
        /// </summary>
        public int height { get; private set; }

        /// <summary>
        /// 是否是八方位移动
        /// </summary>
        public bool isEightMove { get; private set; }

        /// <summary>
        /// 获取路径结果（外部调用）
        /// </summary>
        /// <param name="type">寻路工种</param>
        /// <param name="startX">起始节点格子x坐标</param>
        /// <param name="startY">起始节点格子y坐标</param>
        /// <param name="endX">结束节点格子x坐标</param>
        /// <param name="endY">结束节点格子y坐标</param>
        /// <returns></returns>
        public List<PathNode> FindPath(
            int type,
            int startX,
            int startY,
            int endX,
            int endY
        )
        {
            // GetPath returns the end node with a parent chain back to the start, or null when a
            // point is out of range or no route exists.
            SearchNode temp_end = GetPath(type, startX, startY, endX, endY);
            List<PathNode> paths = new List<PathNode>();
            // Following parent links visits cells from end to start, and inserting each one at
            // index 0 reverses them, so the list runs from start to end and includes both
            // endpoints. The chain stops at the start node: it is closed first, so it is never
            // given a parent during the search. From (0,0) to (2,0) on an open row the result is
            // (0,0), (1,0), (2,0). A null result gives an empty list, and a start equal to the end
            // gives one entry.
            while (temp_end != null)
            {
                PathNode path = new PathNode();
                path.x = temp_end.x;
                path.y = temp_end.y;
                paths.Insert(0, path);
                temp_end = temp_end.parent;
            }
            return paths;
        }

        /// <summary>
        /// 获取最短路径节点集合
        /// </summary>
        /// <param name="type">寻路工种</param>
        /// <param name="startX">起始节点格子x坐标</param>
        /// <param name="startY">起始节点格子y坐标</param>
        /// <param name="endX">结束节点格子x坐标</param>
        /// <param name="endY">结束节点格子y坐标</param>
        /// <returns></returns>
        private SearchNode GetPath(
            int type,
            int startX,
            int startY,
            int endX,
            int endY
        )
        {
            // 遍历节点重置数据
            m_openList.Clear();
            // All searches share the same node objects, so both lists are emptied and every node's
            // Reset runs before anything is scored. This costs a full pass over width × height
            // nodes on every call.
            m_closeList.Clear();
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    m_nodes[i, j].Reset();
                }
            }

            // 验证起/终点格子坐标是否合法
            if (
                startX < 0 ||
                startX >= width ||
                startY < 0 ||
                startY >= height
            )
            {
                // Only the start's bounds are checked; its walkable and stand values are never
                // tested, so a unit standing on a blocked or occupied cell can still path away
                // from it.
                MyDebug.LogWarning(string.Format("AStar::GetPath - start point[{0}, {1}] exceeds size limit!", startX, startY));
                return null;
            }
            if (
                endX < 0 ||
                endX >= width ||
                endY < 0 ||
                endY >= height
            )
            {
                // The end cell's own walkability is tested only when it comes up as a neighbour,
                // so a blocked end yields null after the open list runs out.
                MyDebug.LogWarning(string.Format("AStar::GetPath - end point[{0}, {1}] exceeds size limit!", endX, endY));
                return null;
            }

            // 初始化列表
            m_openList.Add(m_nodes[startX, startY]);
            // The loop ends in one of two ways: the end node is taken from the open list, or the
            // open list runs dry, which means the end cannot be reached by this type.
            while (m_openList.Count != 0)
            {
                // 获取开放列表中的最小 F
                SearchNode temp_currentNode = FindLeastFInOpen();
                if (temp_currentNode == null)
                {
                    continue;
                }

                // 如果当前节点处于开启列表中，将节点移动到关闭列表中
                m_closeList.Add(temp_currentNode);

                // 如果当前节点是终点，则表示路径已找到
                if (temp_currentNode == m_nodes[endX, endY])
                {
                    // The goal test runs when the end node is removed from the open list, not when
                    // it is first found as a neighbour, so its parent chain is the cheapest one
                    // known at that moment.
                    return temp_currentNode;
                }

                // 评估一次当前节点周围的其他节点
                List<SearchNode> surroundPoints = GetSurroundPoints(type, temp_currentNode);
                // GetSurroundPoints has already dropped closed and unwalkable neighbours, so each
                // one here is either new or already open.
                for (int i = 0; i < surroundPoints.Count; i++)
                {
                    // 如果周围一个点不在开启列表中，设置它的父节点为当前节点，同时插入到开启列表重新计算估值
                    if (!IsNodeInOpen(surroundPoints[i]))
                    {
                        // calcG adds the step cost to the current node's G, so the new G equals
                        // the current node's G plus one step.
                        surroundPoints[i].parent = temp_currentNode;
                        surroundPoints[i].G = calcG(temp_currentNode, surroundPoints[i]);
                        // H measures distance to the end cell itself, so it never changes once set
                        // for a given search.
                        surroundPoints[i].H = calcH(surroundPoints[i], m_nodes[endX, endY]);
                        surroundPoints[i].F = calcF(surroundPoints[i]);
                        m_openList.Add(surroundPoints[i]);
                    }
                    // 如果周围一个点已在开启列表中，判断这个格子通过当前点到开始点的距离是否比之前的 G 值更小
                    else
                    {
                        int tempG = calcG(temp_currentNode, surroundPoints[i]);
                        // 如果更小，则更新这个格子的父为当前点，同时重新更新这个格子的 G、F 值
                        if (tempG < surroundPoints[i].G)
                        {
                            // When the route through the current node is cheaper, the neighbour is
                            // re-parented and G and F are refreshed; H stays as it was because it
                            // depends only on position.
                            surroundPoints[i].parent = temp_currentNode;
                            surroundPoints[i].G = tempG;
                            surroundPoints[i].F = calcF(surroundPoints[i]);
                        }
                    }
                }
            }

            // The open list is empty and the end node was never closed, so no route exists for
            // this type.
            return null;
        }

        /// <summary>
        /// 计算 G 值：起始节点到指定点的实际值
        /// </summary>
        /// <param name="temp_start">起始点节点</param>
        /// <param name="point">指定点</param>
        /// <returns></returns>
        private int calcG(SearchNode temp_start, SearchNode point)
        {
            // A step that changes x or y by exactly one costs m_kCost1; any other step, which here
            // can only be a diagonal, costs m_kCost2. With both set to 10, straight and diagonal
            // steps cost the same.
            int stepCost = Mathf.Abs(point.x - temp_start.x) + Mathf.Abs(point.y - temp_start.y) == 1 ? m_kCost1 : m_kCost2;
            return temp_start.G + stepCost;
        }

        /// <summary>
        /// 计算 H 值：指定点到结束节点的预估值
        /// </summary>
        /// <param name="point">指定点</param>
        /// <param name="end">结束点</param>
        /// <returns></returns>
        private int calcH(SearchNode point, SearchNode end)
        {
            // The straight-line distance to the end is scaled by 10 so that it is in the same
            // units as the step costs.
            float x = end.x - point.x;
            float y = end.y - point.y;
            // The cast truncates the square root before the multiply, so H moves in steps of 10.
            // For dx = 3 and dy = 4 it gives 5 × 10 = 50. For one diagonal cell, sqrt(2) ≈ 1.41
            // truncates to 1 and gives 10.
            return (int)Mathf.Sqrt(x * x + y * y) * m_kCost1;
        }

        /// <summary>
        /// 计算 F 值：评估值
        /// </summary>
        /// <param name="point">目标点</param>
        /// <returns></returns>
        private int calcF(SearchNode point)
        {
            // FindLeastFInOpen orders the open list by this sum.
            return point.G + point.H;
        }

        /// <summary>
        /// 判断指定格子是否可行走要排除已经占用的格子
        /// </summary>
        /// <param name="type">寻路工种</param>
        /// <param name="x">目标点x坐标</param>
        /// <param name="y">目标点y坐标</param>
        /// <returns></returns>
        private bool IsCellWalkable(int type, int x, int y)
        {
            // 验证目标格子坐标是否合法
            if (x < 0 || x >= width || y < 0 || y >= height)
            {
                // Cells off the grid count as blocked, which lets callers test neighbours without
                // checking bounds first.
                return false;
            }
            // 验证目标格子是否是静态不可行走
            if (!m_cells[x, y].walkable)
            {
                return false;
            }
            // 验证目标格子是否被某个某类工种动态占用，且该工种不是指定的工种
            if (m_cells[x, y].stand != 0 && m_cells[x, y].stand != type)
            {
                // stand holds the type occupying the cell, and 0 means free; a cell held by the
                // same type stays walkable. For type 2, cells with stand 0 or 2 pass and a cell
                // with stand 3 is rejected.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 从开放列表中获取 F 最小的节点
        /// </summary>
        /// <returns></returns>
        private SearchNode FindLeastFInOpen()
        {
            if (m_openList.Count == 0)
            {
                return null;
            }

            int index = 0;
            SearchNode temp_node = m_openList[index];
            // A linear scan with a strict < keeps the earliest entry on ties, so among nodes with
            // equal F the one added to the open list first is expanded first.
            for (int i = 1; i < m_openList.Count; i++)
            {
                if (m_openList[i].F < temp_node.F)
                {
                    temp_node = m_openList[i];
                }
            }

            // Remove deletes the first matching reference. Each node appears in the open list at
            // most once, because GetPath adds only nodes that IsNodeInOpen reports absent, and
            // closed nodes are never offered again.
            m_openList.Remove(temp_node);
            return temp_node;
        }

        /// <summary>
        /// 检测指定格子是否处于开启列表
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool IsNodeInOpen(SearchNode node)
        {
            // The test compares references, which works because each grid cell has exactly one
            // SearchNode object; the cost grows with the size of the open list.
            for (int i = 0; i < m_openList.Count; i++)
            {
                if (m_openList[i] == node)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 检测指定格子是否处于关闭列表
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool IsNodeInClose(SearchNode node)
        {
            // This is also a linear search, and GetSurroundPoints runs it for up to eight
            // neighbours of every expanded node, so it is a main cost on large open maps.
            for (int i = 0; i < m_closeList.Count; i++)
            {
                if (m_closeList[i] == node)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取周围指定可行走的格子（当前格子左、右、上、下四个方向，八方位移动时再加上四个斜角）
        /// </summary>
        /// <param name="type">寻路工种</param>
        /// <param name="node"></param>
        /// <returns></returns>
        private List<SearchNode> GetSurroundPoints(int type, SearchNode node)
        {
            // Neighbours are collected in a fixed order: up, down, left, right, then the four
            // diagonals in eight-way mode. They are appended to the open list in that order, and
            // that order settles later ties on F.
            List<SearchNode> PathNodes = new List<SearchNode>();

            // 获取当前节点上方的节点
            int new_x = node.x;
            int new_y = node.y - 1;
            // The bounds are checked before m_nodes is indexed; IsCellWalkable repeats the check
            // on its own.
            if (
                new_x >= 0 && new_x < width && new_y >= 0 && new_y < height
            )
            {
                SearchNode temp_node = m_nodes[new_x, new_y];
                if (
                    IsCellWalkable(type, new_x, new_y) &&
                    !IsNodeInClose(temp_node)
                )
                {
                    PathNodes.Add(temp_node);
                }
            }

            // 获取当前节点下方的节点
            new_x = node.x;
            new_y = node.y + 1;
            if (
                new_x >= 0 && new_x < width && new_y >= 0 && new_y < height
            )
            {
                SearchNode temp_node = m_nodes[new_x, new_y];
                if (
                    IsCellWalkable(type, new_x, new_y) &&
                    !IsNodeInClose(temp_node)
                )
                {
                    PathNodes.Add(temp_node);
                }
            }

            // 获取当前节点左边的节点
            new_x = node.x - 1;
            new_y = node.y;
            if (
                new_x >= 0 && new_x < width && new_y >= 0 && new_y < height
            )
            {
                SearchNode temp_node = m_nodes[new_x, new_y];
                if (
                    IsCellWalkable(type, new_x, new_y) &&
                    !IsNodeInClose(temp_node)
                )
                {
                    PathNodes.Add(temp_node);
                }
            }

            // 获取当前节点右边的节点
            new_x = node.x + 1;
            new_y = node.y;
            if (
                new_x >= 0 && new_x < width && new_y >= 0 && new_y < height
            )
            {
                SearchNode temp_node = m_nodes[new_x, new_y];
                if (
                    IsCellWalkable(type, new_x, new_y) &&
                    !IsNodeInClose(temp_node)
                )
                {
                    PathNodes.Add(temp_node);
                }
            }

            // In four-way mode the method returns here, so diagonal cells are never offered.
            if (!isEightMove)
            {
                return PathNodes;
            }

            // 获取当前节点左上角的节点
            new_x = node.x - 1;
            new_y = node.y - 1;
            if (
                new_x >= 0 && new_x < width && new_y >= 0 && new_y < height
            )
            {
                SearchNode temp_node = m_nodes[new_x, new_y];
                // A diagonal step is allowed only when both orthogonal cells it passes between are
                // statically walkable and have stand 0. A unit therefore cannot cut a corner past
                // a wall, or past any occupied cell, even one held by its own type. Both cells are
                // always inside the grid here, because the diagonal's bounds check already covers
                // their coordinates.
                if (
                    IsCellWalkable(type, new_x, new_y) &&
                    !IsNodeInClose(temp_node) &&
                    m_cells[node.x, node.y - 1].walkable &&
                    m_cells[node.x, node.y - 1].stand == 0 &&
                    m_cells[node.x - 1, node.y].walkable &&
                    m_cells[node.x - 1, node.y].stand == 0
                )
                {
                    PathNodes.Add(temp_node);
                }
            }

            // 获取当前节点右上角的节点
            new_x = node.x + 1;
            new_y = node.y - 1;
            if (
                new_x >= 0 && new_x < width && new_y >= 0 && new_y < height
            )
            {
                SearchNode temp_node = m_nodes[new_x, new_y];
                // The up-right diagonal follows the same corner rule: cells (x, y-1) and (x+1, y)
                // must be walkable and free.
                if (
                    IsCellWalkable(type, new_x, new_y) &&
                    !IsNodeInClose(temp_node) &&
                    m_cells[node.x, node.y - 1].walkable &&
                    m_cells[node.x, node.y - 1].stand == 0 &&
                    m_cells[node.x + 1, node.y].walkable &&
                    m_cells[node.x + 1, node.y].stand == 0
                )
                {
                    PathNodes.Add(temp_node);
                }
            }

            // 获取当前节点左下角的节点
            new_x = node.x - 1;
            new_y = node.y + 1;
            if (
                new_x >= 0 && new_x < width && new_y >= 0 && new_y < height
            )
            {
                SearchNode temp_node = m_nodes[new_x, new_y];
                // The down-left diagonal follows the same corner rule: cells (x, y+1) and (x-1, y)
                // must be walkable and free.
                if (
                    IsCellWalkable(type, new_x, new_y) &&
                    !IsNodeInClose(temp_node) &&
                    m_cells[node.x, node.y + 1].walkable &&
                    m_cells[node.x, node.y + 1].stand == 0 &&
                    m_cells[node.x - 1, node.y].walkable &&
                    m_cells[node.x - 1, node.y].stand == 0
                )
                {
                    PathNodes.Add(temp_node);
                }
            }

            // 获取当前节点右下角的节点
            new_x = node.x + 1;
            new_y = node.y + 1;
            if (
                new_x >= 0 && new_x < width && new_y >= 0 && new_y < height
            )
            {
                SearchNode temp_node = m_nodes[new_x, new_y];
                // The down-right diagonal follows the same corner rule: cells (x, y+1) and (x+1,
                // y) must be walkable and free.
                if (
                    IsCellWalkable(type, new_x, new_y) &&
                    !IsNodeInClose(temp_node) &&
                    m_cells[node.x, node.y + 1].walkable &&
                    m_cells[node.x, node.y + 1].stand == 0 &&
                    m_cells[node.x + 1, node.y].walkable &&
                    m_cells[node.x + 1, node.y].stand == 0
                )
                {
                    PathNodes.Add(temp_node);
                }
            }

            // The list can be empty, and that is how a dead end drains the open list.
            return PathNodes;
        }
    }
}
