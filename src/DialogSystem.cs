/*
 * Shows a dialogue read from a text asset one line at a time, typing each line letter by letter
 * into a label. Awake splits the file into textList, OnEnable types the line index points at, and
 * each R press either skips the running typing or starts the next line. A line that is just "A" or
 * "B" switches the portrait and is not shown itself. Once index reaches textList.Count, R closes
 * the box or, while Level1Manager reports final but unfinished, opens the selection box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogSystem : MonoBehaviour
{
    [Header("UI Component")]
    public Text textLabel;
    public RawImage faceImage;
    public GameObject selectionBox;
    public GameObject skilMenu;
    public GameObject button;

    [Header("Text Component")]
    public TextAsset textFile;
    public int index;
    public float textSpeed = 0.1f;


    [Header("Avatars")]
    public RenderTexture face01;
    [Header("Avatars")]
    public RenderTexture face02;

    /// <summary>
    /// True while no line is being typed; Update only starts a new line when this is set, so an R
    /// press during typing goes to cancelTyping instead.
    /// </summary>
    private bool textFnished;

    /// <summary>
    /// Set by R during typing; the typing loop checks it before each letter, jumps straight to the
    /// full line, and then clears it.
    /// </summary>
    private bool cancelTyping;

    private List<string> textList = new List<string>();

    void Awake()
    {
        GetTextFromFile(textFile);
        index = 0;
    }


    private void OnEnable()
    {
        // Marks the dialogue idle so the coroutine can start, beginning from whatever index Awake
        // or Leave left, normally 0.
        textFnished = true;
        StartCoroutine(SetTextUI());
    }

    void Update()
    {
        // index equals Count only after the last line has been typed, because SetTextUI moves
        // index past every line it shows.
        if (Input.GetKeyDown(KeyCode.R) && index == textList.Count)
        {
             // for level 3
            if(Level1Manager.IsFinal() && !Level1Manager.IsFinished()){
                OpenSelectionMenu();
            }
            else Leave();
            

        }

        else if (Input.GetKeyDown(KeyCode.R))
        {
            if (textFnished && !cancelTyping)
            {
                StartCoroutine(SetTextUI());
            }
            else if (!textFnished && !cancelTyping)
            {
                cancelTyping = true;
            }

        }

    }

    public void Leave()
    {
        selectionBox.SetActive(false);
        // Disabling the object stops the typing coroutine; the next OnEnable starts again from
        // index, which is reset to 0 here.
        gameObject.SetActive(false);
        index = 0;
    }

    public void OpenActionMenu(){
        // Toggles the skill menu; only opening it resets ActionManager and shows the button, while
        // Leave runs either way, so the dialogue always closes.
        skilMenu.SetActive(!skilMenu.activeSelf);
        if(skilMenu.activeSelf){
            ActionManager.Reset();
            button.SetActive(true);
        } 
        
        
        Leave(); 
    }

    public void OpenSelectionMenu(){
        selectionBox.SetActive(true);
    }

    public void GetTextFromFile(TextAsset file)
    {
        textList.Clear();
        index = 0;

        // Lines drop any trailing '\r'. Typing stops one character short, and the full line is set
        // afterwards.
        var lineData = file.text.Split('\n');

        foreach (var line in lineData)
        {

            textList.Add(line.TrimEnd('\r'));

        }

    }

    IEnumerator SetTextUI()
    {

        textFnished = false;
        textLabel.text = "";

        // A speaker marker sets the portrait and is skipped, so the next line is typed instead;
        // for example the lines "A", "Hi" show face01 with "Hi" and leave index at 2.
        switch (textList[index])
        {
            case "A":
                faceImage.texture = face01;

                index++;
                break;
            case "B":
                faceImage.texture = face02;

                index++;
                break;

        }

        int letter = 0;
        // With textSpeed 0.1 a 10-character line takes about 0.9 seconds before the full text is
        // set.
        while (!cancelTyping && letter < textList[index].Length - 1)
        {

            textLabel.text += textList[index][letter];
            letter++;
            yield return new WaitForSeconds(textSpeed);
        }
        textLabel.text = textList[index];
        cancelTyping = false;

        // Moving past the shown line lets the next R start the following line or, after the last
        // one, reach the index == Count case in Update.
        index++;
        textFnished = true;



    }
}
