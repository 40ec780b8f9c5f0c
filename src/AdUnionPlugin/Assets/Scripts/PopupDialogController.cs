/*
 * Create builds a dialog object that keeps just the title and message, and logs one line with the
 * popup type, title and message.
 */
using UnityEngine;

public enum PopupType
{
    OK,
}

public class PopupDialogController
{
    public string title;
    public string message;

    public static PopupDialogController Create(string title, string message, PopupType type, GameObject target, string method, string okText, string cancelText, bool closeOnTouch)
    {
        PopupDialogController dialog = new PopupDialogController { title = title, message = message };
        Debug.Log("+++ Popup " + type + ": " + title + " - " + message);
        return dialog;
    }
}
