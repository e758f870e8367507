/*
 * Escape toggles the pause background once per press, with a latch that ignores a held key; the
 * exit button loads the start menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    [SerializeField]
    GameObject background;
    bool opened = false;

    public void Update()
    {
        if ((Input.GetKeyDown(KeyCode.Escape)) && (!opened))
        {
            background.SetActive(!background.activeSelf); opened = true;
        }
        else if (Input.GetKeyUp(KeyCode.Escape))
        {
            opened = false;
        }
    }

    public void exitbutton1()
    {
        SceneManager.LoadScene("StartMenu");
    }
}
