/// <summary>
/// A work item: HandlerProcessor calls Action, then returns it to HandlerCache under
/// GetHandlerType's type.
/// </summary>
public abstract class Handler
{
    protected Handler()
    {
    }

    public abstract void Action();

    public abstract HandlerCache.HandlerType GetHandlerType();
}
