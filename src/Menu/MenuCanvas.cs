/*
 * Base for menu canvases. InitCanvas subscribes InvokeCanvasCallback to the controller's
 * broadcast, and subclasses override that callback to react. InitCanvas needs
 * CanvasController.Instance set first, and each call adds another subscription.
 */
using UnityEngine;

public enum EMenuCanvas
{
    NONE,
    HERO
}

public abstract class MenuCanvas : MonoBehaviour
{
    public EMenuCanvas thisCanvas;
    protected bool isShowing;

    public virtual void InitCanvas()
    {
        CanvasController.Instance.canvasInvoked += InvokeCanvasCallback;
    }

    protected virtual void InvokeCanvasCallback(EMenuCanvas canvas)
    {
    }

    public void ShowCanvas()
    {
        gameObject.SetActive(true);
    }

    public void HideCanvas()
    {
        gameObject.SetActive(false);
    }
}

public static class HashAnim
{
    public const string showCanvas = nameof(MenuCanvas.ShowCanvas);
    /// <summary>
    /// Animator hash of "Start", computed once for reuse.
    /// </summary>
    public static readonly int startHashAnim = Animator.StringToHash("Start");
}
