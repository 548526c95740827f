/*
 * Handles a quit-confirmation popup and a link to an advertised game; every Update, an Escape
 * press while isShowing is false schedules the popup to open 0.1 seconds later.
 */
using UnityEngine;

public class GiftBox : MonoBehaviour
{
    public string url;
    public void QuitGame()
    {
        Application.Quit();
    }

    public void ClosePopupQuitGame()
    {
        isShowing = false;
        popupQuitGame.SetActive(false);
    }

    public void OpenUrlOfGameAdvertised()
    {
        Application.OpenURL(url);
    }

    public GameObject popupQuitGame;
    private bool isShowing;
    public void OpenPopupQuitGame()
    {
        popupQuitGame.SetActive(true);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true && isShowing == false)
        {
            Invoke(nameof(OpenPopupQuitGame), 0.1f);
        }
    }
}
