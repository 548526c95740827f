/*
 * Sets Instance in Awake, before Start initialises each listed canvas, because
 * MenuCanvas.InitCanvas subscribes through that Instance. InvokeSpecifyCanvas then broadcasts a
 * canvas id to every subscriber.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CanvasController : MonoBehaviour
{
    public static CanvasController Instance;

    public List<MenuCanvas> listCanvas;

    public event Action<EMenuCanvas> canvasInvoked;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        foreach (var canvas in listCanvas)
        {
            canvas.InitCanvas();
        }
    }

    public void InvokeSpecifyCanvas(EMenuCanvas canvas)
    {
        canvasInvoked?.Invoke(canvas);
    }

    public void LoadGameplay()
    {
        SceneManager.LoadScene("Gameplay");
    }
}
