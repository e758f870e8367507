/*
 * Handles one word tile of the same puzzle for words 0 to 3. The trigger callbacks only record the
 * latest contact, and Update acts on it on the first frame the DragAll component reports no drag.
 * Every merge and split here involves word 0, and each of the three answer fields scores only word
 * 0, so the correct set is word 0 in all three. Tiles share the score through the PlayerPrefs key
 * "points" and the placed answers through the Answers component on DragSystem, which giveans
 * inspects after every field drop.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Word tile for level 4. It has the same drag, merge and tool behaviour as WordInteract3,
/// with its own recipe table. A full correct set loads the cutscene instead of showing a panel.
/// </summary>
public class WordInteract4 : MonoBehaviour
{
    private bool tch;
    private float timer;
    private Collider2D collision1;
    /// <summary>
    /// Original tiles survive every action and reset "points" in Start, so they act as a lasting
    /// supply of their word.
    /// </summary>
    [SerializeField] private bool originality; //Оригинальность слова
    [SerializeField] public string index; //Индекс слова
    private GameObject dragsystem;
    /// <summary>
    /// Cached in Start while still active, because GameObject.Find skips inactive objects and
    /// giveans must show the hidden fields again.
    /// </summary>
    private GameObject[] fields = new GameObject[3];
    [SerializeField] private GameObject[] words;
    [SerializeField] private GameObject[] wordans;
    private GameObject newword;
    /// <summary>
    /// Failure panel only; a correct set changes scene instead of showing a panel.
    /// </summary>
    private GameObject textbubN;
    private string sm;
    private string ann;

    // Start is called before the first frame update
    void Start()
    {
        dragsystem = GameObject.Find("DragSystem");
        fields[0] = GameObject.Find("Field1");
        fields[1] = GameObject.Find("Field2");
        fields[2] = GameObject.Find("Field3");
        textbubN = GameObject.Find("Panel");

        PlayerPrefs.SetInt("lvl", 3);
        // The scene's own words start the score afresh, so points left by an earlier visit don't
        // count.
        if (originality) PlayerPrefs.SetInt("points", 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Space moves the failure panel away from (960, 150), where giveans shows it.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            textbubN.transform.position = new Vector3(0, -250, 0);
            if (PlayerPrefs.GetInt("points") == 3)
            {
                PlayerPrefs.SetInt("points", 0);
                SceneManager.LoadScene("Mainroom");
            }
        }

        timer += Time.deltaTime;
        // A recorded contact waits until DragAll's dragging is null and is then handled once; the
        // timer reset blocks new contacts for 0.1 s.
        if (tch && dragsystem.GetComponent<DragAll>().dragging == null)
        {
            timer = 0;
            if (collision1.gameObject.tag == "Word")
            {
                tch = false;

                // Partner index first, then this tile's: "01" is matched only by the tile with
                // index 1, while its partner's "10" has no case.
                sm = collision1.gameObject.GetComponent<WordInteract4>().index + index;
                
                // Recipes: partner 0 with this 0 gives words[1], with this 1 words[2], and with
                // this 2 words[3], each placed at this tile's position; other pairs only clear
                // tch.
                switch (sm)
                {
                    case "00":
                        newword = Instantiate(words[1]);
                        newword.transform.position = transform.position;
                        // The partner forms "00" too: it is told not to make a second word 1.
                        collision1.gameObject.GetComponent<WordInteract4>().tch = false;
                        if (!originality) Destroy(this.gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract4>().originality) Destroy(collision1.gameObject);
                        break;
                    case "01":
                        newword = Instantiate(words[2]);
                        newword.transform.position = transform.position;
                        if (!originality) Destroy(this.gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract4>().originality) Destroy(collision1.gameObject);
                        break;
                    case "02":
                        newword = Instantiate(words[3]);
                        newword.transform.position = transform.position;
                        if (!originality) Destroy(this.gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract4>().originality) Destroy(collision1.gameObject);
                        break;


                }
            }
            else if (collision1.gameObject.name == "Field1")
            {

                    tch = false;
                    collision1.gameObject.SetActive(false);
                    // Any of words 0 to 3 is copied into Answers slot 0 at the tile's position,
                    // but only word 0 scores; Field2 and Field3 do the same with slots 1 and 2.
                    switch (index)
                    {
                        case "0":
                            dragsystem.GetComponent<Answers>().set(0, Instantiate(wordans[0]));
                            dragsystem.GetComponent<Answers>().get(0).transform.position = transform.position;
                            break;
                        case "1":
                            dragsystem.GetComponent<Answers>().set(0, Instantiate(wordans[1]));
                            dragsystem.GetComponent<Answers>().get(0).transform.position = transform.position;
                            break;
                        case "2":
                            dragsystem.GetComponent<Answers>().set(0, Instantiate(wordans[2]));
                            dragsystem.GetComponent<Answers>().get(0).transform.position = transform.position;
                            break;
                        case "3":
                            dragsystem.GetComponent<Answers>().set(0, Instantiate(wordans[3]));
                            dragsystem.GetComponent<Answers>().get(0).transform.position = transform.position;
                            break;

                }
                    if (index == "0") PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + 1);
                    // Destroy is deferred to the end of the frame, so giveans still runs after it.
                    if (!originality) Destroy(this.gameObject);
                    giveans();



            }
            else if (collision1.gameObject.name == "Field2")
            {
                    tch = false;
                    collision1.gameObject.SetActive(false);
                    switch (index)
                    {
                        case "0":
                            dragsystem.GetComponent<Answers>().set(1, Instantiate(wordans[0]));
                            dragsystem.GetComponent<Answers>().get(1).transform.position = transform.position;
                            break;
                        case "1":
                            dragsystem.GetComponent<Answers>().set(1, Instantiate(wordans[1]));
                            dragsystem.GetComponent<Answers>().get(1).transform.position = transform.position;
                            break;
                        case "2":
                            dragsystem.GetComponent<Answers>().set(1, Instantiate(wordans[2]));
                            dragsystem.GetComponent<Answers>().get(1).transform.position = transform.position;
                            break;
                        case "3":
                            dragsystem.GetComponent<Answers>().set(1, Instantiate(wordans[3]));
                            dragsystem.GetComponent<Answers>().get(1).transform.position = transform.position;
                            break;
                }
                    if (index == "0") PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + 1);
                    if (!originality) Destroy(this.gameObject);
                    giveans();
                
            }
            else if (collision1.gameObject.name == "Field3")
            {
                
                    tch = false;
                    collision1.gameObject.SetActive(false);
                    switch (index)
                    {
                        case "0":
                            dragsystem.GetComponent<Answers>().set(2, Instantiate(wordans[0]));
                            dragsystem.GetComponent<Answers>().get(2).transform.position = transform.position;
                            break;
                        case "1":
                            dragsystem.GetComponent<Answers>().set(2, Instantiate(wordans[1]));
                            dragsystem.GetComponent<Answers>().get(2).transform.position = transform.position;
                            break;
                        case "2":
                            dragsystem.GetComponent<Answers>().set(2, Instantiate(wordans[2]));
                            dragsystem.GetComponent<Answers>().get(2).transform.position = transform.position;
                            break;
                        case "3":
                            dragsystem.GetComponent<Answers>().set(2, Instantiate(wordans[3]));
                            dragsystem.GetComponent<Answers>().get(2).transform.position = transform.position;
                            break;
                }
                    if (index == "0") PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + 1);
                    if (!originality) Destroy(this.gameObject);
                    giveans();
                
            }
            else if (collision1.gameObject.name == "DeleteTooth")
            {
                tch = false;
                // An original word survives DeleteTooth, so only copies are removed.
                if (!originality) Destroy(this.gameObject);
            }
            else if (collision1.gameObject.name == "CloneTooth")
            {
                tch = false;
                // The clone appears at the prefab's own position, and the source tile is kept.
                switch (index)
                {
                    case "0":
                        Instantiate(words[0]);
                        break;
                    case "1":
                        Instantiate(words[1]);
                        break;
                    case "2":
                        Instantiate(words[2]);
                        break;
                    case "3":
                        Instantiate(words[3]);
                        break;
                }
            }
            else if (collision1.gameObject.name == "SplitTooth")
            {
                tch = false;
                // Splits undo the merges: word 1 gives two words[0], word 2 gives words[0] and
                // words[1], and word 3 gives words[0] and words[2]; word 0 has no case.
                switch (index)
                {
                    case "1":
                        Instantiate(words[0]);
                        Instantiate(words[0]);
                        break;
                    case "2":
                        Instantiate(words[0]);
                        Instantiate(words[1]);
                        break;
                    case "3":
                        Instantiate(words[0]);
                        Instantiate(words[2]);
                        break;
                }
                if (!originality) Destroy(this.gameObject);
            }
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Contacts within 0.1 s of creation or of the last handled contact are ignored, so a
        // merged word spawned on top of an original does not react to it at once.
        if (timer >= 0.1f)
        {
            tch = true;
            collision1 = collision;
        }
        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any exit clears the contact, even if another collider still overlaps.
        tch = false;

    }

    /// <summary>
    /// Does nothing until all three Answers slots are filled. Then 3 points load CutScene2.
    /// Anything less shows the failure panel and resets points, answers and fields for another try.
    /// </summary>
    private void giveans()
    {
        if (dragsystem.GetComponent<Answers>().get(0) != null && dragsystem.GetComponent<Answers>().get(1) != null && dragsystem.GetComponent<Answers>().get(2) != null)
        {
            
                if (PlayerPrefs.GetInt("points") == 3)
                {
                    
                    SceneManager.LoadScene("CutScene2");
                }
                else
                {
                    textbubN.transform.position = new Vector3(960, 150, 0);
                    PlayerPrefs.SetInt("points", 0);
                    Destroy(dragsystem.GetComponent<Answers>().get(0));
                    Destroy(dragsystem.GetComponent<Answers>().get(1));
                    Destroy(dragsystem.GetComponent<Answers>().get(2));
                    // Nulling the slots keeps the all-filled check false until three new answers
                    // are placed.
                    dragsystem.GetComponent<Answers>().set(0, null);
                    dragsystem.GetComponent<Answers>().set(1, null);
                    dragsystem.GetComponent<Answers>().set(2, null);
                    fields[0].SetActive(true);
                    fields[1].SetActive(true);
                    fields[2].SetActive(true);
                }

            
        }
    }
}
