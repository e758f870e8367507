/*
 * Runs a word-building puzzle in which each word object acts when it is released while touching
 * another collider. The trigger callbacks record the contact in tch and collision1, and Update
 * handles it once DragAll's dragging field is null. Touching another word can merge the two. The
 * three answer fields take an answer prefab through the Answers component on DragSystem, and the
 * tool objects delete, clone or split a word. The score is kept in the PlayerPrefs key "points",
 * one point per field given its scoring word, and giveans checks it once all three Answers slots
 * are filled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.TextCore;

public class WordInteract2 : MonoBehaviour
{
    /// <summary>
    /// Set when OnTriggerEnter2D accepts a contact; cleared when any trigger exits or when Update
    /// handles the contact, so a drop is acted on at most once and leaving the target before
    /// release cancels it.
    /// </summary>
    private bool tch;
    /// <summary>
    /// Seconds since this object was created or last handled a contact; OnTriggerEnter2D ignores
    /// contacts while it is below 0.1, so a word spawned on top of another does not react at once.
    /// </summary>
    private float timer;
    /// <summary>
    /// Last collider accepted by OnTriggerEnter2D; read only while tch is true.
    /// </summary>
    private Collider2D collision1;
    /// <summary>
    /// When true, none of the actions below destroy this object, so it stays in place as a source;
    /// it also clears the score in Start.
    /// </summary>
    [SerializeField]
    private bool originality;
    [SerializeField]
    public string index;
    private GameObject dragsystem;
    /// <summary>
    /// Word prefabs addressed by index 0 to 7: the clone tool spawns words[index], while merges and
    /// splits use fixed slots.
    /// </summary>
    [SerializeField] private GameObject[] words;
    /// <summary>
    /// Answer prefabs, one per index 0 to 7, placed into a field when that word is dropped on it.
    /// </summary>
    [SerializeField] private GameObject[] wordans;
    /// <summary>
    /// Looked up in Start; a field is deactivated once filled and reactivated when a wrong set is
    /// cleared.
    /// </summary>
    private GameObject[] fields = new GameObject[3];
    /// <summary>
    /// The panels are shown and hidden by moving them on or off screen, not by enabling them.
    /// </summary>
    private GameObject newword, textbubN, textbubY;
    /// <summary>
    /// sm is the merge key built in Update.
    /// </summary>
    private String sm, ann;

    // Start is called before the first frame update
    void Start()
    {
        dragsystem = GameObject.Find("DragSystem");
        fields[0] = GameObject.Find("Field1");
        fields[1] = GameObject.Find("Field2");
        fields[2] = GameObject.Find("Field3");
        textbubN = GameObject.Find("Panel");
        textbubY = GameObject.Find("PanelY");
        PlayerPrefs.SetInt("lvl", 2);
        // The scene's own words start the score afresh, so points left by an earlier visit don't
        // count.
        if (originality) PlayerPrefs.SetInt("points", 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Every WordInteract2 in the scene runs this on the same key press. Only the first to see
        // 3 points loads Mainroom, because it writes 0 before the others read the score.
        if (Input.GetKeyDown(KeyCode.Space))
        { 
            textbubN.transform.position = new Vector3(0f, -250f, 0f);
            textbubY.transform.position = new Vector3(0f, -250f, 0f);
            if (PlayerPrefs.GetInt("points") == 3)
            {
                PlayerPrefs.SetInt("points", 0);
                SceneManager.LoadScene("Mainroom");
            }
        }
        timer += Time.deltaTime;
        // Proceeds only after a contact was recorded and nothing is being dragged. Zeroing the
        // timer makes any next contact wait 0.1 s.
        if (tch && dragsystem.GetComponent<DragAll>().dragging == null){
            timer = 0;
        if (collision1.gameObject.tag == "Word")
            {
                tch = false; 
                // Key is the other word's index followed by this one's. Both words run this with
                // their own key: dropping index 0 onto index 1 gives "10" on the first and "01" on
                // the second. Only "01" is listed, so only the second spawns words[3].
                sm = collision1.gameObject.GetComponent<WordInteract2>().index + index;
                switch (sm) {
                    case "01":
                        newword = Instantiate(words[3]);
                        // The merged word appears at this object's position; either source is
                        // removed unless it is an original.
                        newword.transform.position = transform.position;
                        if (!originality)
                            Destroy(gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract2>().originality)
                            Destroy(collision1.gameObject);
                        break;
                    case "32":
                        newword = Instantiate(words[4]);
                        newword.transform.position = transform.position;
                        if (!originality)
                            Destroy(gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract2>().originality)
                            Destroy(collision1.gameObject);
                        break;
                    case "24":
                        newword = Instantiate(words[5]);
                        newword.transform.position = transform.position;
                        if (!originality)
                            Destroy(gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract2>().originality)
                            Destroy(collision1.gameObject);
                        break;
                    case "50":
                        newword = Instantiate(words[6]);
                        newword.transform.position = transform.position;
                        if (!originality)
                            Destroy(gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract2>().originality)
                            Destroy(collision1.gameObject);
                        break;
                    case "62":
                        newword = Instantiate(words[7]);
                        newword.transform.position = transform.position;
                        if (!originality)
                            Destroy(gameObject);
                        if (!collision1.gameObject.GetComponent<WordInteract2>().originality)
                            Destroy(collision1.gameObject);
                        break;
                }
            }

            else if (collision1.gameObject.name == "Field1")
            {
                // Deactivating the field stops it taking a second answer. The answer object for
                // this index goes into Answers slot 0 at this position. An index outside 0 to 7
                // still hides the field but leaves the slot empty, so giveans never sees all three
                // filled.
                tch = false;
                collision1.gameObject.SetActive(false);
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
                }
                // Only index "4" scores in the first field; any other word fills it without a
                // point.
                if (index == "4")
                    PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points")+1);
                if (!originality)
                    Destroy(gameObject);
                // Checks whether this placement completed all three fields.
                giveans();
            }
            else if (collision1.gameObject.name == "Field2")
            {
                // Same as the first field but for Answers slot 1.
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
                }
                // Only index "5" scores in the second field.
                if (index == "5")
                    PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + 1);
                if (!originality)
                    Destroy(gameObject);
                giveans();
            }
            else if (collision1.gameObject.name == "Field3")
            {
                // Same as the first field but for Answers slot 2.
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
                }
                // Only index "3" scores in the third field.
                if (index == "3")
                    PlayerPrefs.SetInt("points", PlayerPrefs.GetInt("points") + 1);
                if (!originality)
                    Destroy(gameObject);
                giveans();
            }
            else if (collision1.gameObject.name == "DeleteTooth")
            {
                    // Removes the word unless it is an original; an original dropped here is left
                    // untouched.
                    tch = false;
                    if (!originality)
                    Destroy(gameObject);
            }
            else if (collision1.gameObject.name == "CloneTooth")
            {
                tch = false;
                // Spawns a fresh copy from words[index] at the prefab's own position and keeps
                // this word. An index outside 0 to 7 spawns nothing.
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
                }
            }
            else if (collision1.gameObject.name == "SplitTooth")
            {
               
                    tch = false;
                    // Each split spawns the two slots whose merge produces this index. For
                    // example, "3" gives words[0] and words[1], the pair whose key "01" builds
                    // words[3]; "5" gives words[4] and words[2], matching key "24".
                    switch (index)
                    {
                        case "3":
                            Instantiate(words[0]);
                            Instantiate(words[1]);
                            break;
                        case "4":
                            Instantiate(words[2]);
                            Instantiate(words[3]);
                            break;
                        case "5":
                            Instantiate(words[4]);
                            Instantiate(words[2]);
                            break;
                        case "6":
                            Instantiate(words[0]);
                            Instantiate(words[5]);
                            break;
                        case "7":
                            Instantiate(words[6]);
                            Instantiate(words[2]);
                            break;
                    }
                    // Runs whether or not a case matched, so a non-original word with index 0, 1
                    // or 2 is removed with nothing spawned.
                    if (!originality)
                        Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Contacts are accepted only after 0.1 s has passed. With several overlaps, the latest
    /// accepted entry replaces collision1.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (timer >= 0.1f)
        {
            tch = true;
            collision1 = collision;
        }
    }

    /// <summary>
    /// Any exit clears the flag, even one from a collider other than collision1.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        tch = false;
    }

    /// <summary>
    /// Acts only once all three Answers slots hold an object. Since each field adds at most one
    /// point, 3 means every field got its scoring word (4, 5 and 3), and the success panel moves on
    /// screen. Any other total, for example 2 after placing 4, 5 and 0, shows the failure panel. It
    /// then zeroes the score, destroys the placed answers, clears the slots and reactivates the
    /// fields for a new attempt.
    /// </summary>
    private void giveans()
    {
        if (dragsystem.GetComponent<Answers>().get(0) != null && dragsystem.GetComponent<Answers>().get(1) != null && dragsystem.GetComponent<Answers>().get(2) != null)
        {
            if (PlayerPrefs.GetInt("points") == 3)
            {
                textbubY.transform.position = new Vector3(960f, 150f, 0f);
            }
            else
            {
                textbubN.transform.position = new Vector3(960f, 150f, 0f);
                PlayerPrefs.SetInt("points", 0);
                Destroy(dragsystem.GetComponent<Answers>().get(0));
                Destroy(dragsystem.GetComponent<Answers>().get(1));
                Destroy(dragsystem.GetComponent<Answers>().get(2));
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
