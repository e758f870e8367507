/*
 * Lowers this object's Image alpha by speedlight per second, one step a frame, until it reaches 0
 * or below, then deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Lighter : MonoBehaviour
{
    [SerializeField] private float speedlight=1f;
    private Color lightness;
    public IEnumerator make()
    {
        lightness = GetComponent<Image>().color;
        while (lightness.a>0f)
        {
            lightness.a-=Time.deltaTime*speedlight;
            GetComponent<Image>().color = lightness;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
