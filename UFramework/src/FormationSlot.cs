/// <summary>
/// One formation slot, holding its index, the formation placed in it and the experience it has
/// gathered. AddExp adds to that experience and returns whether the formation's level changed. On
/// an empty slot it logs an error and returns false.
/// </summary>
public class FormationSlot
{
    public int Index;     //阵位下标
    public int FormationExp;//阵容获得的经验
    public Formation UseFormation = null;  //阵位正在使用的正营
    public bool IsLock = false;       //阵位是否解锁
    /// <summary>
    /// 阵位下标
    /// </summary>
    /// <param name="mIndex"></param>
    public FormationSlot(int mIndex)
    {
        this.Index = mIndex;
    }

    public void ResetFormation()
    {
        UseFormation = null;
    }

    public bool AddExp(int Count)
    {
        if (UseFormation == null)
        {
            MyDebug.LogError("阵法都没有如何获取经验");
            return false;
        }
        FormationExp += Count;
        return UseFormation.SetFormationLevel(FormationExp);
    }
} 
