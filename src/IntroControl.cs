/*
 * Plays the timed story intro and then moves to the planet selector. Start launches the Story
 * coroutine, which changes the caption text, fires Show and Hide triggers on animators, and moves
 * the camera between scene positions while the caption is hidden. Its last step calls Next, which
 * reports how long the intro took and loads the next scene. A second copy removes its own
 * component in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class IntroControl : MonoBehaviour {
    private const string show = "Show";
    private const string hide = "Hide";

    /// <summary>
    /// Real time at Awake; Next subtracts it to report the intro's length without being affected by
    /// timeScale.
    /// </summary>
    private float iniTime;
    private static IntroControl instance;
    public GameObject storyText;
    public GameObject mainCamera;
    public List<string> script;
    public Vector3 scene1;
    public Vector3 scene2;
    public Vector3 scene3;
    public Vector3 scene4;
    public Vector3 scene5;
    public GameObject metal;
    public GameObject quartz;
    public GameObject energy;
    public GameObject logo;
    private int curIndex;

    public static IntroControl Instance{
        get{ return instance; }
    }

    void Awake () {
        if (instance != null){
            Debug.Log("No puede haber dos Control");
            Destroy(this);
        }
        else{
            instance = this;
        }
        iniTime = Time.realtimeSinceStartup;
    }

    void Start(){
        StartCoroutine(Story());
    }

    /// <summary>
    /// The elapsed seconds are sent as a design event, followed by a funnel step, before the scene
    /// loads.
    /// </summary>
    public void Next(){
        float timeUsed = Time.realtimeSinceStartup - iniTime;
        GA.API.Design.NewEvent("Intro", timeUsed);
        GA.API.Design.NewEvent("Funnel:Story");
        Application.LoadLevel("PlanetSelector");
    }

    public IEnumerator NextLine(float waitTime){
        yield return new WaitForSeconds(waitTime);
        yield return new WaitForSeconds(0.5f);
        curIndex++;
    }

    /// <summary>
    /// Each caption follows the same beat: set the text, Show, wait, Hide, then wait for the hide
    /// before the next text or camera move. The waits add up to 31 seconds of scaled game time
    /// before Next.
    /// </summary>
    public IEnumerator Story (){
        Animator textAnimator = storyText.GetComponent<Animator>();
        Text textLabel = storyText.GetComponent<Text>();
        yield return new WaitForSeconds(2);
        textLabel.text = "We need resources";
        textAnimator.SetTrigger(show);
        yield return new WaitForSeconds(2f);
        textAnimator.SetTrigger(hide);
        yield return new WaitForSeconds(1f);
        mainCamera.transform.position = scene3;
        metal.GetComponent<Animator>().SetTrigger(show);
        yield return new WaitForSeconds(1f);
        quartz.GetComponent<Animator>().SetTrigger(show);
        yield return new WaitForSeconds(1f);
        textLabel.text = "and most importantly...";
        textAnimator.SetTrigger(show);
        yield return new WaitForSeconds(1f);
        energy.GetComponent<Animator>().SetTrigger(show);
        // Energy appears as the caption hides, so all three resource icons are shown together for
        // two seconds before they hide.
        textAnimator.SetTrigger(hide);

        yield return new WaitForSeconds(2f);
        metal.GetComponent<Animator>().SetTrigger(hide);
        quartz.GetComponent<Animator>().SetTrigger(hide);
        energy.GetComponent<Animator>().SetTrigger(hide);
        yield return new WaitForSeconds(1f);
        mainCamera.transform.position = scene2;
        textLabel.text = "Your mission is to collect them from planets and meteors around the universe";
        textAnimator.SetTrigger(show);

        yield return new WaitForSeconds(5f);
        textAnimator.SetTrigger(hide);
        yield return new WaitForSeconds(2f);
        textLabel.text = "We need to finish what we started";
        textAnimator.SetTrigger(show);
        yield return new WaitForSeconds(2f);
        textAnimator.SetTrigger(hide);

        yield return new WaitForSeconds(1f);
        mainCamera.transform.position = scene4;
        textLabel.text = "We need to finish our home";
        textAnimator.SetTrigger(show);
        yield return new WaitForSeconds(2f);
        textAnimator.SetTrigger(hide);
        yield return new WaitForSeconds(1f);
        textLabel.text = "The Stargen";
        textAnimator.SetTrigger(show);
        yield return new WaitForSeconds(2f);
        textAnimator.SetTrigger(hide);
        yield return new WaitForSeconds(1f);
        textLabel.text = "Get ready for";
        textAnimator.SetTrigger(show);

        yield return new WaitForSeconds(1f);
        textAnimator.SetTrigger(hide);
        yield return new WaitForSeconds(1f);
        mainCamera.transform.position = scene5;
        logo.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(2f);
        Next();
    }
}
