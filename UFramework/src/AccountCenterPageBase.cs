/*
 * Base for account-centre pages: it stores the owning centre and shows or hides the page's object.
 */
using UnityEngine;

public class AccountCenterPageBase : MonoBehaviour
{
    /// <summary>
    /// Subclasses set this in Init to their own ChildPageTp value.
    /// </summary>
    public AccountCenter.ChildPageTp PageTp { get; protected set; }

    public AccountCenter Center { get; private set; }

    public virtual void Init(AccountCenter center)
    {
        this.Center = center;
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
