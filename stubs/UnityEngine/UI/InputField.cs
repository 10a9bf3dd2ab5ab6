// Stand-in for Unity's UnityEngine.UI.InputField: holds the text typed into it (the host sets it for the player).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : UIBehaviour
    {
        [SerializeField] protected string m_Text = string.Empty;

        public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }
}
