/*
 * On Start, this sets m_Text through Global.SetText with the m_Localization key and skips null or
 * empty keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalization : MonoBehaviour {
    public Text m_Text;
    public string m_Localization;

    // Use this for initialization
    void Start () {

        if (!string.IsNullOrEmpty(m_Localization))
        {
            Global.SetText(m_Text, m_Localization);
        }
    }
}
