/*
 * Drives a slide show behind a full-screen overlay. Make raises the overlay Image's alpha until it
 * passes 1. While the screen is dark, next swaps the background sprite and caption to slide i,
 * then makeL fades the overlay back out. Slide i runs from 1 to 7, and the eighth advance loads
 * Mainroom instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class ChangeSprite : MonoBehaviour
{
    [SerializeField] private float speeddark=2f;
    [SerializeField] private float speedlight=2f;
    private Color darkness;
    private Color lightness;
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private GameObject background;
    [SerializeField] private TMP_Text text;
    [SerializeField] private GameObject textbub;
    /// <summary>
    /// Captions are picked by i, so entry k goes with sprites[k]; at i of 7 the bubble is hidden
    /// rather than given text.
    /// </summary>
    private string[] texts = {"Я лежала на поле, умирая от скуки.", 
                             "Мимо меня пронесся белый заяц.", 
                             "Я вдруг вскочила и прокричала ему вслед: «Постой!», и понеслась следом.", 
                             "Заяц скрылся в лесу.", 
                             "Ведомая любопытством, я пошла за ним.", 
                             "Лес становился все больше и больше, с каждым шагом, я чувствовала себя меньше.", 
                             "Интересно так было всегда? Может я просто не заходила в эту часть леса?", 
                             ""};
    private SpriteRenderer spriteRenderer;
    private int i=1;
    public IEnumerator Make()
    {
        // Lighter turns the overlay off once it is clear, so it is shown again before the fade.
        gameObject.SetActive(true);
        darkness = GetComponent<Image>().color;
        // At speeddark 2 and 60 frames a second, each step adds about 0.033, so a fade from 0
        // takes about half a second.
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
     // Starts from the alpha Make left in darkness, so it must run after Make.
     while (darkness.a>0f)
     {
         darkness.a-=Time.deltaTime*speedlight;
         GetComponent<Image>().color = darkness;
         yield return null;
     }
    }
    public void next(){
        if (i==8){
            SceneManager.LoadScene("Mainroom");
        }else{
            spriteRenderer=background.GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = sprites[i];
            if (i==7){
                textbub.SetActive(false);
            }else{
                text.text=texts[i];
            }
        }
        i=i+1;
        StartCoroutine(makeL());       
    }
}
