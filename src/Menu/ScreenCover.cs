/*
 * Shows a toast text for two seconds through the static ShowToast, which relies on the instance
 * stored in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenCover : MonoBehaviour
{
    private static ScreenCover instance;

    public Text textToast;

    private void Awake()
    {
        instance = this;
        // The toast stays hidden until ShowToast is called.
        textToast.gameObject.SetActive(false);
    }

    public static void ShowToast(string message)
    {
        instance.textToast.text = message;
        instance.textToast.gameObject.SetActive(true);
        instance.Invoke(nameof(HideToast), 2f);
    }

    private void HideToast()
    {
        textToast.gameObject.SetActive(false);
    }
}
