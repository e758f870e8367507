/*
 * Advances an image-only slide show. Make fades this object's overlay Image to opaque, then next
 * sets the background to sprites[i] while the screen is dark and starts makeL to fade back; both
 * share the darkness colour. Slides 1 to 5 are shown, and the sixth advance loads Credits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeSprite2 : MonoBehaviour
{
    [SerializeField] private float speeddark=2f;
    [SerializeField] private float speedlight=2f;
    private Color darkness;
    private Color lightness;
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private GameObject background;
    private SpriteRenderer spriteRenderer;
    private int i=1;
    public IEnumerator Make()
    {
        // Lighter turns the overlay off once it is clear, so it is shown again before the fade.
        gameObject.SetActive(true);
        darkness = GetComponent<Image>().color;
        while (darkness.a<=1f) 
        {
            darkness.a+=Time.deltaTime*speeddark;
            GetComponent<Image>().color = darkness;
            yield return null;
        }
        next();
    }
    public IEnumerator makeL()
    {
     while (darkness.a>0f)
     {
         darkness.a-=Time.deltaTime*speedlight;
         GetComponent<Image>().color = darkness;
         yield return null;
     }
    }
    public void next(){
        // i reaches 6 only after five slides, so sprites needs entries up to index 5.
        if (i==6){
            SceneManager.LoadScene("Credits");
        }else{
            spriteRenderer=background.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = sprites[i];
        }
        i=i+1;
        StartCoroutine(makeL()); 
    }
}
