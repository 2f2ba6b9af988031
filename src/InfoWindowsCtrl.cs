/*
 * Shows one message at a time. AddInfo stores the target and the two message names on the instance
 * set in Awake, hides the cancel button when onlyOk is true, and shows the window. OnOk and
 * OnCancel both hide the window and send the matching message name to the target.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message window. OK and cancel close it and send their message, if any, to the target.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public static InfoWindowsCtrl instance;

    public GameObject window;
    public Text messageText;
    public GameObject cancelButton;

    private GameObject target;
    private string okMessage;
    private string cancelMessage;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The instance must already exist, so some object's Awake has to have run. A second call made
    /// before a close replaces the earlier target and messages, so only the latest request gets a
    /// reply.
    /// </summary>
    public static void AddInfo(GameObject target, string message, string okMessage, bool onlyOk, string cancelMessage)
    {
        instance.target = target;
        instance.okMessage = okMessage;
        instance.cancelMessage = cancelMessage;
        instance.messageText.text = message;
        instance.cancelButton.SetActive(!onlyOk);
        instance.window.SetActive(true);
    }

    public void OnOk()
    {
        Close(okMessage);
    }

    public void OnCancel()
    {
        Close(cancelMessage);
    }

    private void Close(string message)
    {
        window.SetActive(false);
        // With an empty message name or no target, the window just closes and nothing is sent.
        if (!string.IsNullOrEmpty(message) && target != null)
        {
            target.SendMessage(message);
        }
    }
}
