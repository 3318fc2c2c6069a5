using UnityEngine;
using UnityEngine.UI;

public class Clipboard : MonoBehaviour
{
    private string msg;
    [SerializeField] private Text text;

    /// <summary>
    /// The child Text is looked up in the editor when the component is validated, and the scene
    /// keeps it for play.
    /// </summary>
    private void OnValidate()
    {
        text = GetComponentInChildren<Text>();
    }

    public void Copy(Text text)
    {
        GUIUtility.systemCopyBuffer = text.text;
    }

    /// <summary>
    /// When the text changes, the object is switched off and on so the UI redraws at the new size.
    /// </summary>
    private void Update()
    {
        if (text.text != msg)
        {
            msg = text.text;
            text.gameObject.SetActive(false);
            text.gameObject.SetActive(true);
        }
    }
}
