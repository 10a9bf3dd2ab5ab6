/*
 * Names the four directions in which a scroll view can lay out its content.
 */
namespace UiExtComponent
{
    public enum ScrillViewRectType
    {
        LeftToRight,
        RightToLeft,
        BottomToTop,
        TopToBottom,
    }
}
