/*
 * Runs on each part of a ragdoll, with the is-flags naming which part it is. Collisions read the
 * speed cached in Update and add points, fracture counts and bruise counts to the shared
 * ScoreStatic score. Very hard hits also cut the hinge joint and briefly slow time and zoom the
 * camera in. Update eases the camera back out and, for the body, marks the throw ended once it
 * nearly stops.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour
{
    public Rigidbody2D rb;
    private HingeJoint2D hj;
    private float velocity;
    public GameObject go;
    public bool isLeg1;
    public bool isLeg2;
    public bool isHand1;
    public bool isHand2;
    public bool isHead;
    public bool isBody;
    /// <summary>
    /// Delay in scaled seconds before stay restores normal time: 1 by default, and 2 after a hit
    /// that cuts the joint.
    /// </summary>
    private float slowTime = 1f;

    /// <summary>
    /// Speed at which a hit on earth or thorns cuts this part's hinge joint.
    /// </summary>
    public float meatInt = 35f;
    public float endBoneTime = 4f;
    public float endScullTime = 4f;
    public float endBackTime = 4f;
    public float startBoneTime;
    public float startScullTime;
    public float startBackTime;

    SaveToJson stj = new SaveToJson();

    /// <summary>
    /// colstay is true while touching earth; camsizedf is true while the camera zooms back out to
    /// 8.
    /// </summary>
    bool colstay;
    bool camsizedf;
    private GameObject score;

    // Use this for initialization
    void Start()
    {
        this.rb = GetComponent<Rigidbody2D>();
        this.hj = GetComponent<HingeJoint2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Cached every frame so the collision handlers score with the speed from before the impact
        // changed it.
        velocity = rb.velocity.magnitude;
        if (camsizedf || colstay)
        {
            // Eases toward 8 each frame and clears camsizedf at 7.8, since the lerp never quite
            // reaches 8.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 8, 5 * Time.deltaTime);
            if (Camera.main.orthographicSize >= 7.8f)
            {
                camsizedf = false;
            }
        }

        // Only the body part decides: at or below 0.8 the throw is ended, and above 0.8 the flag
        // is cleared again.
        if (velocity <= 0.8f && ScoreStatic.score.wasKicked && isBody)
        {
            ScoreStatic.score.isEnded = true;
        }
        else if (velocity > 0.1f && ScoreStatic.score.wasKicked && isBody)
        {
            ScoreStatic.score.isEnded = false;
        }

        // A head whose hinge has been cut emits from its own ParticleSystem, which must be present
        // on the head.
        if (isHead && hj.enabled == false)
        {
            ParticleSystem partic = GetComponent<ParticleSystem>();
            partic.enableEmission = true;
            partic.emissionRate = Mathf.Lerp(150f, 50f, 2 * Time.deltaTime);
            rb.angularDrag = 0;
            partic.gravityModifier = Mathf.Lerp(partic.gravityModifier, 0.5f, 4f * Time.deltaTime);
        }
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        // The ragdoll root is this part's parent; each of its first 11 children must hold a bruise
        // object as child 0.
        GameObject ragdoll = this.rb.gameObject.transform.parent.gameObject;
        if (velocity >= meatInt && !colstay)
        {
            if (col.gameObject.tag == "earth" || col.gameObject.tag == "thorns")
            {
                // WaitForSeconds runs on scaled time, so at timeScale 0.1 stay's 2 seconds last
                // about 20 real seconds.
                slowTime = 2f;
                Time.timeScale = 0.1f;
                StartCoroutine("stay");
                // Zoom-out starts only if the joint is still intact and the camera is zoomed in to
                // 2.2 or less.
                if (!camsizedf && hj.enabled && Camera.main.orthographicSize <= 2.2)
                {
                    camsizedf = true;
                }
                hj.enabled = false;
                if (!isBody)
                {
                    go.SetActive(true);
                }
            }
        }
        if (velocity > 3 && !colstay && col.gameObject.tag == "pruzh")
        {
            AudioController.play(2);
        }
        if (velocity > 3 && !colstay && (col.gameObject.tag == "earth" || col.gameObject.tag == "vert" || col.gameObject.tag == "shar" || col.gameObject.tag == "car"))
        {
            // wasSound is shared through Save, so all parts together play at most one hit sound
            // per second.
            if (velocity >= 8 && !Save.wasSound)
            {
                AudioController.play(1);
                Save.wasSound = true;
                StartCoroutine("noSound");
            }

            // Keeps the 2-second delay while time is already slowed below 0.5; otherwise resets it
            // to 1.
            slowTime = Time.timeScale < .5f ? slowTime : 1f;
            if (velocity >= 15f)
            {
                Time.timeScale = Mathf.Min(Time.timeScale, .5f);
                StartCoroutine("stay");
                if (!camsizedf) {
                    // Only one lerp step is taken per collision, so the zoom toward 4 builds over
                    // several hard hits until 4.2 sets camsizedf.
                    Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 4, 3 * Time.deltaTime);
                    if (Camera.main.orthographicSize <= 4.2f)
                    {
                        camsizedf = true;
                    }
                }
                GameObject bone;
                if (isHead)
                {
                    // Child 1 of the part is its bone object, shown for 1 second of scaled time by
                    // deleteBone.
                    bone = this.rb.gameObject.transform.GetChild(1).gameObject;
                    bone.SetActive(true);
                    StartCoroutine(deleteBone(bone));
                    // The cast applies before the multiply. A head at speed 16.7 gets 16 * 5 = 80
                    // here plus 16 * 2 = 32 below, 112 in all, with one fracture and one bruise.
                    ScoreStatic.score.scoreInt += (int)velocity * 5;
                    ScoreStatic.score.perelom += 1;
                }
                else
                {
                    bone = this.rb.gameObject.transform.GetChild(1).gameObject;
                    bone.SetActive(true);
                    StartCoroutine(deleteBone(bone));
                    ScoreStatic.score.scoreInt += (int)velocity * 2;
                    ScoreStatic.score.perelom += 1;
                }
                // All 11 parts show their bruise for 1 second, whichever part took the hit.
                for (int i = 0; i < 11; i++)
                {
                    var bruise = ragdoll.gameObject.transform
                        .GetChild(i).transform.GetChild(0).gameObject;
                    bruise.SetActive(true);
                    StartCoroutine(deleteBone(bruise));
                }
            }
            if (isLeg1 || isLeg2)
            {
                ScoreStatic.score.scoreInt += (int)velocity * 1;
                ScoreStatic.score.ushib += 1;
            }
            if (isHand1 || isHand2)
            {
                ScoreStatic.score.scoreInt += (int)velocity * 1;
                ScoreStatic.score.ushib += 1;
            }
            if (isHead)
            {
                ScoreStatic.score.scoreInt += (int)velocity * 2;
                ScoreStatic.score.ushib += 1;
            }
            if (isBody)
            {
                ScoreStatic.score.scoreInt += (int)velocity * 1;
                ScoreStatic.score.ushib += 1;
            }
        }
        // Thorns score far more: a head at speed 20 gets 20 * 75 = 1500 plus 20 * 25 = 500, and a
        // red skull is attached to it.
        if (velocity > 3 && !colstay && (col.gameObject.tag == "thorns"
                                                 ))
        {
            slowTime = Time.timeScale < .5f ? slowTime : 1f;
            if (velocity >= 15f)
            {
                Time.timeScale = Mathf.Min(Time.timeScale, .5f);
                StartCoroutine("stay");
                if (!camsizedf)
                {
                    Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 4, 3 * Time.deltaTime);
                    if (Camera.main.orthographicSize <= 4.2f)
                    {
                        camsizedf = true;
                    }
                }
                if (isLeg1 || isLeg2)
                {
                    ScoreStatic.score.scoreInt += (int)velocity * 25;
                    ScoreStatic.score.perelom += 1;
                }
                if (isHand1 || isHand2)
                {
                    ScoreStatic.score.scoreInt += (int)velocity * 25;
                    ScoreStatic.score.perelom += 1;
                }
                if (isHead)
                {
                    ScoreStatic.score.scoreInt += (int)velocity * 75;
                    ScoreStatic.score.perelom++;
                    GameObject redScull = Resources.Load("redScull") as GameObject;
                    GameObject scull =
                        Instantiate(redScull, this.rb.gameObject.transform.position,
                            Quaternion.identity);
                    // Parenting with zero local rotation and unit scale makes the skull follow and
                    // match the head.
                    scull.gameObject.transform.parent = this.rb.gameObject.transform;
                    scull.gameObject.GetComponent<Transform>().localRotation = Quaternion.Euler(0, 0, 0);
                    scull.gameObject.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
                }
                if (isBody)
                {
                    ScoreStatic.score.scoreInt += (int)velocity * 25;
                    ScoreStatic.score.perelom += 1;
                }
            }
            if (isLeg1 || isLeg2)
            {
                ScoreStatic.score.scoreInt += (int)velocity * 15;
                ScoreStatic.score.ushib += 1;
            }
            if (isHand1 || isHand2)
            {
                ScoreStatic.score.scoreInt += (int)velocity * 15;
                ScoreStatic.score.ushib += 1;
            }
            if (isHead)
            {
                ScoreStatic.score.scoreInt += (int)velocity * 25;
                ScoreStatic.score.ushib += 1;
            }
            if (isBody)
            {
                ScoreStatic.score.scoreInt += (int)velocity *25;
                ScoreStatic.score.ushib += 1;
            }
        }
        // Copies the running total into Save after every collision, whether or not it scored.
        Save.levelScore = ScoreStatic.score.scoreInt;
    }

    void OnCollisionStay2D(Collision2D col)
    {
        // Every scoring, slow-motion and joint-cutting branch checks colstay, so a part resting on
        // earth adds nothing until it leaves.
        if (col.gameObject.tag == "earth")
            colstay = true;
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "earth")
            colstay = false;
    }

    void OnApplicationQuit()
    {

        // Every Game instance writes the same Save values. enteredLvls needs at least one entry
        // fewer than the build's scene count, and coinsPicked needs at least 15.
        PlayerPrefs.SetInt("sv",Save.score);
        for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings - 1; i++)
        {
            PlayerPrefs.SetInt("lvl" + i,Save.enteredLvls[i]);
        }

        for (int i = 0; i < 15; i++)
        {
            PlayerPrefs.SetInt("coin" + i, Save.coinsPicked[i]);
        }

        PlayerPrefs.SetInt("coins", Save.coins);
        PlayerPrefs.Save();
    }

    IEnumerator stay()
    {
        yield return new WaitForSeconds(slowTime);
        Time.timeScale = 1f;
        StopCoroutine("stay");
    }

    IEnumerator deleteBone(GameObject bone)
    {
        yield return new WaitForSeconds(1);
        bone.SetActive(false);
        StopCoroutine("deleteBone");
    }

    IEnumerator noSound()
    {
        yield return new WaitForSeconds(1f);
        Save.wasSound = false;
        StopCoroutine("noSound");
    }
}
