/*
 * Covers the screen with a GUITexture and fades it from its starting colour to clear when the
 * scene starts. EndScene fades it to black and reloads scene 0, and must be called every frame
 * until that happens.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneFade : MonoBehaviour
{
    public float fadeSpeed;
    private bool sceneStarting;

    public SceneFade()
    {
        fadeSpeed = 1.5f;
        sceneStarting = true;
    }

    public virtual void Awake()
    {
        // Stretches the texture over the whole screen in pixel coordinates.
        GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
    }

    public virtual void Update()
    {
        if (sceneStarting)
            StartScene();
    }

    public virtual void FadeToClear()
    {
        // Each frame moves the colour a fraction fadeSpeed*deltaTime of the remaining distance, so
        // it only approaches clear. At 60 fps alpha shrinks by 2.5% per frame, reaching 0.05 from
        // 1 in about 118 frames, roughly 2 s.
        GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.clear, fadeSpeed * Time.deltaTime);
    }

    public virtual void FadeToBlack()
    {
        GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.black, fadeSpeed * Time.deltaTime);
    }

    public virtual void StartScene()
    {
        FadeToClear();
        // The fade never reaches exactly 0, so it snaps to clear at 0.05, hides the texture and
        // stops.
        if (GetComponent<GUITexture>().color.a <= 0.05f)
        {
            GetComponent<GUITexture>().color = Color.clear;
            GetComponent<GUITexture>().enabled = false;
            sceneStarting = false;
        }
    }

    public virtual void EndScene()
    {
        GetComponent<GUITexture>().enabled = true;
        FadeToBlack();
        // The scene loads once alpha gets within 0.05 of opaque.
        if (GetComponent<GUITexture>().color.a >= 0.95f)
            Application.LoadLevel(0);
    }

    public virtual void Main()
    {
    }
}
