/*
 * Handles one draggable word in a sentence-building puzzle. Trigger callbacks record an overlap in
 * tch and collision1, and Update acts on it once the word is dropped. Another word merges with it
 * into a new prefab, and Field1 to Field3 each take an answer copy into the shared Answers slots.
 * DeleteTooth, CloneTooth and SplitTooth remove, copy or split the word. Filling all three slots
 * runs giveans, which either marks the level solved in PlayerPrefs and shows PanelY, or shows
 * Panel and empties the slots.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class WordInteract : MonoBehaviour
{
    /// <summary>
    /// Set by OnTriggerEnter2D and cleared on exit or once a drop is handled; Update acts only
    /// while it is true.
    /// </summary>
    private bool tch=false;
    /// <summary>
    /// Seconds since this word was created or last handled a drop; enters are ignored below 0.1.
    /// </summary>
    private float timer;
    private Collider2D collision1;
    /// <summary>
    /// Original words are not destroyed when merged, placed, deleted or split, so they stay on the
    /// board as sources; copies are destroyed.
    /// </summary>
    [SerializeField] private bool originality;
    /// <summary>
    /// Read by the other word in a merge and matched as "0" to "6" in the switches below.
    /// </summary>
    [SerializeField] public string index;
    private GameObject dragsystem;
    /// <summary>
    /// For CloneTooth, words[k] is the prefab spawned for index k; merges use entries 2 to 6.
    /// </summary>
    [SerializeField] private GameObject[] words;
    /// <summary>
    /// wordans[k] is what a field receives from a word with index k.
    /// </summary>
    [SerializeField] private GameObject[] wordans;
    private GameObject newword;
    private GameObject[] fields = new GameObject[3];
    private GameObject textbubN;
    private GameObject textbubY;
    private string ann="";
    private string sm;

    

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find looks scene objects up by name; one that is missing or inactive leaves
        // its field null.
        dragsystem = GameObject.Find("DragSystem");
        fields[0] = GameObject.Find("Field1");
        fields[1] = GameObject.Find("Field2");
        fields[2] = GameObject.Find("Field3");
        textbubN = GameObject.Find("Panel");
        textbubY = GameObject.Find("PanelY");
        // The scene's own words reset the answer flag as the level opens, so a fresh scene never
        // begins already solved; a word made later leaves a solved sentence solved.
        PlayerPrefs.SetInt("lvl", 1);
        if (originality) PlayerPrefs.SetInt("answer", 0);
        
    }

    // Update is called once per frame
    void Update()  {
        timer+=Time.deltaTime;
        // Space hides both bubbles by moving them back to (0,-250,0), and after a correct answer
        // also clears the flag and returns to Mainroom.
        if (Input.GetKeyDown("space")) {
            textbubN.transform.position = new Vector3(0, -250, 0);
            textbubY.transform.position = new Vector3(0, -250, 0);
            if (PlayerPrefs.GetInt("answer") == 1)
                {
                    PlayerPrefs.SetInt("answer", 0);
                    SceneManager.LoadScene("Mainroom");
                }
        }
        // Acts on release: overlap is recorded while dragging, and the drop is handled on the
        // first frame no word is held.
        if (tch && dragsystem.GetComponent<DragAll>().dragging == null){
            timer=0;
            // Merges need the Word tag; anything else falls through to the name checks.
            if (collision1.gameObject.tag == "Word")
            {
                tch = false;
                // Worked example: drop a word with index "1" onto one with index "0". The "1" word
                // sees sm = "0"+"1" = "01" and spawns words[2]. The "0" word sees "10", which
                // matches no case, so only one merge results.
                sm = collision1.gameObject.GetComponent<WordInteract>().index + index;
                // Each valid pair builds another word, and pairs can chain: case "51" joins a
                // built word 5 with word 1 into words[6].
                switch(sm){
                    case "01":
                        newword = Instantiate(words[2]);
                        // The new word appears where the word doing the matching sits.
                        newword.transform.position = transform.position; 
                        // Destroy is deferred to the end of the frame, so the collided word can
                        // still be read on the next line.
                        if (!originality)
                            {Destroy(gameObject);}
                        if (!collision1.gameObject.GetComponent<WordInteract>().originality)
                            {Destroy(collision1.gameObject);}
                        break;
                    case "02":
                        newword = Instantiate(words[3]);
                        newword.transform.position = transform.position;
                        if (!originality)
                            {Destroy(gameObject);}
                        if (!collision1.gameObject.GetComponent<WordInteract>().originality)
                            {Destroy(collision1.gameObject);}
                        break;
                    case "03":
                        newword = Instantiate(words[4]);
                        newword.transform.position = transform.position;
                        if (!originality)
                            {Destroy(gameObject);}
                        if (!collision1.gameObject.GetComponent<WordInteract>().originality)
                            {Destroy(collision1.gameObject);}
                        break;
                    case "23":
                        newword = Instantiate(words[5]);
                        newword.transform.position = transform.position;
                        if (!originality)
                            {Destroy(gameObject);}
                        if (!collision1.gameObject.GetComponent<WordInteract>().originality)
                            {Destroy(collision1.gameObject);}
                        break;
                    // Example of a chained merge: word 5 itself comes from case "23", so this
                    // joins a built word 5 with word 1.
                    case "51":
                        newword = Instantiate(words[6]);
                        newword.transform.position = transform.position;
                        if (!originality)
                            {Destroy(gameObject);}
                        if (!collision1.gameObject.GetComponent<WordInteract>().originality)
                            {Destroy(collision1.gameObject);}
                        break;
                    default: break;
                }
            }
            else
            {
                {
                // Dropping on a field hides the field, so it cannot take a second word until
                // giveans reactivates it. It also stores a fresh wordans copy in slot 0 at this
                // word's position.
                if (collision1.gameObject.name == "Field1"){
                tch=false;
                collision1.gameObject.SetActive(false);
                // An index outside "0" to "6" stores nothing but still hides the field and runs
                // giveans.
                switch (index){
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
                }
                    // Destroy takes effect after this frame, so giveans below still runs.
                    if (!originality)
                    {
                        Destroy(gameObject);
                    }
                    giveans();
                }
            // Same as Field1, writing slot 1.
            if (collision1.gameObject.name == "Field2"){
                tch=false;
                collision1.gameObject.SetActive(false);
                switch (index){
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
                }
                    if (!originality)
                    {
                        Destroy(gameObject);
                    }
                    giveans();
                    }
            // Same as Field1, writing slot 2.
            if (collision1.gameObject.name == "Field3"){
                tch=false;
                collision1.gameObject.SetActive(false);
                switch (index){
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
                }
                     if (!originality)
                    {
                        Destroy(gameObject);
                    }
                     giveans();
            }
            // Removes a copy; an original dropped here stays.
            if (collision1.gameObject.name == "DeleteTooth"){
                tch=false;
                if (!originality)
                    {
                        Destroy(gameObject);
                    }
            }
            // Adds a fresh words[index] at the prefab's own position, not at this word, and keeps
            // this word.
            if (collision1.gameObject.name == "CloneTooth"){
                tch=false;
                switch (index){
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
                }
            }
            // Undoes a merge: each case spawns the two prefabs whose pair built this index. For
            // example, index "6" gives words[1] and words[5], the reverse of case "51". Indices
            // "0" and "1" match no case.
            if (collision1.gameObject.name == "SplitTooth"){
                tch=false;
                switch (index){
                    case "2":
                    Instantiate(words[0]);
                    Instantiate(words[1]);
                    break;
                    case "3":
                    Instantiate(words[0]);
                    Instantiate(words[2]);
                    break;
                    case "4":
                    Instantiate(words[0]);
                    Instantiate(words[3]);
                    break;
                    case "5":
                    Instantiate(words[2]);
                    Instantiate(words[3]);
                    break;
                    case "6":
                    Instantiate(words[1]);
                    Instantiate(words[5]);
                    break;
                }
                if (!originality)
                    {
                        Destroy(gameObject);
                    }
            }
        }
    }

    }
        
    }
    /// <summary>
    /// An enter counts only at least 0.1 s after creation or the last handled drop, so a word
    /// spawned on top of others does not pick them up at once. The last collider entered wins.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
            if (timer >= 0.1){
            tch = true;
            collision1 = collision;
            }
        
    }
     /// <summary>
     /// Leaving any collider cancels the pending action, even if another overlap remains.
     /// </summary>
     private void OnTriggerExit2D(Collider2D collision)
    {
        tch = false;
    }
    /// <summary>
    /// Waits until all three slots are filled, then checks the answer; with an empty slot it does
    /// nothing.
    /// </summary>
    private void giveans()
        {
            if (dragsystem.GetComponent<Answers>().get(0) != null && 
                dragsystem.GetComponent<Answers>().get(1) != null && 
                dragsystem.GetComponent<Answers>().get(2) != null)
            {
                // Concatenates the three instance names, which Instantiate suffixes with
                // "(Clone)", so the test only looks for substrings and accepts the three words in
                // any slot order.
                ann = dragsystem.GetComponent<Answers>().get(0).name + 
                      dragsystem.GetComponent<Answers>().get(1).name + 
                      dragsystem.GetComponent<Answers>().get(2).name;
                if (ann.Contains("Mama") && ann.Contains("Gotovit") && ann.Contains("Obed"))
                {
                    // Stays 1 until the next Space press, which clears it and loads Mainroom;
                    // PanelY is moved to (960,150,0).
                    PlayerPrefs.SetInt("answer", 1);
                    textbubY.transform.position = new Vector3(960, 150, 0);
                }
                else
                {
                    // A wrong sentence shows Panel, destroys the three answer copies, empties the
                    // slots and reactivates all fields so the player can try again.
                    textbubN.transform.position = new Vector3(960, 150, 0);
                    Destroy(dragsystem.GetComponent<Answers>().get(0));
                    Destroy(dragsystem.GetComponent<Answers>().get(1));
                    Destroy(dragsystem.GetComponent<Answers>().get(2));
                    // Nulling the slots makes the next giveans wait for three new placements.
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
