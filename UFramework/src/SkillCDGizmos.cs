/*
 * Shows a skill's cooldown count on a text mesh. The text is visible only while the count is above
 * zero, and the optional activity icon is visible only when the count is zero or less.
 */
using UnityEngine;

/// <summary>
/// 技能CD
/// </summary>
public class SkillCDGizmos: MonoBehaviour
{
    public TextMesh mCDText;

    public GameObject mActivityIcon;

    /// <summary>
    /// 设置CD
    /// </summary>
    public void SetCD(int cd)
    {
        mCDText.text = cd.ToString();
        mCDText.gameObject.SetActive( cd > 0 );

        if ( cd > 0 )
        {
            // Reading activeSelf first means SetActive is called only when the state actually
            // changes.
            if( mActivityIcon != null && mActivityIcon.activeSelf )
            {
                mActivityIcon.SetActive( false );
            }
        }
        else
        {
            if(mActivityIcon != null && !mActivityIcon.activeSelf )
            {
                mActivityIcon.SetActive( true );
            }
        }
        
    }
}
