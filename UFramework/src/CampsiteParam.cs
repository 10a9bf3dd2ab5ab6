/// <summary>
/// Entity parameters that Campsite.Initialize reads: the centre cell and the full flag.
/// </summary>
public class CampsiteParam : EntityParam
{
    public bool isFull = false;
    public XY xy;
}
