/*
 * Fades the dodge icon from 30% to full opacity over a given number of seconds, run as a coroutine
 * by PlayerMove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



[System.Serializable]
public class DodgeDisplay
{
    [SerializeField] public RawImage abilityImg;
    

    public IEnumerator LerpImg(float lerpDuration)
    {
        float timeElapsed = 0;
        Color imageColor = abilityImg.color;
        imageColor.a = .3f;
        abilityImg.color = imageColor;
        while (timeElapsed < lerpDuration)
        {
            // Example: with lerpDuration 4, after 2 seconds the alpha is 0.65.
            imageColor.a = Mathf.Lerp(0.3f, 1f, timeElapsed/lerpDuration);
            abilityImg.color = imageColor;
            timeElapsed += Time.deltaTime;
            yield return null;
        }
        // The loop exits before reaching the end value, so alpha is set to exactly 1 afterwards.
        if(imageColor.a != 1f)
        {
            imageColor.a = 1;
            abilityImg.color = imageColor;
        }
        
    }
}
