/*
 * Drives one draggable word tile in a word-combining level. When a drag ends while the tile
 * overlaps another collider, Update decides what that contact means. A matching pair of words
 * merges into a new word. An answer field takes an answer copy into the shared Answers slots. The
 * DeleteTooth, CloneTooth and SplitTooth objects remove, copy or break up the word. The trigger
 * callbacks only record the contact, and the score lives in the PlayerPrefs key "points", which
 * giveans checks once all three slots are filled.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class WordInteract3 : MonoBehaviour
{
    /// <summary>
    /// Set when a contact is recorded and cleared on exit or once Update has handled it; it stays
    /// true while the tile is dragged over a collider, so the contact is handled on the first frame
    /// after the drag ends.
    /// </summary>
    private bool tch;
    /// <summary>
    /// Seconds since the tile was created or last handled a contact; a new instance starts at 0, so
    /// a freshly spawned word ignores contacts for its first 0.1 s, including with the tiles it was
    /// merged from.
    /// </summary>
    private float timer;
    /// <summary>
    /// Only the latest collider entered is kept, so when two overlap the one entered later decides
    /// the action.
    /// </summary>
    private Collider2D collision1;
    /// <summary>
    /// Original tiles are never destroyed by any action below and reset the score in Start, so they
    /// act as a lasting supply of their word.
    /// </summary>
    [SerializeField] private bool originality; //Оригинальность слова
    /// <summary>
    /// Compared as a string: merges join the partner's index with this one, and single digits
    /// select entries of words and wordans.
    /// </summary>
    [SerializeField] public string index; //Индекс слова
    private GameObject dragsystem;
    private GameObject[] fields = new GameObject[3];
    /// <summary>
    /// Word prefabs by index: CloneTooth on word i spawns words[i], and merges and splits also take
    /// their results from here.
    /// </summary>
    [SerializeField] private GameObject[] words;
    /// <summary>
    /// Answer prefabs by index; the one matching this tile goes into the Answers slot of the field
    /// it is dropped on.
    /// </summary>
    [SerializeField] private GameObject[] wordans;
    private GameObject newword;
    /// <summary>
    /// Failure panel, while textbubY is the success panel; giveans moves one of them to (960, 150)
    /// and Space moves both to (0, -250).
    /// </summary>
    private GameObject textbubN;
    private GameObject textbubY;
    private string sm;
    private string ann;

    // Start is called before the first frame update
    void Start()
    {
        dragsystem = GameObject.Find("DragSystem");
        // Fields are cached while still active: GameObject.Find skips inactive objects, and
        // giveans needs these references to show hidden fields again.
        fields[0] = GameObject.Find("Field1");
        fields[1] = GameObject.Find("Field2");
        fields[2] = GameObject.Find("Field3");
        textbubN = GameObject.Find("Panel");
        textbubY = GameObject.Find("PanelY");

        PlayerPrefs.SetInt("lvl", 3);
        // The scene's own words start the score afresh, so points left by an earlier visit don't
        // count.
        if (originality) PlayerPrefs.SetInt("points", 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            textbubN.transform.position = new Vector3(0, -250, 0);
            textbubY.transform.position = new Vector3(0, -250, 0);
            // Every tile runs this check, so clearing points before LoadScene means the next scene
            // starts at 0 and the other tiles see 0 in the same frame.
            if (PlayerPrefs.GetInt("points") == 3)
            {
                PlayerPrefs.SetInt("points", 0);
                SceneManager.LoadScene("Mainroom");
            }
        }

        timer += Time.deltaTime;
        // The contact is acted on only once the DragAll component on DragSystem reports a null
        // dragging, so hovering during a drag does nothing until release.
        if (tch && dragsystem.GetComponent<DragAll>().dragging == null)
        {
            // Resetting the timer makes this tile ignore new contacts for 0.1 s after any handled
            // contact, matched or not.
            timer = 0;
            // Both tiles receive the trigger, but each builds sm in its own order: for words 0 and
            // 1 only the tile with index 1 gets "01", while its partner gets "10", which has no
            // case, so one merge is made.
            if (collision1.gameObject.tag == "Word")
            {
                tch = false;

                // For example, a contact between word 8 and word 2 gives "82" on the tile with
                // index 2, which creates words[5] at its own position.
                sm = collision1.gameObject.GetComponent<WordInteract3>().index + index;
                
                // A pair with no case only clears tch and leaves both words in place.
                switch (sm)
                {
                    case "01":
                        newword = Instantiate(words[3]);
                        newword.transform.position = transform.position;
                        // Each non-original input is destroyed; an original input stays, so a
                        // merge with an original word uses up only the other one.
                        if (!originality) Destroy(this.gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract3>().originality) Destroy(collision1.gameObject);
                        break;
                    case "03":
                        newword = Instantiate(words[4]);
                        newword.transform.position = transform.position;
                        if (!originality) Destroy(this.gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract3>().originality) Destroy(collision1.gameObject);
                        break;
                    case "82":
                        newword = Instantiate(words[5]);
                        newword.transform.position = transform.position;
                        if (!originality) Destroy(this.gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract3>().originality) Destroy(collision1.gameObject);
                        break;
                    case "21":
                        newword = Instantiate(words[6]);
                        newword.transform.position = transform.position;
                        if (!originality) Destroy(this.gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract3>().originality) Destroy(collision1.gameObject);
                        break;
                    case "26":
                        newword = Instantiate(words[7]);
                        newword.transform.position = transform.position;
                        if (!originality) Destroy(this.gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract3>().originality) Destroy(collision1.gameObject);

                        break;


                }
            }
            else if (collision1.gameObject.name == "Field1")
            {

                    tch = false;
                    // Deactivating the field also stops its trigger, so it cannot be filled twice
                    // until giveans shows it again.
                    collision1.gameObject.SetActive(false);
                    // Any of words 0 to 8 is accepted and its answer copy is put into Answers slot
                    // 0 at this tile's position.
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
                        case "4":
                            dragsystem.GetComponent<Answers>().set(0, Instantiate(wordans[4]));
                            dragsystem.GetComponent<Answers>().get(0).transform.position = transform.position;
                            break;
                        case "5":
                            dragsystem.GetComponent<Answers>().set(0, Instantiate(wordans[5]));
                            dragsystem.GetComponent<Answers>().get(0).transform.position = transform.position;
                            break;
                        case "6":
                            dragsystem.GetComponent<Answers>().set(0, Instantiate(wordans[6]));
                            dragsystem.GetComponent<Answers>().get(0).transform.position = transform.position;
                            break;
                        case "7":
                            dragsystem.GetComponent<Answers>().set(0, Instantiate(wordans[7]));
                            dragsystem.GetComponent<Answers>().get(0).transform.position = transform.position;
                            break;
                        case "8":
                            dragsystem.GetComponent<Answers>().set(0, Instantiate(wordans[8]));
                            dragsystem.GetComponent<Answers>().get(0).transform.position = transform.position;
                            break;
                }
                    // Field1 scores only word 2, Field2 word 4 and Field3 word 8, so points
                    // reaches 3 only when every field holds its expected word.
                    if (index == "2") PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + 1);
                    // Destroy takes effect at the end of the frame, so giveans below still runs on
                    // this tile.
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
                        case "4":
                            dragsystem.GetComponent<Answers>().set(1, Instantiate(wordans[4]));
                            dragsystem.GetComponent<Answers>().get(1).transform.position = transform.position;
                            break;
                        case "5":
                            dragsystem.GetComponent<Answers>().set(1, Instantiate(wordans[5]));
                            dragsystem.GetComponent<Answers>().get(1).transform.position = transform.position;
                            break;
                        case "6":
                            dragsystem.GetComponent<Answers>().set(1, Instantiate(wordans[6]));
                            dragsystem.GetComponent<Answers>().get(1).transform.position = transform.position;
                            break;
                        case "7":
                            dragsystem.GetComponent<Answers>().set(1, Instantiate(wordans[7]));
                            dragsystem.GetComponent<Answers>().get(1).transform.position = transform.position;
                            break;
                        case "8":
                            dragsystem.GetComponent<Answers>().set(1, Instantiate(wordans[8]));
                            dragsystem.GetComponent<Answers>().get(1).transform.position = transform.position;
                            break;
                }
                    if (index == "4") PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + 1);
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
                        case "4":
                            dragsystem.GetComponent<Answers>().set(2, Instantiate(wordans[4]));
                            dragsystem.GetComponent<Answers>().get(2).transform.position = transform.position;
                            break;
                        case "5":
                            dragsystem.GetComponent<Answers>().set(2, Instantiate(wordans[5]));
                            dragsystem.GetComponent<Answers>().get(2).transform.position = transform.position;
                            break;
                        case "6":
                            dragsystem.GetComponent<Answers>().set(2, Instantiate(wordans[6]));
                            dragsystem.GetComponent<Answers>().get(2).transform.position = transform.position;
                            break;
                        case "7":
                            dragsystem.GetComponent<Answers>().set(2, Instantiate(wordans[7]));
                            dragsystem.GetComponent<Answers>().get(2).transform.position = transform.position;
                            break;
                        case "8":
                            dragsystem.GetComponent<Answers>().set(2, Instantiate(wordans[8]));
                            dragsystem.GetComponent<Answers>().get(2).transform.position = transform.position;
                            break;
                }
                    if (index == "8") PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + 1);
                    if (!originality) Destroy(this.gameObject);
                    giveans();
                
            }
            else if (collision1.gameObject.name == "DeleteTooth")
            {
                // An original word survives DeleteTooth, so dropping it there only clears the
                // contact.
                tch = false;
                if (!originality) Destroy(this.gameObject);
            }
            else if (collision1.gameObject.name == "CloneTooth")
            {
                // The clone is spawned at the prefab's own position and the source tile is kept,
                // original or not.
                tch = false;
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
                    case "4":
                        Instantiate(words[4]);
                        break;
                    case "5":
                        Instantiate(words[5]);
                        break;
                    case "6":
                        Instantiate(words[6]);
                        break;
                    case "7":
                        Instantiate(words[7]);
                        break;
                    case "8":
                        Instantiate(words[8]);
                        break;
                }
            }
            else if (collision1.gameObject.name == "SplitTooth")
            {
                // Each case spawns the two words whose merge makes this one: word 3 comes from
                // "01" and splits into words[0] and words[1], and word 5 comes from "82" and
                // splits into words[8] and words[2].
                tch = false;
                switch (index)
                {
                    case "3":
                        Instantiate(words[0]);
                        Instantiate(words[1]);
                        break;
                    case "4":
                        Instantiate(words[0]);
                        Instantiate(words[3]);
                        break;
                    case "5":
                        Instantiate(words[8]);
                        Instantiate(words[2]);
                        break;
                    case "6":
                        Instantiate(words[2]);
                        Instantiate(words[1]);
                        break;
                    case "7":
                        Instantiate(words[2]);
                        Instantiate(words[6]);
                        break;
                }
                if (!originality) Destroy(this.gameObject);
            }
        }
        
    }

    /// <summary>
    /// Contacts during the 0.1 s after creation or after a handled contact are ignored; after that,
    /// each new contact overwrites collision1 and arms tch.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (timer >= 0.1f)
        {
            tch = true;
            collision1 = collision;
        }
        
    }

    /// <summary>
    /// Leaving any collider clears tch even if another one still overlaps, so a drop counts only
    /// with a contact entered after the last exit.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        tch = false;

    }

    /// <summary>
    /// Called after each field drop and does nothing until all three Answers slots hold an object.
    /// With 3 points the success panel is shown and the answers stay. Otherwise the failure panel
    /// is shown and the round resets: points go back to 0, the answer copies are destroyed, the
    /// slots are nulled and the fields are shown again.
    /// </summary>
    private void giveans()
    {
        if (dragsystem.GetComponent<Answers>().get(0) != null && dragsystem.GetComponent<Answers>().get(1) != null && dragsystem.GetComponent<Answers>().get(2) != null)
        {
            
                if (PlayerPrefs.GetInt("points") == 3)
                {
                    textbubY.transform.position = new Vector3(960, 150, 0);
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
