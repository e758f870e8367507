using UnityEngine;
using UnityEngine.UI;

public class Cutscene2 : MonoBehaviour
{
    [SerializeField] private GameObject black;
    private bool opened;
    void Start()
    {
        lighter();
    }
    void Update()
    {
        // One advance per press: the latch clears only when Space is released.
        // A press while the overlay is still showing, mid-fade, is ignored, so only one fade runs.
        if (Input.GetKeyDown(KeyCode.Space) && !opened && black.GetComponent<Image>().color.a <= 0f)
        {
            change();
            opened = true;
        }
    else
        {
            if (Input.GetKeyUp(KeyCode.Space))
            {
                
                opened = false;
            }
        }
    }
    void lighter()
    {
        Lighter lighter = black.GetComponent<Lighter>();
        StartCoroutine(lighter.make());
    }
    void darker()
    {
        Darker darker = black.GetComponent<Darker>();
        StartCoroutine(darker.Make());
    }
    void change()
    {
        ChangeSprite2 changeSprite = black.GetComponent<ChangeSprite2>();
        StartCoroutine(changeSprite.Make());
    }
}
