/*
 * Plays the game through Program with the same commands a player types and checks the printed
 * transcript or the objects left behind. Play sends Console output to a fresh StringWriter,
 * restarts Program and runs its commands. Then runs more commands against the same writer and
 * returns everything printed since the last Play. Fight reaches the fight scene as Maduro before
 * going on. At, Moves and Count read the transcript, and Get finds a component by object path. The
 * tests share static state (the writer, Console, GamePlay.pausa and Intro's flags), so the
 * assembly attribute turns off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the start (Program) with the commands a player types, and reads what it printed or the objects it changed.
public class GameTests
{
    /// <summary>
    /// Replaced by each Play, so At and Count only ever see text printed since the latest Play.
    /// </summary>
    static StringWriter output;

    static string Play(params string[] commands)
    {
        output = new StringWriter();
        Console.SetOut(output);
        // Program.Start does not clear this static flag, so a test that ended paused would
        // otherwise start the next fight paused.
        GamePlay.pausa = false;
        Program.Start();
        return Then(commands);
    }

    static string Then(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
        return output.ToString();
    }

    // From the title to the fight, as Maduro.
    static string Fight(params string[] commands)
    {
        // The waits fit the timings checked below: the title prompt appears 2 to 2.1 s in, select
        // sounds 1 to 1.1 s after the curtain closes, and the fight loads 1.5 to 1.6 s after the
        // pick.
        Play("wait 2.1", "DownArrow", "wait 1.1", "LeftArrow", "wait 1.6");
        return Then(commands);
    }

    // The clock of the first line printed that holds the text.
    static float At(string text)
    {
        // Takes the text between the first character and the first ']' as the clock, so a line
        // such as "[2.04] Play select" gives 2.04; First throws if no line holds the text.
        string line = output.ToString().Split('\n').First(l => l.Contains(text));
        return float.Parse(line.Substring(1, line.IndexOf(']') - 1));
    }

    static string[] Moves(string printed, string fighter)
    {
        // Keeps lines naming the fighter's animation and takes their last word, so "Player:
        // Animation GUp" gives GUp.
        return printed.Split('\n').Where(l => l.Contains(fighter + ": Animation ")).Select(l => l.Split(' ').Last()).ToArray();
    }

    static int Count(string printed, string text)
    {
        // Splitting on the text gives one more piece than it has matches: "a b a" split on "a"
        // gives 3 pieces, so a count of 2.
        return printed.Split(text).Length - 1;
    }

    static T Get<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    [Fact]
    public void TitleOpens()
    {
        string o = Play("wait 2.5");
        Assert.Contains("Fade: hidden", o);
        Assert.Contains("Audio Source: PlayOneShot curtain", o);
        Assert.Contains("Telones: Animator speed 0.3", o);
        Assert.InRange(At("Play Game: text \"JUGAR\""), 2f, 2.1f);
        GUIText text = Get<GUIText>("Texto/Play Game");
        bool shown = text.enabled;
        // The prompt must have blinked an odd number of times in the next 0.34 s.
        Then("wait 0.34");
        Assert.NotEqual(shown, text.enabled);
    }

    [Fact]
    public void TouchStartsTheGame()
    {
        string o = Play("wait 2.1", "touch 400 300", "wait 1.1");
        Assert.InRange(At("Play select") - At("PlayOneShot curtain close"), 1f, 1.1f);
        Assert.Contains("Play Game: text \"SELECIONA TU PELEADOR\"", o);
        Assert.Contains("Intro: Animation VsIntro", o);
    }

    [Fact]
    public void KeyPicksMaduro()
    {
        string o = Fight();
        Assert.True(Intro.maduro);
        Assert.Contains("Maduro: localScale (1.1, 1.1, 0)", o);
        // The fight scene loads 1.5 to 1.6 s after the pick voice.
        Assert.InRange(At("scene Maduro Vs Uribe") - At("PlayOneShot maduro1"), 1.5f, 1.6f);
    }

    [Fact]
    public void TouchHeldEnlargesThenPicks()
    {
        Play("wait 2.1", "DownArrow", "wait 1.1", "touch 100 300 0.5");
        // A held touch on the left first enlarges Maduro, and only later plays his voice.
        Assert.True(At("Maduro: localScale (1.1, 1.1, 0)") < At("PlayOneShot maduro1"));
        Assert.True(Intro.maduro);
    }

    [Fact]
    public void EscapeQuitsTheTitle()
    {
        Play("wait 2.1", "Escape", "wait 1.6");
        Assert.True(Application.quit);
        // The game quits 1.5 to 1.6 s after the curtain starts closing.
        Assert.InRange(At("quit") - At("Telones: Animator CloseCurtain"), 1.5f, 1.6f);
    }

    [Fact]
    public void FightOpensForTheChoice()
    {
        string o = Fight("RightArrow", "wait 2.2");
        Assert.Equal("(2, -3, 0)", GameObject.FindGameObjectWithTag("Player").transform.position.ToString());
        Assert.Equal("(-2, -3, 0)", GameObject.FindGameObjectWithTag("Enemy").transform.position.ToString());
        Assert.Equal("Maduro", Get<Renderer>("Player/Quads/quadHead").material.name);
        Assert.Equal("Uribe", Get<Renderer>("Enemy/Quads/quadBody").material.name);
        Assert.Equal("(-0.8, 1, 1)", GameObject.Find("UribebarraDeVida").transform.localScale.ToString());
        Assert.Contains("Win: hidden", o);
        Assert.Contains("Lose: hidden", o);
        Assert.Contains("Menu Pausa: Animation ClosedPausa", o);
        Assert.Contains("Audio Source: Play fighting", o);
        // The enemy starts animating 2 to 2.1 s after the fight loads.
        Assert.InRange(At("Enemy: Animation") - At("scene Maduro Vs Uribe"), 2f, 2.1f);

        // A second play that picks with RightArrow puts Uribe on the player and moves Maduro's bar
        // to the other side.
        Play("wait 2.1", "DownArrow", "wait 1.1", "RightArrow", "wait 1.6");
        Assert.Equal("Uribe", Get<Renderer>("Player/Quads/quadBody").material.name);
        Assert.Equal("(11.2, 0, 0)", GameObject.Find("MadurobarraDeVida").transform.position.ToString());
        Assert.Equal("(-0.8, 1, 1)", GameObject.Find("MadurobarraDeVida").transform.localScale.ToString());
    }

    [Fact]
    public void RandomVoicesPlay()
    {
        Fight("wait 10.5");
        Assert.InRange(At("RandomAudio: Play random") - At("scene Maduro Vs Uribe"), 5f, 10.1f);
    }

    [Fact]
    public void KeysGuardAndPunch()
    {
        // As Maduro, a held UpArrow or LeftArrow guards high or low and returns to Idle on
        // release, while DownArrow and RightArrow punch low and high.
        string o = Fight("UpArrow 0.5", "LeftArrow 0.5", "DownArrow", "RightArrow");
        Assert.Equal(new[] { "GUp", "Idle", "GDown", "Idle", "ADown", "AUp" }, Moves(o, "Player"));
    }

    [Fact]
    public void TouchesGuardAndPunch()
    {
        string o = Fight("touch 400 500 1.5", "touch 400 100 1.5", "touch 400 500", "touch 400 100", "cancel 400 500 1.5");
        // A touch held 1.5 s guards at its height and returns to Idle, a quick tap punches at its
        // height, and a cancelled held touch ends like a lifted one.
        Assert.Equal(new[] { "GUp", "Idle", "GDown", "Idle", "AUp", "Idle", "ADown", "GUp", "Idle" }, Moves(o, "Player"));
    }

    [Fact]
    public void UnguardedPunchHits()
    {
        Play("wait 2.1", "DownArrow", "wait 1.1", "RightArrow", "wait 1.6", "wait 2.1");
        // The enemy is set to Idle so that the next punch is not blocked.
        Get<BrutalidadArtificial>("PlayerEnemy").Move(1, "Idle");
        Assert.Contains("Audio Source: PlayOneShot hit", Then("RightArrow"));
        // One hit takes 0.08 off the enemy's bar, from -0.8 to -0.72.
        Assert.Equal(-0.72f, GameObject.Find("MadurobarraDeVida").transform.localScale.x, 3);
        // Over 5 s the enemy must play more than one distinct animation.
        Assert.True(Moves(Then("wait 5"), "Enemy").Distinct().Count() > 1);
    }

    [Fact]
    public void BlockedOnlyAtItsHeight()
    {
        Fight("wait 2.1");
        BrutalidadArtificial brutalidad = Get<BrutalidadArtificial>("PlayerEnemy");
        Transform barra = GameObject.Find("MadurobarraDeVida").transform;
        brutalidad.GUp();
        // With the high guard up, a high punch leaves the bar unchanged; a low one takes 0.08 off
        // it.
        brutalidad.Move(1, "AUp");
        float vida = barra.localScale.x;
        Then("wait 0.02");
        Assert.Equal(vida, barra.localScale.x);
        brutalidad.Move(1, "ADown");
        Then("wait 0.02");
        Assert.Equal(vida - 0.08f, barra.localScale.x, 3);
    }

    [Fact]
    public void KnockOutWinsOnce()
    {
        Fight("wait 2.1");
        BrutalidadArtificial brutalidad = Get<BrutalidadArtificial>("PlayerEnemy");
        // Ten unblocked punches of 0.08 each empty the enemy's 0.8 bar and end the fight in a win.
        for (int i = 0; i < 10; i++)
        {
            brutalidad.Move(1, "Idle");
            Then("RightArrow");
        }
        string o = Then("UpArrow");
        Assert.Contains("Win: shown", o);
        Assert.Contains("Audio Source: Stop", o);
        // Once the fight is won, UpArrow no longer raises the player's guard.
        Assert.DoesNotContain("Player: Animation GUp", o);
        Transform barra = GameObject.Find("MadurobarraDeVida").transform;
        float vida = barra.localScale.x;
        brutalidad.Move(1, "AUp");
        o = Then("wait 3");
        // After the win, an enemy punch no longer lowers the player's bar.
        Assert.Equal(vida, barra.localScale.x);
        Assert.Equal(1, Count(o, "PlayOneShot win"));
        // The win sound plays only once, 3 to 3.1 s after Win is shown.
        Assert.InRange(At("PlayOneShot win") - At("Win: shown"), 3f, 3.1f);
        Assert.Contains("PlayOneShot maduro0", o);
        Assert.Contains("Menu Again: Animation OpenAgain", o);
    }

    [Fact]
    public void KnockedOutLoses()
    {
        Fight("wait 2.1");
        // Ten high punches from the enemy at an unguarded player empty the player's bar, so the
        // player loses.
        for (int i = 0; i < 10; i++)
        {
            Get<BrutalidadArtificial>("PlayerEnemy").Move(1, "AUp");
            Then("wait 0.02");
        }
        string o = Then("wait 3.1");
        Assert.Contains("Lose: shown", o);
        Assert.Contains("PlayOneShot uribe2", o);
        Assert.Contains("PlayOneShot lose", o);
        Assert.Contains("Menu Again: Animation OpenAgain", o);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        string o = Fight("wait 2.1", "Escape", "wait 1.5");
        Assert.True(GamePlay.pausa);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Audio Source: volume 0.5", o);
        // While paused, the clock is stopped, the music plays at half volume, every enemy
        // animation state has speed 0 and an enemy punch does no harm.
        Assert.All(Get<Animation>("Enemy").Cast<AnimationState>(), s => Assert.Equal(0, s.speed));
        Transform barra = GameObject.Find("MadurobarraDeVida").transform;
        float vida = barra.localScale.x;
        Get<BrutalidadArtificial>("PlayerEnemy").Move(1, "AUp");
        Then("wait 0.1");
        Assert.Equal(vida, barra.localScale.x);

        // A second Escape closes the pause menu and puts the time scale, volume and animation
        // speeds back to 1.
        o = Then("Escape", "wait 1.1");
        Assert.False(GamePlay.pausa);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Menu Pausa: Animation ClosePausa", o);
        Assert.Contains("Audio Source: volume 1", o);
        Assert.All(Get<Animation>("Enemy").Cast<AnimationState>(), s => Assert.Equal(1, s.speed));
    }

    [Fact]
    public void TouchThresholdsInTheFight()
    {
        // A 0.7 s hold and these three drags leave the player only in Idle and do not pause; only
        // the full drag down from y 590 pauses, and the drag back up resumes.
        string o = Fight("touch 400 500 0.7", "drag 400 590 400 400", "drag 400 500 400 100", "drag 400 100 400 590");
        Assert.Equal(new[] { "Idle" }, Moves(o, "Player").Distinct());
        Assert.False(GamePlay.pausa);
        Then("drag 400 590 400 100", "wait 1.1");
        Assert.Equal(0, Time.timeScale);
        Then("drag 400 100 400 590", "wait 1.1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TouchThresholdsOnTheTitle()
    {
        // A tap, a cancel and a 30-point drag on the left pick no fighter, yet a 10-point drag on
        // the right picks Uribe.
        Play("wait 2.1", "DownArrow", "wait 1.1", "touch 400 300", "cancel 400 300", "drag 100 300 130 300");
        Assert.False(Intro.maduro || Intro.uribe);
        Then("drag 700 300 710 300");
        Assert.True(Intro.uribe);
    }

    [Fact]
    public void AgainMenuButtons()
    {
        // Each send calls the GamePlay method of that name; ReloadScene loads the fight a second
        // time, and ExitGame quits.
        string o = Fight("send GamePlay OpenAgain", "send GamePlay OpenedAgain", "send GamePlay CloseAgain", "send GamePlay ClosedAgain",
            "send GamePlay ReloadScene", "wait 1.6", "send GamePlay ExitGame", "wait 1.6");
        foreach (string animation in new[] { "OpenAgain", "OpenedAgain", "CloseAgain", "ClosedAgain" })
            Assert.Contains("Menu Again: Animation " + animation, o);
        Assert.Equal(2, Count(o, "scene Maduro Vs Uribe"));
        Assert.True(Application.quit);
        // Fight starts a new play, so the two Intro scenes counted are the first title and the one
        // CloseScene loads.
        o = Fight("send GamePlay CloseScene", "wait 1.6");
        Assert.Equal(2, Count(o, "scene Intro"));
    }

    [Fact]
    public void HeadFollowsBody()
    {
        Fight();
        GameObject.Find("Player/Quads/quadBody").transform.position = new Vector3(1, 2, 3);
        Then("wait 0.02");
        // After one 0.02 s wait the head takes the body's position, 0.1 nearer in z: body (1, 2,
        // 3) gives head (1, 2, 2.9).
        Assert.Equal("(1, 2, 2.9)", GameObject.Find("Player/Quads/quadHead").transform.position.ToString());
    }

    [Fact]
    public void EndSceneFadesToTheTitle()
    {
        // The length printed so far, so the checks below only look at text from after this point.
        int start = Fight("wait 2").Length;
        // EndScene is sent 110 times, each followed by a 0.02 s wait, until the fade is shown and
        // the title scene loads.
        string o = Then(Enumerable.Repeat(new[] { "send Fade EndScene", "wait 0.02" }, 110).SelectMany(c => c).ToArray());
        Assert.Contains("Fade: shown", o.Substring(start));
        Assert.Contains("scene Intro", o.Substring(start));
    }
}
