using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LogoAnimation : MonoBehaviour
{
    public Material MaterialUse;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LogoWait());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LogoWait()
    {
        // Integer Range excludes the max, so colortype is 0 or 1 evenly.
        int colortype = Random.Range(0, 2);
        float timer = Random.Range(0f, 0.8f);

        if (colortype == 0)
        {
            // Normal Color
            MaterialUse.SetColor("_Color", Color.white);
            // White holds for 2 to 2.8 s, black only 0 to 0.8 s, so the logo mostly shows white
            // with brief flickers.
            timer += 2;
        }
        else
        {
            MaterialUse.SetColor("_Color", Color.black);
        }


        yield return new WaitForSeconds(timer);
        // Restarts itself, looping for the object's lifetime.
        StartCoroutine(LogoWait());
    }
}
