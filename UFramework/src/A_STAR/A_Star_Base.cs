namespace A_STAR
{
    /// <summary>
    /// 节点
    /// </summary>
    public class SearchNode
    {
        public int x;
        public int y;
        /// <summary>
        /// 此节点到结束点的此节点的权重
        /// </summary>
        public int F;
        /// <summary>
        /// 从起始位置到此节点的权重
        /// </summary>
        public int G;
        /// <summary>
        /// 通过H()方法计算得来
        /// </summary>
        public int H;

        /// <summary>
        /// 父节点
        /// </summary>
        public SearchNode parent = null;

        public SearchNode()
        {
        }

        public void Reset()
        {
            F = 0;
            G = 0;
            H = 0;
            parent = null;
        }
    }
    /// <summary>
    /// 格子
    /// </summary>
    public class Cell
    {
        public bool walkable;
        public int stand;
    }

    /// <summary>
    /// 路线节点
    /// </summary>
    public class PathNode
    {
        public int x;
        public int y;
    }

}
