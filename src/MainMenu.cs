/*
 * Main menu button handlers. PlayGame picks a scene from the first character of a UI text. The
 * other methods load fixed scenes, toggle the select panel or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Text text;
    public void PlayGame()
    {   
        string curStr =text.text;
        int sceneIndex=1;
        // Checking for empty first keeps curStr[0] from throwing. For example, "2x" loads scene 2,
        // while "" or "7" load scene 1.
        if(curStr=="")
            { 
                sceneIndex=1;
            }
        else if(curStr[0]=='2')
        {
            sceneIndex=2;
        }
        else if (curStr[0]=='3')
        {
            sceneIndex=3;
        }
        else{
            sceneIndex=1;
        }
        SceneManager.LoadScene(sceneIndex);
    }//various ways of loading the scene
    public void Play1()
    {
        SceneManager.LoadScene(1);
    }
    public void Play2()
    {
        SceneManager.LoadScene(2);
    }
    public void Play3()
    {
        SceneManager.LoadScene(3);
    }
    public GameObject select;
    public void OpenSelect()
    {
        select.SetActive(true);
    }
    public void CloseSelect()
    {
        select.SetActive(false);
    }
    public void Tutotrial()
    {
        SceneManager.LoadScene(4);
    }
    public void QuitGame()
    {
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }
}
