/*
 * Picks an Image's sprite from SoundManager.currentLanguage at Start and again on each
 * languageChanged event, then resizes the image to that sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageLanguageSetter : MonoBehaviour
{
    public Image image;
    public Sprite vieSprite;
    public Sprite engSprite;

    private void Start()
    {
        ShowImage();
        SoundManager.languageChanged += LanguageChangedCallback;
    }

    /// <summary>
    /// Unsubscribing stops the static event from calling this component after it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        SoundManager.languageChanged -= LanguageChangedCallback;
    }

    private void LanguageChangedCallback()
    {
        ShowImage();
    }

    private void ShowImage()
    {
        switch (SoundManager.currentLanguage)
        {
            // Any other language code keeps the current sprite but still resizes it.
            case "ENG": image.sprite = engSprite; break;
            case "VIE": image.sprite = vieSprite; break;
        }
        
        image.SetNativeSize();
    }
}
