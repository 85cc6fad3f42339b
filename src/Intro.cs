/*
 * Runs the intro scene as a small state machine: FixedUpdate calls whatever introAction holds.
 * OpenScene opens the curtain and then switches introAction to ShowText, which pulses "JUGAR". Any
 * key then starts StartGame, which reopens the curtain for character selection. StartGame sets
 * introAction to ChoiceCharacter, which enables GetUserInputIntro every fixed step. A selection
 * records the side in a static flag, switches back to ShowText and disables input. CloseScene then
 * loads the fight scene. The scene needs the named objects found in Awake.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Intro : MonoBehaviour
{
    private float pulsateSpeed;
    private Boo.Lang.ICallable introAction;
    private bool startgame;
    /// <summary>
    /// These flags are static, so the chosen side keeps its value after this scene is replaced by
    /// the level load.
    /// </summary>
    [NonSerialized]public static bool uribe;
    [NonSerialized]public static bool maduro;
    private GameObject objectAudio;
    private AudioSource audioAudio;
    private AudioList audioList;
    private GameObject objectJUGAR;
    private GUIText textJUGAR;
    private GameObject objectMaduro;
    private GameObject objectUribe;
    private GameObject objectTelon;
    private Animator animTelon;
    private GameObject objectIntro;
    private Animation animIntro;
    private GetUserInputIntro getUserInput;

    public Intro()
    {
        pulsateSpeed = 3f;
    }

    public virtual void Awake()
    {
        objectJUGAR = GameObject.Find("Texto/Play Game");
        objectMaduro = GameObject.Find("Intro/Maduro");
        objectUribe = GameObject.Find("Intro/Uribe");
        objectTelon = GameObject.Find("Telones");
        objectAudio = GameObject.Find("Audio Source");
        objectIntro = GameObject.Find("Intro");
        getUserInput = GameObject.Find("Get User Input").GetComponent<GetUserInputIntro>();
        animIntro = objectIntro.GetComponent<Animation>();
        audioList = objectAudio.GetComponent<AudioList>();
        audioAudio = objectAudio.GetComponent<AudioSource>();
        textJUGAR = objectJUGAR.GetComponent<GUIText>();
        animTelon = objectTelon.GetComponent<Animator>();
        introAction = new VoidAction(NOP);
    }

    public virtual void Start()
    {
        // Input stays off until StartGame hands control to ChoiceCharacter.
        getUserInput.DisableUserInput();
        maduro = false;
        uribe = false;
        startgame = false;
        StartCoroutine_Auto(OpenScene());
    }

    public virtual void Update()
    {
        if (Input.GetKey("escape"))
            StartCoroutine_Auto(ExitGame());
    }

    public virtual void FixedUpdate()
    {
        introAction.Call(new object[0]);
    }

    public virtual void SMaduro()
    {
        // Highlights Maduro without selecting it. Z scale is 0 for these flat sprites.
        objectMaduro.transform.localScale = new Vector3(1.1f, 1.1f, 0f);
        objectUribe.transform.localScale = new Vector3(1f, 1f, 0f);
    }

    public virtual void SUribe()
    {
        objectUribe.transform.localScale = new Vector3(1.1f, 1.1f, 0f);
        objectMaduro.transform.localScale = new Vector3(1f, 1f, 0f);
    }

    public virtual void SelectMaduro()
    {
        objectMaduro.transform.localScale = new Vector3(1.1f, 1.1f, 0f);
        objectUribe.transform.localScale = new Vector3(1f, 1f, 0f);
        maduro = true;
        StartCoroutine_Auto(CloseScene());
        // Replacing ChoiceCharacter stops input from being re-enabled. Because startgame is
        // already true, ShowText only pulses the text and won't restart StartGame.
        introAction = new VoidAction(ShowText);
        // With the integer Range overload the maximum is excluded, so this always picks index 1.
        audioAudio.PlayOneShot(audioList.maduroClips[UnityEngine.Random.Range(1, 2)], 0.7f);
        getUserInput.DisableUserInput();
    }

    public virtual void SelectUribe()
    {
        objectUribe.transform.localScale = new Vector3(1.1f, 1.1f, 0f);
        objectMaduro.transform.localScale = new Vector3(1f, 1f, 0f);
        uribe = true;
        StartCoroutine_Auto(CloseScene());
        introAction = new VoidAction(ShowText);
        // Likewise, this always picks index 2.
        audioAudio.PlayOneShot(audioList.uribeClips[UnityEngine.Random.Range(2, 3)], 0.7f);
        getUserInput.DisableUserInput();
    }

    public virtual void ChoiceCharacter()
    {
        getUserInput.EnableUserInput();
    }

    public virtual IEnumerator StartGame()
    {
        // Faster pulsing for the selection prompt: it toggles every 0.1 s instead of every 1/3 s.
        pulsateSpeed = 10f;
        animTelon.Play("CloseCurtain");
        audioAudio.PlayOneShot(audioList.audioClips[1], 0.7f);
        // The curtain is closed while the text and animation change during this second.
        yield return new WaitForSeconds(1f);
        audioAudio.clip = audioList.selectClip;
        audioAudio.Play();
        animTelon.Play("OpenCurtain");
        textJUGAR.text = "SELECIONA TU PELEADOR";
        animIntro.Play("VsIntro");
        introAction = new VoidAction(ChoiceCharacter);
        textJUGAR.enabled = true;
    }

    public virtual void ShowText()
    {
        // Truncating time multiplied by speed and taking the lowest bit alternates 0 and 1.
        // Example: at speed 3 and time 1.5, 4.5 becomes 4, so the bit is 0 and the text is shown.
        int i = (int)(Time.time * pulsateSpeed);
        i &= 1;
        if (i == 1)
            textJUGAR.enabled = false;
        else
            textJUGAR.enabled = true;
        if (Input.anyKeyDown && !startgame)
        {
            StartCoroutine_Auto(StartGame());
            // Prevents later key presses from starting another StartGame.
            startgame = true;
        }
    }

    public virtual IEnumerator OpenScene()
    {
        audioAudio.PlayOneShot(audioList.curtainClip, 0.7f);
        // Opens the curtain at 0.3 speed. Normal speed is restored after 2 s.
        animTelon.speed = 0.3f;
        animTelon.Play("OpenCurtain");
        yield return new WaitForSeconds(2f);
        animTelon.speed = 1f;
        introAction = new VoidAction(ShowText);
        textJUGAR.text = "JUGAR";
    }

    public virtual IEnumerator CloseScene()
    {
        animTelon.Play("CloseCurtain");
        yield return new WaitForSeconds(1.5f);
        ChangeScene("Maduro Vs Uribe");
    }

    public virtual IEnumerator ExitGame()
    {
        animTelon.Play("CloseCurtain");
        // Lerp clamps its t to 1, so once a second has passed this sets full volume.
        audioAudio.volume = Mathf.Lerp(0f, 1f, Time.time);
        yield return new WaitForSeconds(1.5f);
        Application.Quit();
    }

    public virtual void ChangeScene(string scene)
    {
        Application.LoadLevelAsync(scene);
    }

    public virtual void NOP()
    {
    }

    public virtual void Main()
    {
    }
}
