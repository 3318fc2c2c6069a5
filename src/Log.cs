/*
 * Appends each message as a new line of a UI Text; Clear empties it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Log : MonoBehaviour
{
    [SerializeField] private Text text;

    public void LogMsg(string msg)
    {
        text.text += msg + "\n";
    }

    public void Clear()
    {
        text.text = "";
    }
}
