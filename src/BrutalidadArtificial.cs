/*
 * Runs a two-fighter fight once StartBrutality switches the per-frame delegate from NOP to
 * Brutality, until StopBrutality switches it back. Each frame, Brutality settles the player's
 * pending punch and then the enemy's through Blow, and at random intervals gives the enemy a
 * random move. Player input and enemy picks both go through Move, which records a guard or a punch
 * height. Awake must run first, since it gathers the animations, punches, bars and audio by object
 * name.
 */
using UnityEngine;

// The fight itself: the player's moves, the enemy's at random, and the blows between them.
[System.Serializable]
public class BrutalidadArtificial : MonoBehaviour
{
    // In each array the player is 0 and the enemy 1.
    private string[] movimientos;
    /// <summary>
    /// Starts as Idle, which never equals a "G"-prefixed height, so an idle fighter never blocks.
    /// </summary>
    private string[] guardias;
    private string[] alturas;
    private int[] vidas;
    private Animation[] animaciones;
    private Punch[] golpes;
    private Transform[] barras;
    private float proximoMovimiento;
    private GamePlay gamePlay;
    private AudioSource audioAudio;
    private AudioList audioList;
    private System.Action brutalAction;
    public BrutalidadArtificial()
    {
        // The enemy draws uniformly from these, so two in five of its moves are punches.
        movimientos = new string[]{"GUp", "GDown", "Idle", "AUp", "ADown"};
        guardias = new string[]{"Idle", "Idle"};
        alturas = new string[2];
        vidas = new int[]{10, 10};
        // Until StartBrutality runs, Update calls NOP and the fight does nothing.
        brutalAction = NOP;
    }
    public virtual void  Awake()
    {
        GameObject playerObject = GameObject.Find("Player");
        GameObject enemyObject = GameObject.Find("Enemy");
        GameObject objectAudio = GameObject.Find("Audio Source");
        Transform barraM = GameObject.Find("MadurobarraDeVida").transform;
        Transform barraU = GameObject.Find("UribebarraDeVida").transform;
        animaciones = new Animation[]{playerObject.GetComponent<Animation>(), enemyObject.GetComponent<Animation>()};
        golpes = new Punch[]{playerObject.GetComponent<Punch>(), enemyObject.GetComponent<Punch>()};
        // Orders the bars by fighter, so with Intro.uribe the player's bar is UribebarraDeVida.
        barras = Intro.uribe ? new Transform[]{barraU, barraM} : new Transform[]{barraM, barraU};
        gamePlay = GameObject.Find("GamePlay").GetComponent<GamePlay>();
        audioAudio = objectAudio.GetComponent<AudioSource>();
        audioList = objectAudio.GetComponent<AudioList>();
    }
    public virtual void  Update()
    {
        brutalAction();
    }
    public virtual void  StartBrutality()
    {
        golpes[0].ResetPunch();
        golpes[1].ResetPunch();
        brutalAction = Brutality;
    }
    public virtual void  StopBrutality()
    {
        brutalAction = NOP;
    }
    public virtual void  Brutality()
    {
        // The player's blow is settled first; if it takes the enemy to 0, the enemy's Blow in the
        // same frame returns early.
        Blow(0);
        Blow(1);
        if (Time.time >= proximoMovimiento)
        {
            // Integer Range excludes its top, giving indexes 0 to 4; proximoMovimiento starts at
            // 0, so the enemy moves on the first fighting frame.
            Move(1, movimientos[Random.Range(0, movimientos.Length)]);
            proximoMovimiento = Time.time + Random.Range(0.5f, 1.5f);
        }
    }
    public virtual void  GUp()
    {
        Move(0, "GUp");
    }
    public virtual void  GDown()
    {
        Move(0, "GDown");
    }
    public virtual void  Idle()
    {
        Move(0, "Idle");
    }
    public virtual void  AUp()
    {
        Move(0, "AUp");
    }
    public virtual void  ADown()
    {
        Move(0, "ADown");
    }
    // A guard ("GUp", "GDown", "Idle") stays until the next one; a punch ("AUp", "ADown") is resolved by Blow.
    public virtual void  Move(int fighter, string movimiento)
    {
        animaciones[fighter].Play(movimiento);
        if (movimiento[0] == 'A')
        {
            alturas[fighter] = movimiento;
            golpes[fighter].SetPunch();
        }
        else
        {
            guardias[fighter] = movimiento;
        }
    }
    // The punch the fighter threw, if any, against the other's guard: a guard at its height blocks it.
    public virtual void  Blow(int fighter)
    {
        int otro = 1 - fighter;
        if (!golpes[fighter].GetPunch() || vidas[0] == 0 || vidas[1] == 0)
            return;
        golpes[fighter].ResetPunch();
        // ResetPunch runs before this test, so a blocked punch is spent too; for example, "ADown"
        // gives "GDown", and only that guard blocks it.
        if (guardias[otro] == "G" + alturas[fighter].Substring(1))
            return;
        vidas[otro]--;
        audioAudio.PlayOneShot(audioList.audioClips[0], 0.7f);
        Vector3 escala = barras[otro].localScale;
        // Keeps the sign of the bar's scale and scales 0.8 by the life left: 7 lives give ±0.56,
        // and 0 gives 0.
        escala.x = (escala.x < 0 ? -0.8f : 0.8f) * vidas[otro] / 10;
        barras[otro].localScale = escala;
        // Once a life is 0, the check above stops all further blows; the enemy's loss starts Win,
        // and the player's starts Lose, as coroutines on GamePlay.
        if (vidas[otro] == 0)
            gamePlay.StartCoroutine(otro == 1 ? gamePlay.Win() : gamePlay.Lose());
    }
    public virtual void  NOP (){}
    public virtual void  Main (){}
}
