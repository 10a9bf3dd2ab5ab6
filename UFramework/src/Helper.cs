/// <summary>
/// Builds a skin key from cloth and face ids, and finds a battle's plot dialogue id from the
/// master's open tasks, returning 0 when nothing matches.
/// </summary>
public static class Helper
{
    public static string GetSkinName(int ClothId, int FaceId)
    {
        //如果服装和脸。没有此字段，则使用默认形象
        if(ClothId == -1 || FaceId == -1)
        {
            // An empty key stands for the default appearance whenever either id is -1.
            return string.Empty;
        }
        // FaceId 2 and ClothId 1 give 2 * 3 + 1 = 7, returned as "7".
        return (FaceId * 3 + ClothId).ToString();
    }


    /// <summary>
    /// 获取剧情对话ID
    /// </summary>
    /// <param name="IsStart">true -开始</param>
    /// <param name="WarId">战斗ID</param>
    /// <returns></returns>
    public static int GetPlotDialogue(bool IsStart, int WarId)
    {
        //主角当前数据
        Master mas = Map.master;

        // A result of 0 also covers a missing master or task, so callers can read 0 as no
        // dialogue.
        if (mas == null) return 0;
        Task task = mas.GetTask;

        if (task == null) return 0;

        //子线任务
        for (int i = 0; i < task.Thread.Count; i++)
        {
            // Thread tasks are searched before branch tasks, and completed tasks are skipped. The
            // first open task whose configured war id equals WarId decides the result.
            Mission t = task.Thread[i];
            if (!t.IsComplete)
            {
                if(t.GetConf.Warid == WarId)
                {
                    if (IsStart)
                    {
                        return t.GetConf.Startalk;
                    }
                    else
                    {
                        return t.GetConf.Endtalk;
                    }
                }
            }
        }

        //事件
        for (int i = 0; i < task.Branch.Count; i++)
        {
            Mission t = task.Branch[i];
            if (!t.IsComplete)
            {
                if (t.GetConf.Warid == WarId)
                {
                    if (IsStart)
                    {
                        return t.GetConf.Startalk;
                    }
                    else
                    {
                        return t.GetConf.Endtalk;
                    }
                }
            }
        }

        return 0;
    }
}
