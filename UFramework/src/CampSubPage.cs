/*
 * Base for the camp window's sub pages. Init stores the owning WindowCamp for page switching and
 * rejects null, and Enter and Exit show or hide the page's GameObject.
 */
using UnityEngine;

public class CampSubPage : MonoBehaviour
{
    protected WindowCamp _windowCamp;

    public void Init(WindowCamp camp)
    {
        if (camp == null)
        {
            MyDebug.LogError("CampSubPage Init 函数不能传入空的WindowCamp引用");
            return;
        }

        _windowCamp = camp;
    }

    public virtual void Enter()
    {
        gameObject.SetActive(true);
    }

    public virtual void Exit()
    {
        gameObject.SetActive(false);
    }
}
