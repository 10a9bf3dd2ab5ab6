/*
 * Two animation states for a side bar unit: folded or expanded.
 */
namespace UiExtComponent
{
    public enum SideBarUnitAnimState
    {
        Folded,
        Expanded
    }
}
