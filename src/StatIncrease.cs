/*
 * Floating stat-gain label. Setup sets the text and starts FadeOut, while Update drifts the object
 * along world z at a speed that eases from 15 toward 2 units per second. After one second the
 * alpha shrinks by 1% of its value each frame, and the object destroys itself once alpha drops
 * below 0.05.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class StatIncrease : MonoBehaviour
{

    public TextMeshProUGUI ourText;
    public CanvasGroup ourCanvasGroup;

    float speed = 15.0f;

    // Use this for initialization
    void Start()
    {
		
	}

    // Update is called once per frame
    void Update()
    {
        Vector3 p = transform.position;
        p.z = p.z + speed * Time.deltaTime;
        transform.position = p;

        speed = Mathf.Lerp(speed, 2, 0.01f);
    }

    public void Setup(string theText)
    {
        ourText.text = theText;
        StartCoroutine("FadeOut");
       
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(1f);

        while(ourCanvasGroup.alpha > 0)
        {
            ourCanvasGroup.alpha = Mathf.Lerp(ourCanvasGroup.alpha, 0, 0.01f);

            if(ourCanvasGroup.alpha < 0.05f)
            {
                Destroy(gameObject);
            }
            yield return null;
        }

    }
}
