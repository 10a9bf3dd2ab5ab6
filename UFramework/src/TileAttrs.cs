/*
 * Shows one row per valid attribute of a SlotAttrs value, with a label from the language config
 * and a signed value. Surplus rows are deactivated and parked under this object, and later calls
 * reuse them instead of instantiating new ones.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TileAttrs : MonoBehaviour
{
    public Object mUnitPfb;
    public Transform mContainer;

    private List<GameObject> _unusedUnits = new List<GameObject>();

    public void UpdateAttrs(SlotAttrs attr)
    {
        var validAttr = attr.GetValidAttrs();
        // Removes rows from the end until the count matches; for example, 5 children and 3
        // attributes moves the last two into the pool.
        for (int i = mContainer.childCount; i > validAttr.Count; --i)
        {
            Transform child = mContainer.GetChild(mContainer.childCount - 1);
            child.SetParent(transform);
            child.gameObject.SetActive(false);
            _unusedUnits.Add(child.gameObject);
        }

        for (int i = mContainer.childCount; i < validAttr.Count; ++i)
        {
            GameObject child = null;
            if (_unusedUnits.Count > 0)
            {
                child = _unusedUnits[0];
                // A pooled object destroyed elsewhere reads as null, so a new one is made in its
                // place; the entry leaves the pool either way.
                if (child == null)
                {
                    child = Instantiate(mUnitPfb) as GameObject;
                }
                _unusedUnits.RemoveAt(0);
            }
            else
            {
                child = Instantiate(mUnitPfb) as GameObject;
            }
            child.SetActive(true);
            child.transform.SetParent(mContainer);
        }

        int idx = 0;
        foreach (var kvp in validAttr)
        {
            // Rows and attributes are matched by position, so row idx shows the idx-th attribute
            // in enumeration order.
            if (idx < mContainer.childCount)
            {
                Transform traf = mContainer.GetChild(idx);
                Transform tpTraf = traf.Find("Tp");
                if (tpTraf != null)
                {
                    tpTraf.GetComponent<Text>().text = Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig((int)kvp.Key);
                }

                Transform valTraf = traf.Find("Val");
                if (valTraf != null)
                {
                    // Positive values get a leading plus and green text; zero and negatives show
                    // as they are, in a very dark red.
                    valTraf.GetComponent<Text>().text = string.Format(kvp.Value > 0 ? "+{0}" : "{0}", kvp.Value);
                    valTraf.GetComponent<Text>().color = kvp.Value > 0 ? new Color(0.1372f, 0.5725f, 0f) : new Color(0.0627f, 0f, 0f);
                }
            }
            ++idx;
        }
    }
}
