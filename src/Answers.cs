/*
 * Stores three answer slots, indices 0 to 2, which WordInteract fills, reads and clears; any other
 * index throws.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Answers : MonoBehaviour
{
    private GameObject[] answers = new GameObject[3];
    
    public void set(int index, GameObject val)
    {
        answers[index] = val;
    }

    public GameObject get(int index)
    {
        return answers[index];
    }

}
