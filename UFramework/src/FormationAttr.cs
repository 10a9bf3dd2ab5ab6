/// <summary>
/// Empty BaseAttr subclass that FormationLogic.GetGeneralAttr fills through AddAttr.
/// </summary>
public class FormationAttr : BaseAttr
{
    public FormationAttr()
    {
        
    }
}
