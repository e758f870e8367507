/*
 * Runs a room scene whose dialogue advances on the Space key, using the "lvl" integer saved in
 * PlayerPrefs. Start chooses the opening line and which objects are shown for that level. The
 * public click handlers start a short monologue only while no dialogue is running, so clicks
 * during speech are ignored. The click handlers and Update share i, max, texts and speak: handlers
 * fill them and Update walks through them. Cup handlers fade the screen and load a level scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainRoomM : MonoBehaviour
{
    [SerializeField] GameObject black;
    /// <summary>
    /// Latch so that holding Space advances only once; it is cleared on key release.
    /// </summary>
    bool opened = false;
    [SerializeField] TMP_Text text;
    bool speak = true;
    /// <summary>
    /// Only index 1 onward is read by Update; the first line of each dialogue is written straight
    /// to the label.
    /// </summary>
    string[] texts = new string[5];
    /// <summary>
    /// i is the next texts index to show and max is where the dialogue closes; with max 1 the first
    /// Space press closes it.
    /// </summary>
    int i = 1;
    int max = 2;
    [SerializeField] GameObject textbub;
    [SerializeField] GameObject sugar;
    [SerializeField] GameObject first;
    [SerializeField] GameObject second;
    [SerializeField] GameObject third;
    [SerializeField] GameObject fourth;
    [SerializeField] GameObject zayac;
    private void Start()
    {
        lighter();
        // A missing "lvl" key reads as 0; values outside 0–3 keep the field initializers.
        switch (PlayerPrefs.GetInt("lvl"))
        {
            case 0:
                text.text = "Где же тот заяц? А где я?";
                i = 1;
                max = 2;
                texts[1] = "Он же точно должен быть где-то здесь…";
                speak = true;
                break;
            case 1:
                sugar.SetActive(false);
                second.SetActive(true);
                text.text = "Что же было дальше?...";
                i = 1;
                max = 1;
                speak = true;
                break;
            case 2:
                sugar.SetActive(false);
                third.SetActive(true);
                text.text = "Я близка к разгадке!";
                i = 1;
                max = 1;
                speak = true;
                break;
            case 3:
                zayac.SetActive(true);
                sugar.SetActive(false);
                // With no opening speech at level 3, objects are clickable at once.
                speak = false;
                break;
        }
    }
    private void Update()
    {
        if ((Input.GetKeyDown(KeyCode.Space))&&(!opened)&&(speak))
        {
            // Trace with max 2: the first press shows texts[1] and sets i to 2, then the second
            // press meets 2 >= 2, clears speak and hides the bubble.
            if(i >= max)
            {
                speak = false;
                textbub.SetActive(false);
            }
            text.text = texts[i];
            i++;
            opened = true;
        }
        else if (Input.GetKeyUp(KeyCode.Space))
        {
            opened = false;
        }
    }
    public void sugarf()
    {
        // Each handler resets i to 1 and sets max to match how many follow-up lines it wrote into
        // texts.
        if(speak == false){
        text.text = "На сахарнице выгравировано «съешь меня», но внутри пусто…";
        i = 1;
        max = 2;
        textbub.SetActive(true);
        texts[1] = "…есть только бумажка и зуб с нарисованным знаком вопроса.";
        speak = true;
        first.SetActive(true);
        // The sugar bowl is hidden after it has been read, so it cannot start this dialogue again.
        sugar.SetActive(false);
        }
    }
    public void shkaff()
    {
        if (speak == false){
        text.text = "В шкафу висят одинаковые платья.";
        i = 1;
        max = 2;
        textbub.SetActive(true);
        texts[1] = "Они – точные копии того, в котором я сейчас.";
        speak = true;
        }
    }
    public void clocksf()
    {
        if (speak == false){
        text.text = "Часы тикают, но стрелки не двигаются.";
        i = 1;
        max = 1;
        textbub.SetActive(true);
        speak = true;
        }
    }
    public void bookf()
    {
        if (speak == false){
        text.text = "Альбом с фотографиями моей семьи.";
        i = 1;
        max = 2;
        textbub.SetActive(true);
        texts[1] = "Только почему-то большая часть снимков испорчена.";
        speak = true;
        }
    }
    public void mirrorf()
    {
        if (speak == false){
        text.text = "Похоже на мамин портрет, трудно разглядеть.";
        i = 1;
        max = 1;
        textbub.SetActive(true);
        speak = true;
        }
    }
    public void candelabraf()
    {
        if (speak == false){
        text.text = "Странно, свечи горят, но света или тепла нет.";
        i = 1;
        max = 1;
        textbub.SetActive(true);
        speak = true;
        }
    }
    public void zayacf()
    {
        if (speak == false){
            fourth.SetActive(true);
        text.text = "Слушай.";
        i = 1;
        // Three presses here: texts[1], texts[2], then the bubble closes.
        max = 3;
        texts[1] = "Я не хотел, чтобы всё так вышло…";
        texts[2] = "Мне, правда, жаль.";
        textbub.SetActive(true);
        speak = true;
        }
    }
    public void cup1()
    {
        if (speak == false)
        {
            // The fade coroutine is started just before the scene load is requested.
            darker();
            SceneManager.LoadScene("Lvl1");
        }
    }
    public void cup2()
    {
        if (speak == false)
        {
            darker();
                SceneManager.LoadScene("Lvl2");
        }
    }
    public void cup3()
    {
        if (speak == false)
        {
            darker();
                SceneManager.LoadScene("Lvl3");
        }
    }
    public void cup4()
    {
        if (speak == false)
        {
            darker();
                SceneManager.LoadScene("Lvl4");
        }
    }

    private void lighter()
    {
        // Expects a Lighter component on the black object; its coroutine runs on this behaviour.
        var lighter = black.GetComponent<Lighter>();
        StartCoroutine(lighter.make());
    }
    private void darker()
    {
        var darker = black.GetComponent<Darker>();
        StartCoroutine(darker.Make());
    }
}
