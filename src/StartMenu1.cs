/*
 * Menu buttons: start resets the saved level to 0 and loads the first cutscene; the others quit or
 * open credits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class StartMenu1 : MonoBehaviour
{

    public void startbutton()
    {

        SceneManager.LoadScene("CutScene1");
        PlayerPrefs.SetInt("lvl", 0);

    }

    public void exitbutton()
    {
        Application.Quit();

    }

    public void creditsbutton()
    {
        SceneManager.LoadScene("Credits");
    }
}
