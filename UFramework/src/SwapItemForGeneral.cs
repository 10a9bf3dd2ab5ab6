/*
 * Switches a panel between a general-watching window and an item-watching window, closing one
 * whenever it opens the other, and records the mode in State.
 */
using UnityEngine;

public class SwapItemForGeneral : MonoBehaviour
{
    public enum OpenType
    {
        GeneralType = 0,
        ItemType = 1
    }

    public OpenType State;
    public WatchGeneral WatchGeneralWindow;
    public WatchItem WatchItemWindow;

    public void Init()
    {
        // Reset runs before the general window opens, so each Init starts from a reset general
        // view.
        WatchGeneralWindow.Reset();
        OpenTypeWindow(OpenType.GeneralType);
    }

    public void OpenWatchItemClick()
    {
        OpenTypeWindow(OpenType.ItemType);
    }

    public void Back()
    {
        OpenTypeWindow(OpenType.GeneralType);
    }

    private void OpenTypeWindow(OpenType type)
    {
        State = type;
        switch (State)
        {
            case OpenType.GeneralType:
                WatchGeneralWindow.Init();
                WatchItemWindow.Close();
                break;
            case OpenType.ItemType:
                // The item window opens for the general chosen in the general window, so item mode
                // depends on that window's ChooseId.
                WatchItemWindow.Init(WatchGeneralWindow.ChooseId);
                WatchGeneralWindow.Close();
                break;
        }
    }

    public void OnClickAdjustComplete()
    {
        gameObject.SetActive(false);
    }
}
