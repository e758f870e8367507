/*
 * Makes this object active and raises its Image alpha by speeddark per second, one step a frame,
 * until it passes 1, leaving the overlay opaque.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Darker : MonoBehaviour
{
    [SerializeField] private float speeddark=1f;
    private Color darkness;
    public IEnumerator Make()
    {
        gameObject.SetActive(true);
        darkness = GetComponent<Image>().color;
        while (darkness.a<=1f) 
        {
            darkness.a+=Time.deltaTime*speeddark;
            GetComponent<Image>().color = darkness;
            yield return null;
        }
    }
}
