using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A question with Yes and No.
/// Scene: on an active object; window (the panel), text; the buttons call Yes and No.
/// </summary>
public class ModalWindow : MonoBehaviour
{
    private static ModalWindow _instance;

    public static ModalWindow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ModalWindow>();
            }
            return _instance;
        }
    }

    public GameObject window;
    public Text text;

    private UnityAction yesAction;
    private UnityAction noAction;

    public void ShowWindow(string message, UnityAction yes, UnityAction no)
    {
        text.text = message;
        yesAction = yes;
        noAction = no;
        window.SetActive(true);
    }

    public void Yes()
    {
        Close(yesAction);
    }

    public void No()
    {
        Close(noAction);
    }

    private void Close(UnityAction action)
    {
        window.SetActive(false);
        if (action != null)
        {
            action();
        }
    }
}
