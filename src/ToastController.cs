/*
 * Shows a notice by moving this object on screen, fading its text and background in, holding,
 * fading out, then moving it off screen. Each ShowToast call starts its own coroutine, so repeated
 * calls run side by side.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ToastController : MonoBehaviour
{
    public Image background;
    public Text text;
    private bool fadeIn;
    private bool fadeOut;
    [Range(0.1f, 2f)]
    public float fadeDuration = 0.5f;
    [Range(2f, 7f)]
    public float displayDuration = 3f;
    private Vector3 showPosition = new Vector3(0f, -555f, 0f);
    private Vector3 hidePosition = new Vector3(0f, -1300f, 0f);

    public void ShowToast()
    {
        StartCoroutine(DisplayToast());
    }

    public IEnumerator DisplayToast()
    {
        transform.localPosition = showPosition;
        // Zero-length fades snap both to transparent, so the fade-in always starts from invisible.
        text.CrossFadeAlpha(0, 0, false);
        background.CrossFadeAlpha(0, 0, false);

        text.CrossFadeAlpha(1, fadeDuration, false);
        background.CrossFadeAlpha(1, fadeDuration, false);
        // With the defaults, a 0.5 s fade-in plus a 3 s hold gives 3.5 s before the fade-out
        // begins.
        yield return new WaitForSeconds(fadeDuration + displayDuration);

        text.CrossFadeAlpha(0, fadeDuration, false);
        background.CrossFadeAlpha(0, fadeDuration, false);
        yield return new WaitForSeconds(fadeDuration);

        transform.localPosition = hidePosition;
    }
}
