/*
 * Spawns and replaces the player figure prefab, optionally together with a vehicle prefab tagged
 * "car", and keeps a SmoothCamera pointed at the part named "bodypart". Every spawn method follows
 * one pattern. On first use it instantiates prefabs loaded from Resources. Once instantiated is
 * true, it acts only while an object tagged "Player" exists, destroying the old figure, and for
 * vehicle variants the old car, before spawning new ones. UI buttons drive it: selectCarClick
 * opens the shop, chooseCar picks or drops a vehicle through the per-vehicle flags, and ChangePose
 * steps a counter through the hands-forward, sit and Rakom poses for the selected vehicle. Each
 * spawn nulls the camera target and clears targetWas, so Update re-aims the camera and toggles the
 * figure's rigidbodies between kinematic and simulated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a SmoothCamera on the same GameObject, fetched in Start, and an Interface reference
/// assigned in the Inspector. Every spawn method writes sc.target, and every respawn branch writes
/// the pose flags on interfaces.
/// </summary>
public class SpawnPos : MonoBehaviour
{
    /// <summary>
    /// Set false by the DidKinematic block after it freezes the bodies; Update then releases them
    /// and sets it back to true. It starts true, so nothing is released until a freeze has
    /// happened.
    /// </summary>
    public bool kinematic = true;
    /// <summary>
    /// Holds the prefab asset last loaded for the figure, not the spawned clone. The return value
    /// of Instantiate is never stored, so spawned objects are found again by tag or name.
    /// </summary>
    public GameObject hf;
    /// <summary>
    /// Holds the vehicle prefab asset last loaded by a vehicle spawn method, not the spawned clone.
    /// </summary>
    public GameObject c1;
    public Interface interfaces;
    public SmoothCamera sc;
    /// <summary>
    /// Refilled every frame from the Player object's children while a figure exists. The index-9
    /// checks in Update rely on this array having at least ten entries.
    /// </summary>
    public Rigidbody2D[] rball;
    /// <summary>
    /// Vehicle selection flags. Each vehicle spawn method sets its own flag, and chooseCar clears
    /// all but the pressed one. ChangePose acts on the first true flag in the order car1, skate,
    /// moto, telezh, velo, samokat.
    /// </summary>
    public bool car1Checked = false, skateChecked = false, samokatChecked = false, telezhChecked = false, veloChecked = false, motoChecked = false;
    /// <summary>
    /// False until the first spawn. Once true, spawn methods act only while a Player-tagged object
    /// exists. Respawn branches set it false and then true within the same call, so it is never
    /// seen false again after the first spawn.
    /// </summary>
    public bool instantiated = false;
    /// <summary>
    /// True once the camera follows the current bodypart, or in level 1 interfaces.fmg. While it is
    /// false, Update keeps assigning bodypart as the camera target. Spawn methods clear it so the
    /// camera picks up the new figure.
    /// </summary>
    public bool targetWas = false;
    // Start is called before the first frame update
    void Start()
    {
        // Must run before HandsForward, which writes sc.target. GetComponent looks only on this
        // GameObject.
        sc = gameObject.GetComponent<SmoothCamera>();
        // instantiated starts false, so this takes the first-spawn branch and creates the on-foot
        // figure without a vehicle.
        HandsForward();
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up by name every frame because each spawn replaces the figure with a fresh clone.
        // When nothing has that name the result is null, and the check below skips the whole
        // block.
        GameObject bodypart = GameObject.Find("bodypart");
        // Only used inside the tag check further down, which queries the same tag in the same
        // frame.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (GameObject.Find("bodypart"))
        {
            // Re-aims the camera each frame until targetWas turns true. This covers the frames
            // after a spawn, when sc.target has been set to null.
            if (!targetWas)
            {
                sc.target = bodypart.transform;
            }
            // Outside build index 1, the camera counts as settled only while it follows bodypart
            // itself. Any other target clears targetWas, and the next frame points the camera back
            // at bodypart.
            if (Application.loadedLevel != 1)
            {
                if (sc.target == bodypart.transform)
                {
                    targetWas = true;
                }
                else
                {
                    targetWas = false;
                }
            }
            // In build index 1, following interfaces.fmg also counts as settled, so the camera can
            // stay on that object without being pulled back to bodypart. interfaces.fmg is read
            // here whenever bodypart exists in that level.
            if (Application.loadedLevel == 1)
            {
                if (sc.target == bodypart.transform || sc.target == interfaces.fmg.gameObject.transform)
                {
                    targetWas = true;
                }
                else
                {
                    targetWas = false;
                }
            }
                // Physics toggling only runs after a figure has been spawned.
                if (instantiated)
                {
                    if (GameObject.FindGameObjectWithTag("Player"))
                    {
                        // Collects the Rigidbody2D components on the Player object and all its
                        // descendants, so the loops below act on every body of the figure.
                        rball = player.GetComponentsInChildren<Rigidbody2D>();
                        // Releases the bodies frozen by the DidKinematic block. Example: with
                        // twelve bodies, all twelve become simulated, and at index 9 kinematic
                        // flips to true and the coroutine starts. With nine or fewer bodies, index
                        // 9 is never reached, kinematic stays false, and this runs again next
                        // frame.
                        if (!kinematic)
                        {
                            for (int i = 0; i < rball.Length; i++)
                            {
                                rball[i].isKinematic = false;
                                if (i == 9)
                                {
                                    kinematic = true;
                                    // Started by name, so the string must match the coroutine's
                                    // method name. The coroutine zeroes the constant force 0.6
                                    // seconds later.
                                    StartCoroutine("constant");
                                }
                            }
                        }

                        // While the shared ScoreStatic.score.DidKinematic flag is set, every body
                        // is frozen each frame and kinematic is set false at index 9. This runs
                        // after the release block, so the bodies end each such frame frozen, and
                        // the release block takes effect on the first frame after the flag clears.
                        if (ScoreStatic.score.DidKinematic)
                        {
                            for (int i = 0; i < rball.Length; i++)
                            {
                                rball[i].isKinematic = true;
                                if (i == 9)
                                {
                                    kinematic = false;
                                }
                            }
                        }
                    }

            }
        }
    }

    /// <summary>
    /// Waits 0.6 seconds, then sets the relative force of the ConstantForce2D on interfaces.g to
    /// zero and leaves its other force settings as they were. That object must carry a
    /// ConstantForce2D when the wait ends.
    /// </summary>
    IEnumerator constant()
    {
        yield return new WaitForSeconds(0.6f);
        ConstantForce2D cf = interfaces.g.GetComponent<ConstantForce2D>();
        cf.relativeForce = new Vector2(0, 0);
        StopCoroutine("constant");
    }
    /// <summary>
    /// Handler for the shop's vehicle buttons; the button's GameObject name picks the vehicle.
    /// Button1 to Button5 map to skate, samokat, telezh, velo and moto, and Button6 maps to car1.
    /// Pressing the button of the vehicle already in use returns the figure to foot, and pressing
    /// any other spawns the figure with that vehicle. Every matched name also hides the shop.
    /// </summary>
    public void chooseCar(Button b)
    {
        // Each flag stays true only if it was already true and the pressed button is its own, so
        // every other vehicle's flag is cleared. Example: with car1Checked true, pressing Button1
        // makes car1Checked false, and skateChecked stays false, so the Button1 branch spawns the
        // skate.
        car1Checked &= b.name == "Button6";
        skateChecked &= b.name == "Button1";
        samokatChecked &= b.name == "Button2";
        telezhChecked &= b.name == "Button3";
        veloChecked &= b.name == "Button4";
        motoChecked &= b.name == "Button5";
        // Restarts the pose cycle, so the next ChangePose press lands on step 1 (sit), and shows
        // the sprite used for the hands-forward step.
        pose = 0;
        poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
        if (b.name == "Button6")
        {
            // car1Checked can only still be true here if the car was already selected before this
            // press, which turns the button into an on/off toggle.
            if (car1Checked)
            {
                // The rider is respawned on foot first, and then the vehicle, tagged "car", is
                // destroyed.
                HandsForward();
                shop.SetActive(false);
                GameObject checkD = GameObject.FindGameObjectWithTag("car");
                Destroy(checkD);
                car1Checked = false;
            }
            else
            {
                // HandsForwardCar1 sets car1Checked again, so the next press of Button6 takes the
                // toggle-off branch above.
                HandsForwardCar1();
                shop.SetActive(false);
            }
        }

        // The remaining branches repeat the car1 toggle for the other vehicles. The name tests are
        // separate ifs, but a given name matches at most one of them.
        if (b.name == "Button1")
        {
            if (skateChecked)
            {
                HandsForward();
                shop.SetActive(false);
                GameObject checkD = GameObject.FindGameObjectWithTag("car");
                Destroy(checkD);
                skateChecked = false;
            }
            else
            {
                // When another vehicle is spawned, the respawn branch of HandsForwardSkate
                // destroys the old figure and old car itself. This branch therefore needs no
                // Destroy call.
                HandsForwardSkate();
                shop.SetActive(false);
            }
        }

        if (b.name == "Button2")
        {
            if (samokatChecked)
            {
                HandsForward();
                shop.SetActive(false);
                GameObject checkD = GameObject.FindGameObjectWithTag("car");
                Destroy(checkD);
                samokatChecked = false;
            }
            else
            {
                HandsForwardSamokat();
                shop.SetActive(false);
            }
        }

        if (b.name == "Button3")
        {
            if (telezhChecked)
            {
                HandsForward();
                shop.SetActive(false);
                GameObject checkD = GameObject.FindGameObjectWithTag("car");
                Destroy(checkD);
                telezhChecked = false;
            }
            else
            {
                HandsForwardTelezh();
                shop.SetActive(false);
            }
        }

        if (b.name == "Button4")
        {
            if (veloChecked)
            {
                HandsForward();
                shop.SetActive(false);
                GameObject checkD = GameObject.FindGameObjectWithTag("car");
                Destroy(checkD);
                veloChecked = false;
            }
            else
            {
                HandsForwardVelo();
                shop.SetActive(false);
            }
        }

        if (b.name == "Button5")
        {
            if (motoChecked)
            {
                HandsForward();
                shop.SetActive(false);
                GameObject checkD = GameObject.FindGameObjectWithTag("car");
                Destroy(checkD);
                motoChecked = false;
            }
            else
            {
                HandsForwardMoto();
                shop.SetActive(false);
            }
        }

        // Also logs names that matched no branch. For those, all vehicle flags were cleared and
        // the pose was reset, but nothing was spawned and the shop stays open.
        Debug.Log(b.name);
    }
    /// <summary>
    /// Shop panel, shown by selectCarClick and hidden again by chooseCar.
    /// </summary>
    public GameObject shop;
    public void selectCarClick()
    {
        shop.SetActive(true);
    }
    /// <summary>
    /// Spawns the hands-forward figure together with car1. car1Checked is set before either branch,
    /// so it is set even when nothing spawns (instantiated true but no Player object). On respawn
    /// it destroys the current Player and car objects and clears both pose flags on interfaces.
    /// </summary>
    public void HandsForwardCar1()
    {
        targetWas = false;
        car1Checked = true;
        if (!instantiated)
        {
            sc.target = null;
            // Resources.Load finds the asset by its path under a Resources folder. The as-cast
            // gives null if the asset is missing or is not a GameObject.
            GameObject model = Resources.Load("HandsForwardCar") as GameObject;
            hf = model;
            // The clone appears at the position stored in the prefab. Only the Sit and Rakom
            // on-foot methods pass an explicit position.
            Instantiate(hf);
            GameObject model2 = Resources.Load("car1") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;

        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = false;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            // Destroy takes effect at the end of the frame, so the old objects still exist
            // alongside the new clones for the rest of this frame.
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            // Cleared and set again within this call; nothing reads it in between.
            instantiated = false;
            GameObject model = Resources.Load("HandsForwardCar") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("car1") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }

    /// <summary>
    /// Same sequence as HandsForwardCar1, using the HandsForwardTelezh and telezh prefabs and
    /// telezhChecked.
    /// </summary>
    public void HandsForwardTelezh()
    {
        targetWas = false;
        telezhChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            GameObject model = Resources.Load("HandsForwardTelezh") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("telezh") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;

        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = false;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("HandsForwardTelezh") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("telezh") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same sequence as HandsForwardCar1, using the HandsForwardVelo and velo prefabs and
    /// veloChecked.
    /// </summary>
    public void HandsForwardVelo()
    {
        targetWas = false;
        veloChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            GameObject model = Resources.Load("HandsForwardVelo") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("velo") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;

        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = false;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("HandsForwardVelo") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("velo") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same sequence as HandsForwardCar1, using the HandsForwardMoto and moto prefabs and
    /// motoChecked.
    /// </summary>
    public void HandsForwardMoto()
    {
        targetWas = false;
        motoChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            GameObject model = Resources.Load("HandsForwardMoto") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("moto") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;

        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = false;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("HandsForwardMoto") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("moto") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same sequence as HandsForwardCar1, using the HandsForwardSkate and skate prefabs and
    /// skateChecked.
    /// </summary>
    public void HandsForwardSkate()
    {
        targetWas = false;
        skateChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            GameObject model = Resources.Load("HandsForwardSkate") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("skate") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;

        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = false;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("HandsForwardSkate") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("skate") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same sequence as HandsForwardCar1, using the HandsForwardSamokat and samokat prefabs and
    /// samokatChecked.
    /// </summary>
    public void HandsForwardSamokat()
    {
        targetWas = false;
        samokatChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            GameObject model = Resources.Load("HandsForwardSamokat") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("samokat") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;

        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = false;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("HandsForwardSamokat") as GameObject;
            hf = model;
            Instantiate(hf);
            GameObject model2 = Resources.Load("samokat") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// On-foot variant: spawns only the HandsForward prefab and sets no vehicle flag. Its respawn
    /// branch destroys the Player object but not any car, so chooseCar destroys the car itself
    /// after calling it.
    /// </summary>
    public void HandsForward()
    {
        targetWas = false;
        if (!instantiated)
        {
            sc.target = null;
            GameObject model = Resources.Load("HandsForward") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = false;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("HandsForward") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
        }
    }
    /// <summary>
    /// Step counter for ChangePose. It starts at 0 and is reset to 0 by chooseCar and by the last
    /// step of each cycle. Because it is serialized, a value set in the Inspector is where the
    /// first press starts from.
    /// </summary>
    [SerializeField] int pose;
    /// <summary>
    /// Button whose Image shows the current pose step. ChangePose and chooseCar swap its sprite
    /// among pose1, pose2 and pose3.
    /// </summary>
    public Button poseBtn;
    public Sprite pose1;
    public Sprite pose2;
    public Sprite pose3;
    /// <summary>
    /// Increments the counter first, then picks a branch by the first true vehicle flag, falling
    /// back to the on-foot methods when none is set. In every branch except samokat, 1 is sit, 2 is
    /// Rakom, and 3 wraps to 0 and respawns hands forward. Case 0 is reached only when pose was -1
    /// before the press, and values with no matching case only advance the counter.
    /// </summary>
    public void ChangePose()
    {
        pose++;

        // If more than one flag were true, the earliest in this chain would decide the branch.
        if (car1Checked)
        {
            // Example: pose 2 before the press becomes 3, which resets it to 0, shows pose2 and
            // respawns HandsForwardCar1. The next press then gives 1 and calls SitCar.
            switch (pose)
            {
                case 0:
                    HandsForwardCar1();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    break;
                case 1:
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose3;
                    // SitCar sets car1Checked itself and respawns the car along with the seated
                    // figure, so the vehicle is recreated on every pose change.
                    SitCar();
                    break;
                case 2:
                    RakomCar();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose1;
                    break;
                case 3:
                    pose = 0;
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    HandsForwardCar1();
                    break;
            }
        }
        else if (skateChecked)
        {
            switch (pose)
            {
                case 0:
                    HandsForwardSkate();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    break;
                case 1:
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose3;
                    SitSkate();
                    break;
                case 2:
                    RakomSkate();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose1;
                    break;
                case 3:
                    pose = 0;
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    HandsForwardSkate();
                    break;
            }
        }
        else if (motoChecked)
        {
            switch (pose)
            {
                case 0:
                    HandsForwardMoto();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    break;
                case 1:
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose3;
                    SitMoto();
                    break;
                case 2:
                    RakomMoto();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose1;
                    break;
                case 3:
                    pose = 0;
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    HandsForwardMoto();
                    break;
            }
        }
        else if (telezhChecked)
        {
            switch (pose)
            {
                case 0:
                    HandsForwardTelezh();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    break;
                case 1:
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose3;
                    SitTelezh();
                    break;
                case 2:
                    RakomTelezh();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose1;
                    break;
                case 3:
                    pose = 0;
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    HandsForwardTelezh();
                    break;
            }
        }
        else if (veloChecked)
        {
            switch (pose)
            {
                case 0:
                    HandsForwardVelo();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    break;
                case 1:
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose3;
                    SitVelo();
                    break;
                case 2:
                    RakomVelo();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose1;
                    break;
                case 3:
                    pose = 0;
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    HandsForwardVelo();
                    break;
            }
        }
        else if (samokatChecked)
        {
            // Samokat has only two steps here: 1 is sit with the pose1 sprite, and 2 wraps to 0
            // and respawns hands forward. No Rakom method is called for it.
            switch (pose)
            {
                case 0:
                    HandsForwardSamokat();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    break;
                case 1:
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose1;
                    SitSamokat();
                    break;
                
                case 2:
                    pose = 0;
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    HandsForwardSamokat();
                    break;
            }
        }
        else
        {
            // The on-foot cycle uses Sit and Rakom, which spawn at fixed world positions instead
            // of the prefab's stored one.
            switch (pose)
            {
                case 0:
                    HandsForward();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    break;
                case 1:
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose3;
                    Sit();
                    break;
                case 2:
                    Rakom();
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose1;
                    break;
                case 3:
                    pose = 0;
                    poseBtn.gameObject.GetComponent<Image>().sprite = pose2;
                    HandsForward();
                    break;
            }
        }
        
    }
    /// <summary>
    /// Spawns the seated on-foot figure at a fixed position and sets interfaces.isSit. The respawn
    /// branch also clears isRak, so only the sit flag is set afterwards. Only the Player object is
    /// destroyed, so any car stays in the scene.
    /// </summary>
    public void Sit()
    {
        targetWas = false;
        if (!instantiated)
        {
            sc.target = null;
            // In the first-spawn branch, isRak is left as it was.
            interfaces.isSit = true;
            GameObject model = Resources.Load("SitOnAss") as GameObject;
            hf = model;
            Instantiate(hf, new Vector2(-3.6f, 11.49f), Quaternion.identity);
            instantiated = true;

        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isSit = true;
            interfaces.isRak = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("SitOnAss") as GameObject;
            hf = model;
            Instantiate(hf, new Vector2(-3.6f, 11.49f), Quaternion.identity);
            instantiated = true;
        }
    }
    /// <summary>
    /// Seated figure with car1, built like HandsForwardCar1 but from the SitOnAssCar prefab. It
    /// sets isSit true, and on respawn it clears isRak. car1Checked is set even when neither branch
    /// runs.
    /// </summary>
    public void SitCar()
    {
        targetWas = false;
        car1Checked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isSit = true;
            GameObject model = Resources.Load("SitOnAssCar") as GameObject;
            hf = model;
            Instantiate(hf);
            // Set both before and after the vehicle is spawned; the value after the call is the
            // same either way.
            instantiated = true;

            GameObject model2 = Resources.Load("car1") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isSit = true;
            interfaces.isRak = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("SitOnAssCar") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("car1") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same as SitCar, using the SitOnAssSkate and skate prefabs and skateChecked.
    /// </summary>
    public void SitSkate()
    {
        targetWas = false;
        skateChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isSit = true;
            GameObject model = Resources.Load("SitOnAssSkate") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("skate") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isSit = true;
            interfaces.isRak = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("SitOnAssSkate") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("skate") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same as SitCar, using the SitOnAssMoto and moto prefabs and motoChecked.
    /// </summary>
    public void SitMoto()
    {
        targetWas = false;
        motoChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isSit = true;
            GameObject model = Resources.Load("SitOnAssMoto") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("moto") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isSit = true;
            interfaces.isRak = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("SitOnAssMoto") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("moto") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same as SitCar, using the SitOnAssVelo and velo prefabs and veloChecked.
    /// </summary>
    public void SitVelo()
    {
        targetWas = false;
        veloChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isSit = true;
            GameObject model = Resources.Load("SitOnAssVelo") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("velo") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isSit = true;
            interfaces.isRak = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("SitOnAssVelo") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("velo") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same as SitCar, using the SitOnAssTelezh and telezh prefabs and telezhChecked.
    /// </summary>
    public void SitTelezh()
    {
        targetWas = false;
        telezhChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isSit = true;
            GameObject model = Resources.Load("SitOnAssTelezh") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("telezh") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isSit = true;
            interfaces.isRak = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("SitOnAssTelezh") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("telezh") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same as SitCar, using the SitOnAssSamokat and samokat prefabs and samokatChecked. It is step
    /// 1 of the samokat cycle in ChangePose.
    /// </summary>
    public void SitSamokat()
    {
        targetWas = false;
        samokatChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isSit = true;
            GameObject model = Resources.Load("SitOnAssSamokat") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("samokat") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isSit = true;
            interfaces.isRak = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            // Removes the current vehicle before the new one is spawned, so a pose change keeps
            // only one Player-tagged figure and one car once the deferred destroys complete.
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("SitOnAssSamokat") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("samokat") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Spawns the on-foot RakPos figure and sets interfaces.isRak. The first spawn uses position
    /// (-4, 12.73), while the respawn uses (-3.6, 11.49), the same point Sit uses. Like Sit, it
    /// leaves any car in the scene.
    /// </summary>
    public void Rakom()
    {
        targetWas = false;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isRak = true;
            GameObject model = Resources.Load("RakPos") as GameObject;
            hf = model;
            Instantiate(hf, new Vector2(-4f, 12.73f), Quaternion.identity);
            instantiated = true;

        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            // Clearing isSit keeps at most one of the two pose flags set after a respawn.
            interfaces.isRak = true;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("RakPos") as GameObject;
            hf = model;
            Instantiate(hf, new Vector2(-3.6f, 11.49f), Quaternion.identity);
            instantiated = true;
        }
    }
    /// <summary>
    /// Rakom pose with car1: the same steps as SitCar but with the RakPosCar prefab and the pose
    /// flags swapped. It sets isRak true and clears isSit on respawn.
    /// </summary>
    public void RakomCar()
    {
        targetWas = false;
        car1Checked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isRak = true;
            GameObject model = Resources.Load("RakPosCar") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("car1") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = true;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("RakPosCar") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("car1") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same as RakomCar, using the RakPosSkate and skate prefabs and skateChecked.
    /// </summary>
    public void RakomSkate()
    {
        targetWas = false;
        skateChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isRak = true;
            GameObject model = Resources.Load("RakPosSkate") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("skate") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = true;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("RakPosSkate") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("skate") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same as RakomCar, using the RakPosMoto and moto prefabs and motoChecked.
    /// </summary>
    public void RakomMoto()
    {
        targetWas = false;
        motoChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isRak = true;
            GameObject model = Resources.Load("RakPosMoto") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("moto") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = true;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("RakPosMoto") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("moto") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same as RakomCar, using the RakPosTelezh and telezh prefabs and telezhChecked.
    /// </summary>
    public void RakomTelezh()
    {
        targetWas = false;
        telezhChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isRak = true;
            GameObject model = Resources.Load("RakPosTelezh") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("telezh") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = true;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("RakPosTelezh") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("telezh") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }
    /// <summary>
    /// Same as RakomCar, using the RakPosVelo and velo prefabs and veloChecked. It is step 2 of the
    /// velo cycle in ChangePose.
    /// </summary>
    public void RakomVelo()
    {
        targetWas = false;
        veloChecked = true;
        if (!instantiated)
        {
            sc.target = null;
            interfaces.isRak = true;
            GameObject model = Resources.Load("RakPosVelo") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;

            GameObject model2 = Resources.Load("velo") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
        else if (GameObject.FindGameObjectWithTag("Player"))
        {
            sc.target = null;
            interfaces.isRak = true;
            interfaces.isSit = false;
            GameObject checkD = GameObject.FindGameObjectWithTag("Player");
            Destroy(checkD);
            // The vehicle is destroyed and spawned again even though only the pose changes, so it
            // returns to the position stored in its prefab.
            checkD = GameObject.FindGameObjectWithTag("car");
            Destroy(checkD);
            instantiated = false;
            GameObject model = Resources.Load("RakPosVelo") as GameObject;
            hf = model;
            Instantiate(hf);
            instantiated = true;
            GameObject model2 = Resources.Load("velo") as GameObject;
            c1 = model2;
            Instantiate(c1);
            instantiated = true;
        }
    }

    
}
