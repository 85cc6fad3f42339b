/*
 * Runs one fight round. Awake caches scene objects by name, path or tag. Start places the two
 * fighters, hides the win and lose marks, applies skins and health-bar layout from the Intro
 * flags, then opens the curtain and starts the AI two seconds later. Update calls whatever
 * gameAction holds: RandomClip during the fight and NOP once Win or Lose has run. GetUserInput
 * starts Pausa and reads the static pausa flag, and each scene change waits for the
 * curtain-closing animation before loading.
 */
using UnityEngine;
		
[System.Serializable]
public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Static so GetUserInput can read the pause state without a reference; only Pausa flips it,
    /// and only while the pause-menu animation is idle.
    /// </summary>
    [System.NonSerialized]
    public static bool pausa;
	public Material mMaduro;
	public Material mUribe;
    private GameObject playerObject;
    private GameObject enemyObject;
    private GameObject player;
    private GameObject enemy;
    private GameObject playerH;
    private GameObject enemyH;
    private GameObject barraU;
    private GameObject barraM;
    private GameObject objectAudio;
    private AudioSource audioAudio;
    private AudioList audioList;
    private GameObject objectRandom;
    private AudioSource audioRandom;
    private RandomAudioPlayer randomAudio;
    private GameObject objectBattleCamp;
    private Animator animBattleCamp;
    private GameObject objectTelon;
    private Animator animTelon;
    private GameObject objectPausa;
    private Animation animPausa;
    private GameObject objectAgain;
    private Animation animAgain;
    private Animation animPlayer;
    private Animation animEnemy;
    private GameObject objectListener;
    private AudioListener audioListener;
    private GetUserInput getUserInput;
    private BrutalidadArtificial brutalidad;
    private Renderer lose;
    private Renderer win;
    /// <summary>
    /// Per-frame callback run by Update; Start sets it to RandomClip, and Win or Lose replace it
    /// with NOP for the rest of the scene.
    /// </summary>
    private System.Action gameAction;
    /// <summary>
    /// GameObject.Find returns null when no active object matches, so a renamed or inactive object
    /// makes the GetComponent calls below throw and leaves later methods without their references.
    /// </summary>
    public virtual void  Awake()
    {
		brutalidad = GameObject.Find("PlayerEnemy").GetComponent<BrutalidadArtificial>();
		win = GameObject.Find("Menu Again/WinOrLose/Win").GetComponent<Renderer>();
		lose = GameObject.Find("Menu Again/WinOrLose/Lose").GetComponent<Renderer>();
		getUserInput = GameObject.Find("Get User Input").GetComponent<GetUserInput>();
        objectRandom = GameObject.Find("RandomAudio");
        playerObject = GameObject.FindGameObjectWithTag("Player");
        enemyObject = GameObject.FindGameObjectWithTag("Enemy");
        objectTelon = GameObject.Find("Telones");
        objectPausa = GameObject.Find("Menu Pausa");
        objectAgain = GameObject.Find("Menu Again");
        objectAudio = GameObject.Find("Audio Source");
        objectBattleCamp = GameObject.Find("Battle Camp");
        player = GameObject.Find("Player/Quads/quadBody");
        playerH = GameObject.Find("Player/Quads/quadHead");
		barraU = GameObject.Find("UribebarraDeVida");
		barraM = GameObject.Find("MadurobarraDeVida");
        enemy = GameObject.Find("Enemy/Quads/quadBody");
        enemyH = GameObject.Find("Enemy/Quads/quadHead");
        objectListener = GameObject.Find("ScreenCamera");
        audioRandom = objectRandom.GetComponent<AudioSource>();
        randomAudio = objectRandom.GetComponent<RandomAudioPlayer>();
        audioList = objectAudio.GetComponent<AudioList>();
        audioAudio = objectAudio.GetComponent<AudioSource>();
        audioListener = objectListener.GetComponent<AudioListener>();
        animAgain = objectAgain.GetComponent<Animation>();
        animPausa = objectPausa.GetComponent<Animation>();
        animPlayer = playerObject.GetComponent<Animation>();
        animEnemy = enemyObject.GetComponent<Animation>();
        animTelon = objectTelon.GetComponent<Animator>();
        animBattleCamp = objectBattleCamp.GetComponent<Animator>();
    }
    public virtual void  Start()
    {
        playerObject.transform.position = new Vector2(2, -3);
        enemyObject.transform.position = new Vector2(-2, -3);
		win.enabled = false;
		lose.enabled = false;
        // Halts the AI during the opening so it stays idle until OpenScene restarts it two seconds
        // in.
        brutalidad.StopBrutality();
        SelectCharacter();
        StartCoroutine(OpenScene());
        gameAction = RandomClip;
    }
    public virtual void  Update()
    {
        gameAction();
    }
    public virtual System.Collections.IEnumerator  OpenScene()
    {
        animPausa.Play("ClosedPausa");
        animTelon.Play("OpenCurtain");
        audioAudio.clip = audioList.fightingClip;
        audioAudio.Play();
        // The two-second wait lets the curtain open before the AI starts fighting.
        yield return new WaitForSeconds(2);
        brutalidad.StartBrutality();
    }
    public virtual void  RandomClip()
    {
        randomAudio.PlayRandomAudio();
    }
    /// <summary>
    /// Shows the win mark and cuts input and both audio sources at once. After three seconds it
    /// stops the AI, plays a character line chosen by the Intro flags plus audioClips[2], and opens
    /// the Again menu.
    /// </summary>
    public virtual System.Collections.IEnumerator  Win()
    {
        win.enabled = true;
        getUserInput.DisableUserInput();
        audioAudio.Stop();
        audioRandom.Stop();
        yield return new WaitForSeconds(3);
        brutalidad.StopBrutality();
        if (Intro.maduro)
        {
            audioAudio.PlayOneShot(audioList.maduroClips[Random.Range(0, 1)], 0.7f);
        }
        else if (Intro.uribe)
        {
            audioAudio.PlayOneShot(audioList.uribeClips[0], 0.7f);
        }
        audioAudio.PlayOneShot(audioList.audioClips[2], 0.7f);
        OpenAgain();
        // With NOP in place Update no longer calls RandomClip, so no random clip starts after the
        // result.
        gameAction = NOP;
    }
    /// <summary>
    /// Mirrors Win with the other character's clip and audioClips[3]; here user input is disabled
    /// only after the three-second wait.
    /// </summary>
    public virtual System.Collections.IEnumerator  Lose()
    {
        lose.enabled = true;
        audioAudio.Stop();
        audioRandom.Stop();
        yield return new WaitForSeconds(3);
        brutalidad.StopBrutality();
        if (Intro.maduro)
        {
            audioAudio.PlayOneShot(audioList.uribeClips[2], 0.7f);
        }
        else if (Intro.uribe)
        {
            audioAudio.PlayOneShot(audioList.maduroClips[4], 0.7f);
        }
        getUserInput.DisableUserInput();
        audioAudio.PlayOneShot(audioList.audioClips[3], 0.7f);
        OpenAgain();
        gameAction = NOP;
    }
    /// <summary>
    /// The flag flips only when the pause-menu animation is idle, so a request made mid-animation
    /// replays the current branch instead of toggling.
    /// </summary>
    public virtual System.Collections.IEnumerator  Pausa()
    {
        if (!animPausa.isPlaying)
        {
            pausa = !pausa;
        }
        if (pausa)
        {
            animPausa.CrossFade("OpenPausa");
            audioAudio.volume = Mathf.Lerp(1, 0.5f, Time.time);
            brutalidad.StopBrutality();
            // Freezes the enemy's animations by zeroing each state's speed; the resume branch sets
            // them back to 1.
            foreach (AnimationState state in animEnemy)
            {
                state.speed = 0;
            }
            // WaitForSeconds runs on scaled time, so the menu finishes opening before timeScale
            // drops to 0; setting it first would leave this wait stuck.
            yield return new WaitForSeconds(animPausa["OpenPausa"].length);
            Time.timeScale = 0;
        }
        else
        {
            // Restored before the wait for the same reason: with timeScale at 0 the close wait
            // would never finish.
            Time.timeScale = 1;
            animPausa.CrossFade("ClosePausa");
            yield return new WaitForSeconds(animPausa["ClosePausa"].length);
            brutalidad.StartBrutality();
            audioAudio.volume = Mathf.Lerp(0.5f, 1, Time.time);
            foreach (AnimationState state in animEnemy)
            {
                state.speed = 1;
            }
        }
    }
    public virtual System.Collections.IEnumerator  ReloadScene()
    {
        animTelon.Play("CloseCurtain");
        Debug.Log("cargando");
        brutalidad.StopBrutality();
        yield return new WaitForSeconds(1.5f);
        // Reloads the fight scene after the 1.5-second curtain close; CloseScene does the same but
        // also stops the music and loads Intro.
        ChangeScene("Maduro Vs Uribe");
    }
    public virtual System.Collections.IEnumerator  CloseScene()
    {
        animTelon.Play("CloseCurtain");
        Debug.Log("cargando");
        brutalidad.StopBrutality();
        audioAudio.Stop();
        yield return new WaitForSeconds(1.5f);
        ChangeScene("Intro");
    }
    public virtual void  OpenAgain()
    {
        animAgain.Play("OpenAgain");
    }
    public virtual void  OpenedAgain()
    {
        animAgain.Play("OpenedAgain");
    }
    public virtual void  CloseAgain()
    {
        // Queued, so the close animation starts after whatever the Again menu is playing instead
        // of cutting it off.
        animAgain.CrossFadeQueued("CloseAgain");
    }
    public virtual void  ClosedAgain()
    {
        animAgain.Play("ClosedAgain");
    }
    public virtual void  ChangeScene(string scene)
    {
        Application.LoadLevelAsync(scene);
    }
    /// <summary>
    /// Sets skins and health-bar layout from the Intro flags. In the first case barraU sits at x =
    /// 3.21 with x scale -0.8 (mirrored) and barraM at x = -3.2. In the second they swap sides to
    /// -11.21 and 11.2, with the mirroring reversed. Only x components change; if both flags are
    /// set the second block wins, and if neither is set nothing changes.
    /// </summary>
    public virtual void  SelectCharacter()
    {
        if (Intro.maduro)
        {
            player.GetComponent<Renderer>().material = mMaduro;
            playerH.GetComponent<Renderer>().material = mMaduro;
            enemy.GetComponent<Renderer>().material = mUribe;
            enemyH.GetComponent<Renderer>().material = mUribe;
			// A transform's localPosition and localScale are struct copies, so each vector is
			// read, edited and written back.
			Vector3 posBarra = barraU.transform.localPosition;
            posBarra.x = 3.21f;
			barraU.transform.localPosition = posBarra;
			Vector3 posBarra2 = barraM.transform.localPosition;
            posBarra2.x = -3.2f;
			barraM.transform.localPosition = posBarra2;
			Vector3 scaleBarra = barraU.transform.localScale;
            scaleBarra.x = -0.8f;
			barraU.transform.localScale = scaleBarra;
			Vector3 scaleBarra2 = barraM.transform.localScale;
            scaleBarra2.x = 0.8f;
			barraM.transform.localScale = scaleBarra2;
        }
        if (Intro.uribe)
        {
            player.GetComponent<Renderer>().material = mUribe;
            playerH.GetComponent<Renderer>().material = mUribe;
            enemy.GetComponent<Renderer>().material = mMaduro;
            enemyH.GetComponent<Renderer>().material = mMaduro;
			Vector3 posBarra = barraU.transform.localPosition;
            posBarra.x = -11.21f;
			barraU.transform.localPosition = posBarra;
			Vector3 posBarra2 = barraM.transform.localPosition;
            posBarra2.x = 11.2f;
			barraM.transform.localPosition = posBarra2;
			Vector3 scaleBarra = barraU.transform.localScale;
            scaleBarra.x = 0.8f;
			barraU.transform.localScale = scaleBarra;
			Vector3 scaleBarra2 = barraM.transform.localScale;
            scaleBarra2.x = -0.8f;
			barraM.transform.localScale = scaleBarra2;
        }
    }
    public virtual System.Collections.IEnumerator  ExitGame()
    {
        animTelon.Play("CloseCurtain");
        audioAudio.volume = Mathf.Lerp(0, 1, Time.time);
        yield return new WaitForSeconds(1.5f);
        Application.Quit();
    }
    /// <summary>
    /// Empty action assigned to gameAction after a result, so Update keeps running without side
    /// effects.
    /// </summary>
    public virtual void  NOP (){}
    public virtual void  Main (){}
}
