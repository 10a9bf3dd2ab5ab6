/*
 * Keeps the selection among the BaseButtons that are direct children of this object, finding
 * members by reference or by m_insKey. Every method scans the transform's children on each call
 * and skips children without a BaseButton, so deeper descendants are never seen. Buttons call
 * SetTargetOn when clicked. All changes go through each button's SetSelectedState or state
 * property, so transitions and callbacks still run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

namespace UiExtComponent
{
    public class BaseButtonGroup : MonoBehaviour
    {

        void Awake()
        {

        }

        /// <summary>
        /// Deselects every other selected child, then selects tarBtn. tarBtn need not be a child,
        /// and if its selection is turned off it stays unselected.
        /// </summary>
        public void SetTargetOn(BaseButton tarBtn)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                BaseButton btn = this.transform.GetChild(i).GetComponent<BaseButton>();
                if (btn && btn.state == ButtonStateType.Selected && btn != tarBtn)
                {
                    btn.SetSelectedState(false);
                }
            }

            tarBtn.SetSelectedState(true);
        }

        public void SetAllMemberOff()
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                BaseButton btn = this.transform.GetChild(i).GetComponent<BaseButton>();
                if (btn && btn.state == ButtonStateType.Selected)
                {
                    btn.SetSelectedState(false);
                }
            }
        }

        /// <summary>
        /// Every child with a matching key is selected, so duplicate keys leave several selected.
        /// Any other child that was selected is cleared.
        /// </summary>
        public void SetTargetOn(int insKey)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                BaseButton btn = this.transform.GetChild(i).GetComponent<BaseButton>();
                if (btn && btn.m_insKey == insKey)
                {
                    btn.SetSelectedState(true);
                }
                else if (btn && btn.state == ButtonStateType.Selected)
                {
                    btn.SetSelectedState(false);
                }
            }
        }

        /// <summary>
        /// Disabling skips a selected button. For example, a Selected button with key 3 stays
        /// Selected after SetTagetEnable(3, false), while SetTagetEnable(3, true) sets it to Normal
        /// and so deselects it.
        /// </summary>
        public void SetTagetEnable(int insKey, bool isEnable)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                BaseButton btn = this.transform.GetChild(i).GetComponent<BaseButton>();
                if (btn && btn.m_insKey == insKey)
                {
                    if (btn.state != ButtonStateType.Selected || isEnable)
                        btn.state = isEnable ? ButtonStateType.Normal : ButtonStateType.Disabled;
                }
            }
        }
        /// <summary>
        /// Returns the first child with the key, or null when none matches.
        /// </summary>
        public BaseButton GetBaseButton(int insKey)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                BaseButton btn = this.transform.GetChild(i).GetComponent<BaseButton>();
                if (btn && btn.m_insKey == insKey)
                {
                    return btn;
                }
            }
            return null;
        }


        /// <summary>
        /// Clears the group link on children that point here, so their later clicks skip the group.
        /// </summary>
        public void OnDestroy()
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                BaseButton btn = this.transform.GetChild(i).GetComponent<BaseButton>();
                if (btn && btn.group == this)
                {
                    btn.group = null;
                }
            }
        }
    }
}
