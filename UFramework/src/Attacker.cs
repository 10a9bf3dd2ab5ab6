/// <summary>
/// Abstract Ranger subtype whose Initialize and ResstMyself only pass on the base result. Die is an
/// empty virtual. It owns one MyDic&lt;ulong, ushort, GeneralLogic&gt;, built with false and
/// returned by GetGeneralLogicDic.
/// </summary>
public abstract class Attacker : Ranger
{
    public override bool Initialize<T>(EntityParam param)
    {
        if(!base.Initialize<T>(param))
            return false;
        return true;
    }

    public override bool ResstMyself(EntityParam param)
    {
        if(!base.ResstMyself(param))
            return false;
        return true;
    }
    public virtual void Die()
    {

    }

    private  MyDic<ulong, ushort, GeneralLogic > mMyDic = new MyDic<ulong, ushort, GeneralLogic>(false);
    public MyDic<ulong, ushort, GeneralLogic > GetGeneralLogicDic
    {
        get {
            return mMyDic;
        }
    }
}
