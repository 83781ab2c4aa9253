/*
 * Runs the player vehicle's level events through its trigger and collision callbacks, and shares
 * state with the FreeModeGameManager and CraneAnima singletons. Checkpoints advance count and
 * reveal the next target, and stars add points. Staying in the end zone fills a parking bar that
 * completes the level, and hazards end the game. The midpoint freezes the vehicle and chains
 * FadeOnoff into CraneAnimation, a timed cutscene that gives control back when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraViewScript : MonoBehaviour
{
    [HideInInspector]
    public Transform camobject;
    public GameObject FinalScript;
    public GameObject SideCamre;
    public GameObject vehicleLuggage;
    public GameObject myposition, midpoint;
    [HideInInspector]
    public AudioSource sound;


    [HideInInspector]
    public int count;

    [HideInInspector]
    public GameObject tri;
    /// <summary>
    /// Number of star pickups whose one-second display is still running.
    /// </summary>
    int triShown;

    public bool timesetting;
    [HideInInspector]
    public int i;

    /// <summary>
    /// Set in Awake so that other scripts, such as ArrowLook, can read count; with several
    /// instances, the last one to wake wins.
    /// </summary>
    public static CameraViewScript instance;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {


    }


    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "EndPoint")
        {


            if (!FreeModeGameManager.instance.parkingimage.gameObject.activeSelf)
            {
                FreeModeGameManager.instance.parkingimage.gameObject.SetActive(true);
            }
            // The bar grows by 0.1 per second while the vehicle is inside, so filling it from 0 to
            // 1 takes about ten seconds of continuous stay.
            FreeModeGameManager.instance.parkingimage.fillAmount += Time.deltaTime * 0.1f;

            if (FreeModeGameManager.instance.parkingimage.fillAmount >= 1)
            {
                // Hiding the end point stops further trigger callbacks from it, so level
                // completion starts only once.
                other.gameObject.SetActive(false);
                FreeModeGameManager.instance.parkingimage.gameObject.SetActive(false);
                FreeModeGameManager.instance.parkingimage.fillAmount = 0;
                StartCoroutine(waitforlevelComplete());
            }

        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "EndPoint")
        {
            // Leaving the zone resets the bar, so the ten seconds must be spent in a single visit.
            FreeModeGameManager.instance.parkingimage.gameObject.SetActive(false);
            FreeModeGameManager.instance.parkingimage.fillAmount = 0;
        }

    }




    IEnumerator waitforseconds()

    {
        yield return new WaitForSeconds(5);





    }

    IEnumerator waitforlevelComplete()

    {
        yield return new WaitForSeconds(1);
        FreeModeGameManager.instance.LevelComplete();
        // The game pauses after LevelComplete; the one-second wait before it runs on scaled time,
        // so it needs timeScale above zero.
        Time.timeScale = 0f;

    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "CheckPoint")
        {

            // Hiding the checkpoint keeps it from being counted twice.
            other.gameObject.SetActive(false);

            FreeModeGameManager.instance.Loader.gameObject.transform.position = myposition.transform.position;



            count++;
            Debug.Log("Checkpoint" + count);
            // Example with three checkpoints: the third pass makes count 3, equal to Length, so
            // the finish is shown instead of indexing checkpoints[3].
            if (count == FreeModeGameManager.instance.checkpoints.Length)
            {
                FreeModeGameManager.instance.finishoint.SetActive(true);
            }
            else
            {

                FreeModeGameManager.instance.checkpoints[count].SetActive(true);

            }
        }
        if (other.gameObject.tag == "star")
        {
            sound.Play();
            // The star drops under physics and loses its tag, so touching it again scores nothing.
            other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            other.gameObject.tag = "Untagged";
            tri.SetActive(true);
            triShown++;

            FreeModeGameManager.instance.pointget += 20;
            // tri stays shown until the last star's second ends.
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "Sea")
        {
           
            GameOver();
        }
        if (other.gameObject.tag == "MidPoint")
        {
            other.gameObject.SetActive(false);
            // Turning off the car controller and making the body kinematic freezes the vehicle for
            // the crane sequence; modcheck is cleared here and set back at the end of
            // CraneAnimation.
            FreeModeGameManager.instance.Loader.gameObject.GetComponent<RCC_CarControllerV3>().enabled = false;
            FreeModeGameManager.instance.Loader.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            FreeModeGameManager.instance.modcheck = false;
            StartCoroutine(FadeOnoff());
        

        }
        if (other.gameObject.CompareTag("Traffic"))
        {
            GameOver();


        }


    }

 
    /// <summary>
    /// Hills are solid colliders, so they are handled here rather than in the trigger callbacks.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Hill")
        {
            GameOver();
        }
    }

    /// <summary>
    /// Shared end for Sea, Traffic and Hill hits: it stores zero earnings and zero time with the
    /// reason Crash in PlayerPrefs, then shows the final script object and both game-over panels.
    /// </summary>
    public void GameOver()
    {

        Debug.Log("GameOver");
        PlayerPrefs.SetInt("Earning", 0);
        PlayerPrefs.SetInt("Time", 0);
        PlayerPrefs.SetString("GameOver", "Crash");
        FinalScript.SetActive(true);
        FreeModeGameManager.instance.GameOverPanel.SetActive(true);
        FinalGameOver.instance.crash.SetActive(true);

    }
   IEnumerator off()
    {
        yield return new WaitForSeconds(1);
        // Example: stars taken at 0 s and 0.5 s raise triShown to 2; at 1 s it drops to 1 and tri
        // stays shown, and at 1.5 s it reaches 0 and tri is hidden.
        tri.SetActive(--triShown > 0);
    }

    /// <summary>
    /// Waits one second, then hides the controls and route markers and swaps the outside camera for
    /// the side camera before the crane cutscene.
    /// </summary>
    IEnumerator FadeOnoff()
    {
        yield return new WaitForSeconds(1);
        FreeModeGameManager.instance.controls.SetActive(false);
        CraneAnima.instance.Fade1.SetActive(true);
        myposition.SetActive(false);
        midpoint.SetActive(false);
        SideCamre.SetActive(true);
        FreeModeGameManager.instance.OutSideCamera.SetActive(false);
       
        CraneAnima.instance.Fade1.gameObject.GetComponent<Animator>().enabled = true;

        StartCoroutine(CraneAnimation());
    }
    /// <summary>
    /// Eight three-second steps, 24 seconds in all: fade out, chain and move, luggage swap, rotate
    /// and hook, lower loader, RoopBox animators, fade in, then camera return and reverse rotation
    /// before control comes back.
    /// </summary>
    IEnumerator CraneAnimation()
    {
        yield return new WaitForSeconds(3);
        CraneAnima.instance.Fade1.SetActive(false);

        CraneAnima.instance.CraneChain.GetComponent<Animator>().enabled = true;
        CraneAnima.instance.CraneMove.GetComponent<Animator>().enabled = true;
        
        yield return new WaitForSeconds(3);
        CraneAnima.instance.LuggageOff.SetActive(false);
        CraneAnima.instance.LuggageOn.SetActive(true);
        
        CraneAnima.instance.CraneChain.GetComponent<Animator>().enabled = false;
        CraneAnima.instance.CraneMainLoader.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(3);
        
        CraneAnima.instance.CraneRotate.GetComponent<Animator>().enabled = true;
        CraneAnima.instance.CraneMainLoader.GetComponent<Animator>().enabled = true;
        CraneAnima.instance.CraneHuk.GetComponent<Animator>().enabled = true;
        
        
        yield return new WaitForSeconds(3);
        CraneAnima.instance.CraneLowerLoader.GetComponent<Animator>().enabled = true;
      
        yield return new WaitForSeconds(3);
        CraneAnima.instance.RoopBox1.GetComponent<Animator>().enabled = true;
        CraneAnima.instance.RoopBox2.GetComponent<Animator>().enabled = true;
       
        yield return new WaitForSeconds(3);

        CraneAnima.instance.Fade2.SetActive(true);
        CraneAnima.instance.Fade2.gameObject.GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(3);
        SideCamre.SetActive(false);
        FreeModeGameManager.instance.OutSideCamera.SetActive(true);
        CraneAnima.instance.itemOfOn.SetActive(false);
        CraneAnima.instance.Fade2.SetActive(false);

        vehicleLuggage.SetActive(true);
        CraneAnima.instance.CraneRotationReverse.gameObject.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(3);
        // Restoring modcheck, the controller and a dynamic body undoes the freeze made at the
        // midpoint, 25 seconds after it was reached when FadeOnoff's second is counted.
        FreeModeGameManager.instance.modcheck = true;

        FreeModeGameManager.instance.Loader.gameObject.GetComponent<RCC_CarControllerV3>().enabled = true;
        FreeModeGameManager.instance.Loader.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        FreeModeGameManager.instance.controls.SetActive(true);
    }

   




}
