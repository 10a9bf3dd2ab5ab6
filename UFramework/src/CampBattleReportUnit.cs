/*
 * Binds one battle report to a row: the report time as a date string, a title built from a
 * language entry and the hero nickname, and, for robbed reports, the lost amount of each resource.
 * Init does nothing when given the same report object again. A null report clears the stored
 * reference and leaves the labels as they were.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CampBattleReportUnit : MonoBehaviour
{
    CampBattleReport _report;

    public GameObject RobbedResourcesRoot;
    public Text TimingLabel;
    public Text TittleLabel;
    public List<Text> RobLabels = new List<Text>();

    public void Init(CampBattleReport report)
    {
        if (_report == report)
        {
            return;
        }

        _report = report;
        if (report == null)
        {
            return;
        }

        if (TimingLabel != null)
        {
            TimingLabel.text = Utility.UnixTimestampToDateTime((uint) report.Timing).ToString();
        }

        // State 2 selects the robbed title and shows the lost resources block; any other state
        // hides that block.
        bool isRobbed = report.State == 2;
        if (TittleLabel != null)
        {
            TittleLabel.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(isRobbed ? 11400027 : 11400028), report.HeroNickname);
        }

        if (RobbedResourcesRoot != null)
        {
            RobbedResourcesRoot.SetActive(isRobbed);
        }

        if (isRobbed)
        {
            for (int i = 0; i < RobLabels.Count; i++)
            {
                var label = RobLabels[i];
                // Fills only up to the shorter of RobLabels and LostResoucre; extra labels keep
                // their old text.
                if (label != null && i < report.LostResoucre.Length)
                {
                    label.text = _report.LostResoucre[i].ToString();
                }
            }
        }
    }
}
