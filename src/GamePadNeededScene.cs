/*
 * Shows a gamepad-required notice for ten seconds, five fading in and five fading out, then loads
 * the Splash scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePadNeededScene : MonoBehaviour
{
    public CanvasGroup ourCanvasGroup;

    bool fadeIn;

    public Image gamepad;
    bool shrinkPad;

    void Awake()
    {

    }

    IEnumerator Start()
    {
        fadeIn = true;
        yield return new WaitForSeconds(5f);
        fadeIn = false;
        yield return new WaitForSeconds(5f);

        SceneManager.LoadScene("Splash");



    }

    void Update()
    {
        ourCanvasGroup.alpha = Mathf.Lerp(ourCanvasGroup.alpha, fadeIn ? 1 : 0, 0.04f);

        // Once the notice has faded in, shrinkPad stays on, and the pad keeps shrinking through
        // the fade-out, moving 0.1% of the way to 0.16 scale per frame.
        if(fadeIn && ourCanvasGroup.alpha > 0.95f)
        {
            shrinkPad = true;
        }

        if(shrinkPad)
        {
            gamepad.transform.localScale = Vector3.Lerp(gamepad.transform.localScale, new Vector3(0.16f, 0.16f, 0.16f), 0.001f);
        }
    }
}
