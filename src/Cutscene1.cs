using UnityEngine;
using UnityEngine.UI;

public class Cutscene1 : MonoBehaviour
{
    [SerializeField] private GameObject black;
    private bool opened;
    /// <summary>
    /// The scene opens behind the opaque overlay and fades it away.
    /// </summary>
    void Start()
    {
        lighter();
    }
    void Update()
    {
        // opened latches on key-down and clears on key-up, so holding Space advances only one
        // slide.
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
    /// <summary>
    /// Not called from this class.
    /// </summary>
    void darker()
    {
        Darker darker = black.GetComponent<Darker>();
        StartCoroutine(darker.Make());
    }
    void change()
    {
        ChangeSprite changeSprite = black.GetComponent<ChangeSprite>();
        StartCoroutine(changeSprite.Make());
    }
}
