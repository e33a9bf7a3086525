/*
 * Runs one level's in-play interface: a power bar that swings back and forth, a launch button that
 * frees the chosen vehicle and pushes a ragdoll part, and an end panel that saves progress to
 * PlayerPrefs. Start resets the shared ScoreStatic fields and builds the end panel from a
 * Resources prefab. PowerBttn needs sp.instantiated and g, which Update finds by name. It sets
 * tap, which Update turns into an unfrozen spawn and a two-second timer; when that timer runs out,
 * LateUpdate sets wasKicked. Once isEnded is true, LateUpdate counts down, shows the panel and
 * saves once. Lang loads named strings for one language from an XML file.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.EventSystems;
using System.Xml;
using System.Collections.Generic;



public class Interface : MonoBehaviour
{
    /// <summary>
    /// PowerBttn clears this to freeze the bar at its current size; while it is true, Update keeps
    /// moving the bar.
    /// </summary>
    private bool onscroll = true;
    /// <summary>
    /// Direction of the bar: true grows scroll.size toward 1 and false shrinks it toward 0. Update
    /// flips it at each end.
    /// </summary>
    public bool scrollforward = true;
    public Text scoreText;
    public Text ushibdetect;
    public Text pdetect;
    public Text fullscore;
    public Text countdown;
    public Scrollbar scroll;
    public Image scrollImage;
    public Dropdown drop;
    public GameObject g;
    public GameObject car1;
    public GameObject skate;
    public GameObject samokat;
    public GameObject telezh;
    public GameObject velo;
    public GameObject moto;
    private Rigidbody2D rb;
    public SpawnPos sp;
    public Button[] bttns;
    public GameObject endPanel;
    public GameObject leg;
    public GameObject fist;
    public HingeJoint2D fmg;
    SmoothCamera sc;
    /// <summary>
    /// Working copy of fmg's motor. motorSpeed and motorPower each change one field and write the
    /// whole struct back, so the other field keeps its last slider value, which is zero until that
    /// slider is first used.
    /// </summary>
    private JointMotor2D jm;
    private EventTrigger et;
    private Game[] gameScripts;
    public Slider sliderPower;
    public Slider sliderMaxPower;
    public Slider sliderMeat;
    public bool pushed;
    /// <summary>
    /// Set by PowerBttn and consumed by the next Update.
    /// </summary>
    private bool tap;
    private bool startEndTimer;
    /// <summary>
    /// These pick which ragdoll part Update stores in g: isRak wins over isSit, and with neither
    /// set the head part is used.
    /// </summary>
    public bool isRak;
    public bool isSit;
    private bool added;
    private bool removed;
    public float score;
    Lang Loc;
    private string currentLang;
    public Animator legAni;
    public Animator fistAni;
    private string needIns;
    private Animator insAni;
    /// <summary>
    /// Seconds after launch before wasKicked is set. It counts down only while startEndTimer is
    /// true and is never reset within the scene.
    /// </summary>
    private float timeForEnd = 2f;
    /// <summary>
    /// Countdown after isEnded before the end panel opens; it is reset to 5 whenever isEnded is
    /// false.
    /// </summary>
    private float timeForPanel = 5f;
    /// <summary>
    /// When both are zero the launch force uses 300 per axis; otherwise both are used as given, so
    /// forceX 0 and forceY 5 at bar size 0.8 give a force of (0, 4).
    /// </summary>
    public float forceX;
    public float forceY;
    public Button repeatEnd;
    public Button toMenuEnd;
    public Button nextLvl;
    public Button prevLvl;
    /// <summary>
    /// Counts the frames the end panel has been shown; onEndGame runs only while it is zero.
    /// </summary>
    private int end;
   
    /// <summary>
    /// Resets the per-level score and the shared ScoreStatic flags, then builds the end panel,
    /// which must exist before LateUpdate can show it.
    /// </summary>
    void Start()
	{
        Save.data(1, Application.loadedLevel -1);
        Save.levelScore = 0;
        ScoreStatic.score.scoreInt = 0;
        if (!Save.mute){
			AudioController.play (0);
		}

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            currentLang = "Russian";

        }
        else {
            currentLang = "English";
        }

        sc = Camera.main.GetComponent<SmoothCamera>();
        ScoreStatic.score.wasKicked = false;
        ScoreStatic.score.isEnded = false;
        ScoreStatic.score.DidKinematic = false;
        ScoreStatic.score.ushib = 0;
        ScoreStatic.score.perelom = 0;
        _endPanel();

    }
    /// <summary>
    /// Save.data folds in the level score. Then sv, one lvl key per build scene minus one, fifteen
    /// coin keys and the coin total are written and flushed. With 11 scenes the loop writes lvl0 to
    /// lvl9, so Save.enteredLvls needs that many entries and Save.coinsPicked at least 15.
    /// </summary>
    void onEndGame()
    {
        Save.data(Save.levelScore);
        PlayerPrefs.SetInt("sv", Save.score);
        for (int i = 0; i < SceneManager.sceneCountInBuildSettings - 1; i++)
        {
            PlayerPrefs.SetInt("lvl" + i, Save.enteredLvls[i]);
        }
        for (int c = 0; c < 15; c++)
        {
            PlayerPrefs.SetInt("coin" + c, Save.coinsPicked[c]);
        }

        PlayerPrefs.SetInt("coins", Save.coins);

        PlayerPrefs.Save();
    }
    void Update()
	{
        // A launch requested by PowerBttn takes the spawn out of kinematic mode and starts the
        // timer that ends in wasKicked.
        if (tap)
        {
            sp.kinematic = false;
            startEndTimer = true;
            tap = false;
        }

		// Ragdoll and vehicle are spawned at runtime, so the body that takes the push is looked up
		// by name each frame: crouching pushes "bodypart", sitting "bodypart (1)", standing "headpart".
		if (sp.instantiated) {
			if (isRak){
				// If the named part is not found, g becomes null and rb keeps its previous value.
				g = GameObject.Find ("bodypart");
				if (GameObject.Find ("bodypart")) {
					rb = g.GetComponent<Rigidbody2D> ();
				}
			}
			else if (isSit){
				g = GameObject.Find ("bodypart (1)");
				if (GameObject.Find ("bodypart (1)")) {
					rb = g.GetComponent<Rigidbody2D> ();
				}
			} 
			else {
					g = GameObject.Find ("headpart");
					if (GameObject.Find ("headpart")) {
						rb = g.GetComponent<Rigidbody2D> ();
					}
			}
		}


        // The bar moves 0.8 per second, so a sweep from 0 to 1 takes 1.25 s. Both checks run in
        // the same frame, so the direction flips as soon as an end is reached.
        if (scrollforward == true && onscroll == true)
        {
            scroll.size = Mathf.MoveTowards(scroll.size, 1f, 0.8f * Time.deltaTime);
            if (scroll.size >= 1)
            {
                scrollforward = false;
            }
        }

        if (scrollforward == false && onscroll == true)
        {
            scroll.size = Mathf.MoveTowards(scroll.size, 0f, 0.8f * Time.deltaTime);
            if (scroll.size <= 0)
            {
                scrollforward = true;
            }
        }

        // The colour eases toward green up to size 0.7 and toward red above it; exactly 0.7 goes
        // green because the first test wins.
        if (scroll.size <= 0.7f)
        {

            scrollImage.color = Color.Lerp(scrollImage.color, Color.green, 6 * Time.deltaTime);

        }else if (scroll.size >= 0.7f)
        {
            scrollImage.color = Color.Lerp(scrollImage.color, Color.red, 6 * Time.deltaTime);
        }

        // The shown score closes a fixed share of the gap each frame and is then rounded. With a
        // 0.02 fixed step that share is 8%, so going from 0 toward 1000 first shows 80.
        score = Mathf.Lerp(score, ScoreStatic.score.scoreInt, 4 * Time.fixedDeltaTime);
        score = Mathf.Round(score);

        scoreText.text = score.ToString();

    }

    /// <summary>
    /// Has the shape of an EventHandler; it reloads the current scene and clears gameStarted.
    /// </summary>
    public void onAdLoaded(object sender, EventArgs args)
    {
        SceneManager.LoadScene(Application.loadedLevel);
        Save.gameStarted = false;
    }


    /// <summary>
    /// After isEnded, the remaining time is truncated. The countdown appears once the whole part
    /// drops to 3, and the panel opens at 0, i.e. with under 1 s left, about 4 s after the end.
    /// From then on this block runs every frame, so the camera keeps easing toward size 2.5 and
    /// offsetX -1.5.
    /// </summary>
    void LateUpdate() {
        if (ScoreStatic.score.isEnded == true)
        {
            timeForPanel -= Time.deltaTime;
            int t = (int)timeForPanel;
            countdown.text = t.ToString();
            if (t <= 3)
            {
               countdown.gameObject.SetActive(true);
            }
            if (t <= 0) {
                scroll.gameObject.SetActive(false);
                scoreText.gameObject.SetActive(false);
                ScoreStatic.score.DidKinematic = true;
                countdown.gameObject.SetActive(false);
                endPanel.SetActive(true);
                // Saving and moving netBG happen only on the first panel frame. netBG gets local z
                // 678 while keeping its world x and y.
                if (end == 0)
                {
                    onEndGame();
                    Transform netBG = GameObject.Find("netBG").transform;
                    netBG.localPosition = new Vector3(netBG.position.x, netBG.position.y, 678);
                }
                end++;
                // end panel
                if (Application.loadedLevel != 9)
                {
                    if (Save.score >= Save.levelPrices[Application.loadedLevel])
                    {
                       nextLvl.gameObject.SetActive(true);
                    }else if (Application.loadedLevel != 1)
                    {
                        prevLvl.gameObject.SetActive(true);
                    }
                    else {
                        nextLvl.gameObject.SetActive(false);
                        prevLvl.gameObject.SetActive(false);
                    }
                }
                else {
                    prevLvl.gameObject.SetActive(true);
                }
                GameObject.Find("pause").GetComponent<Image>().enabled = false;
                fullscore.text = ScoreStatic.score.scoreInt.ToString();
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 2.5f, 4 * Time.deltaTime);
                sc.offsetX = Mathf.Lerp(sc.offsetX, -1.5f, 4 * Time.deltaTime);
                for (int i = 0; i < bttns.Length; i++)
                {
                    bttns[i].gameObject.SetActive(false);
                }
            }
        }
        else {
            countdown.gameObject.SetActive(false);
            timeForPanel = 5f;
        }

        // Once timeForEnd reaches 0, the check below sets wasKicked again every frame, because the
        // timer is not reset.
        if (startEndTimer == true)
        {
            timeForEnd -= Time.deltaTime;      
        }

        if (timeForEnd <= 0)
        {
            ScoreStatic.score.wasKicked = true;
            startEndTimer = false;
        }
        
    }

    

    /// <summary>
    /// gameStarted is cleared only for a finished run; an interstitial is requested before the
    /// current scene reloads.
    /// </summary>
    public void repeatBtn(){
        if (ScoreStatic.score.isEnded == true)
        {
            Save.gameStarted = false;
        }
        AdmobScript.ShowInter(AdmobScript.inter);
        SceneManager.LoadScene(Application.loadedLevel);
    }

    /// <summary>
    /// Needs an object named Canvas and a Resources prefab named EndPanel. The buttons and score
    /// text are found by name while the new panel is still active, because GameObject.Find skips
    /// inactive objects. Reparenting keeps the world transform, so rotation, scale and position are
    /// set in local space afterwards.
    /// </summary>
    private void _endPanel() {
        var canvas = GameObject.Find("Canvas").gameObject;
        var ePan = Resources.Load("EndPanel") as GameObject;
        endPanel = Instantiate(ePan, canvas.gameObject.transform.position, Quaternion.identity);
        nextLvl = GameObject.Find("nextLvl").gameObject.GetComponent<Button>();
        nextLvl.GetComponent<Button>().onClick.AddListener(nextLvlClick);
        nextLvl.gameObject.SetActive(false);
        prevLvl = GameObject.Find("prevLvl").gameObject.GetComponent<Button>();
        prevLvl.GetComponent<Button>().onClick.AddListener(previousLvlClick);
        prevLvl.gameObject.SetActive(false);
        fullscore = GameObject.Find("ScoreEnd").gameObject.GetComponent<Text>();
        toMenuEnd = GameObject.Find("toMenuEnd").gameObject.GetComponent<Button>();
        toMenuEnd.GetComponent<Button>().onClick.AddListener(onMenuClick);
        repeatEnd = GameObject.Find("repeatEnd").gameObject.GetComponent<Button>();
        repeatEnd.GetComponent<Button>().onClick.AddListener(repeatBtn);
        endPanel.SetActive(false);
        endPanel.gameObject.transform.parent = canvas.gameObject.transform;
        endPanel.gameObject.GetComponent<Transform>().localRotation = Quaternion.Euler(0, 0, 0);
        endPanel.gameObject.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        endPanel.gameObject.GetComponent<Transform>().localPosition = new Vector3(-230.5f, 0.000910759f, 0);
    }

    /// <summary>
    /// Acts only when sp.instantiated is true. Only the clone matching the first set flag in sp
    /// (car1, skate, samokat, telezh, velo, moto) is used, so the others may be absent. Every
    /// branch freezes the bar, so scroll.size at the moment of the press sets all strengths.
    /// </summary>
    public void PowerBttn()
    {
        car1 = GameObject.Find("car1(Clone)");
        skate = GameObject.Find("skate(Clone)");
        telezh = GameObject.Find("telezh(Clone)");
        samokat = GameObject.Find("samokat(Clone)");
        velo = GameObject.Find("velo(Clone)");
        moto = GameObject.Find("moto(Clone)");

        if (sp.instantiated) {
            for (int i = 0; i < bttns.Length; i++)
            {
                bttns[i].interactable = false;
            }
            et = scroll.gameObject.GetComponent<EventTrigger>();
            et.enabled = false;
            onscroll = false;
            GameObject.Find("Scrollbar").SetActive(false);
            if (sp.car1Checked) {
                car1.GetComponent<Rigidbody2D>().isKinematic = false;
                // Each wheel gets a new motor with torque 1000. Speed is 500 + 300 × size for car1
                // and 400 + 300 × size for the others, so size 0.5 gives 650 and 550.
                wheels = car1.gameObject.GetComponentsInChildren<WheelJoint2D>();
                foreach (var wheel in wheels)
                {
                    wheel.useMotor = true;
                    JointMotor2D motor = new JointMotor2D();
                    motor.motorSpeed = 500 + (300 * scroll.size);
                    motor.maxMotorTorque = 1000;
                    wheel.motor = motor;
                }
                
                // g gets torque size × 100 and a force of size × 300 on both axes, or size ×
                // forceX/forceY. At size 0.8 that is torque 80 and force (240, 240). Later, the
                // constant coroutine zeroes only the force.
                g.AddComponent<ConstantForce2D>();
                ConstantForce2D cf = g.GetComponent<ConstantForce2D>();
                cf.torque = scroll.size * 100;
                if (forceX == 0 && forceY == 0)
                {
                    cf.force = new Vector2(scroll.size * 300f, scroll.size * 300f);
                }
                else
                {
                    cf.force = new Vector2(scroll.size * forceX, scroll.size * forceY);
                }
                StartCoroutine("constant");
            }
            else if (sp.skateChecked) {
                skate.GetComponent<Rigidbody2D>().isKinematic = false;
                wheels = skate.gameObject.GetComponentsInChildren<WheelJoint2D>();
                foreach (var wheel in wheels)
                {
                    wheel.useMotor = true;
                    JointMotor2D motor = new JointMotor2D();
                    motor.motorSpeed = 400 + (300 * scroll.size);
                    motor.maxMotorTorque = 1000;
                    wheel.motor = motor;
                }
                g.AddComponent<ConstantForce2D>();
                ConstantForce2D cf = g.GetComponent<ConstantForce2D>();
                cf.torque = scroll.size * 100;
                if (forceX == 0 && forceY == 0)
                {
                    cf.force = new Vector2(scroll.size * 300f, scroll.size * 300f);
                }
                else
                {
                    cf.force = new Vector2(scroll.size * forceX, scroll.size * forceY);
                }
                StartCoroutine("constant");
            } else if (sp.samokatChecked)
            {
                samokat.GetComponent<Rigidbody2D>().isKinematic = false;
                wheels = samokat.gameObject.GetComponentsInChildren<WheelJoint2D>();
                foreach (var wheel in wheels)
                {
                    wheel.useMotor = true;
                    JointMotor2D motor = new JointMotor2D();
                    motor.motorSpeed = 400 + (300 * scroll.size);
                    motor.maxMotorTorque = 1000;
                    wheel.motor = motor;
                }
                g.AddComponent<ConstantForce2D>();
                ConstantForce2D cf = g.GetComponent<ConstantForce2D>();
                cf.torque = scroll.size * 100;
                if (forceX == 0 && forceY == 0)
                {
                    cf.force = new Vector2(scroll.size * 300f, scroll.size * 300f);
                }
                else
                {
                    cf.force = new Vector2(scroll.size * forceX, scroll.size * forceY);
                }
                StartCoroutine("constant");
            }
            else if (sp.telezhChecked)
            {
                telezh.GetComponent<Rigidbody2D>().isKinematic = false;
                wheels = telezh.gameObject.GetComponentsInChildren<WheelJoint2D>();
                foreach (var wheel in wheels)
                {
                    wheel.useMotor = true;
                    JointMotor2D motor = new JointMotor2D();
                    motor.motorSpeed = 400 + (300 * scroll.size);
                    motor.maxMotorTorque = 1000;
                    wheel.motor = motor;
                }
                g.AddComponent<ConstantForce2D>();
                ConstantForce2D cf = g.GetComponent<ConstantForce2D>();
                cf.torque = scroll.size * 100;
                if (forceX == 0 && forceY == 0)
                {
                    cf.force = new Vector2(scroll.size * 300f, scroll.size * 300f);
                }
                else
                {
                    cf.force = new Vector2(scroll.size * forceX, scroll.size * forceY);
                }
                StartCoroutine("constant");
            }
            else if (sp.veloChecked)
            {
                velo.GetComponent<Rigidbody2D>().isKinematic = false;
                wheels = velo.gameObject.GetComponentsInChildren<WheelJoint2D>();
                foreach (var wheel in wheels)
                {
                    wheel.useMotor = true;
                    JointMotor2D motor = new JointMotor2D();
                    motor.motorSpeed = 400 + (300 * scroll.size);
                    motor.maxMotorTorque = 1000;
                    wheel.motor = motor;
                }

                g.AddComponent<ConstantForce2D>();
                ConstantForce2D cf = g.GetComponent<ConstantForce2D>();
                cf.torque = scroll.size * 100;
                if (forceX == 0 && forceY == 0) {
                    cf.force = new Vector2(scroll.size * 300f, scroll.size * 300f);
                }
                else {
                    cf.force = new Vector2(scroll.size * forceX, scroll.size * forceY);
                }
                StartCoroutine("constant");
                }
            else if (sp.motoChecked)
            {
                moto.GetComponent<Rigidbody2D>().isKinematic = false;
                wheels = moto.gameObject.GetComponentsInChildren<WheelJoint2D>();
                foreach (var wheel in wheels)
                {
                    wheel.useMotor = true;
                    JointMotor2D motor = new JointMotor2D();
                    motor.motorSpeed = 400 + (300 * scroll.size);
                    motor.maxMotorTorque = 1000;
                    wheel.motor = motor;
                }
                g.AddComponent<ConstantForce2D>();
                ConstantForce2D cf = g.GetComponent<ConstantForce2D>();
                cf.torque = scroll.size * 100;
                if (forceX == 0 && forceY == 0)
                {
                    cf.force = new Vector2(scroll.size * 300f, scroll.size * 300f);
                }
                else
                {
                    cf.force = new Vector2(scroll.size * forceX, scroll.size * forceY);
                }
                StartCoroutine("constant");
            } else {
                g.AddComponent<ConstantForce2D>();
                ConstantForce2D cf = g.GetComponent<ConstantForce2D>();
                cf.torque = scroll.size * 100;
                if (forceX == 0 && forceY == 0)
                {
                    cf.force = new Vector2(scroll.size * 300f, scroll.size * 300f);
                }
                else
                {
                    cf.force = new Vector2(scroll.size * forceX, scroll.size * forceY);
                }
                StartCoroutine("constant");
            }

            tap = true;
        }
    }
    /// <summary>
    /// Loads a level by build index; as in repeatBtn, gameStarted is cleared only for a finished
    /// run.
    /// </summary>
    public void Loadlvl(int level){
        if (ScoreStatic.score.isEnded == true)
        {
            Save.gameStarted = false;
        }
        AdmobScript.ShowInter(AdmobScript.inter);
        AudioController.showPanel();
        SceneManager.LoadScene(level);
    }
    public void onMenuClick() {
        AudioController.showPanel();
        AdmobScript.ShowInter(AdmobScript.inter);
        SceneManager.LoadScene("selectLvl");
    }
    /// <summary>
    /// Moves one build index forward or back from the current scene.
    /// </summary>
    public void nextLvlClick() {
        AdmobScript.ShowInter(AdmobScript.inter);
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void previousLvlClick() {
        AdmobScript.ShowInter(AdmobScript.inter);
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    /// <summary>
    /// JointMotor2D is a struct, so the joint sees a change only when the whole motor is assigned
    /// back to fmg.motor.
    /// </summary>
    public void motorSpeed() {
        jm.motorSpeed = sliderPower.value;
        fmg.motor = jm;
    }

    public void motorPower() {
        jm.maxMotorTorque = sliderMaxPower.value;
        fmg.motor = jm;
    }

    /// <summary>
    /// false makes the camera follow the ragdoll's bodypart; true makes it follow the object
    /// holding fmg.
    /// </summary>
    public void switchToGen(bool switched) {
        if (switched == false)
        {
            sc.target = GameObject.Find("bodypart").transform;
        }
        else {
            sc.target = fmg.gameObject.transform;
        }
    }

    /// <summary>
    /// Copies the slider value into meatInt of every Game component on the Player-tagged object and
    /// its children.
    /// </summary>
    public void MeatChanger()
    {
        GameObject target = GameObject.FindGameObjectWithTag("Player");
        gameScripts = target.GetComponentsInChildren<Game>();
        for (int v = 0; gameScripts.Length > v; v++)
        {
            gameScripts[v].meatInt = sliderMeat.value;
        }
    }

    /// <summary>
    /// Wheel joints of the last launched vehicle, shared by the PowerBttn branches.
    /// </summary>
    WheelJoint2D[] wheels;
    /// <summary>
    /// Waits 2.3 s, then sets g's force to zero; the torque set in PowerBttn keeps acting.
    /// </summary>
    IEnumerator constant()
    {    
        yield return new WaitForSeconds(2.3f);
        ConstantForce2D cf = g.GetComponent<ConstantForce2D>();
        cf.force = new Vector2(0, 0);
        StopCoroutine("constant");
    }
}

/// <summary>
/// Table of named strings for one language, read from XML when the object is constructed.
/// </summary>
public class Lang {
    System.Collections.Hashtable Strings;

    public Lang(string path, string language){
        setLanguage(path, language);
    }

    /// <summary>
    /// Reads the child of the root element named by language. Each of its children must be an
    /// element: its name attribute becomes the key and its inner text the value. A repeated name
    /// throws from Hashtable.Add. An unknown language logs an error and leaves the table empty, so
    /// every lookup returns an empty string.
    /// </summary>
    public void setLanguage(string path, String language) {
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        Strings = new System.Collections.Hashtable();
        XmlElement languageElement = doc.DocumentElement[language];

       if(languageElement != null) {
            IEnumerator elementEnum = languageElement.GetEnumerator();
            while(elementEnum.MoveNext()) {
                XmlElement str = (XmlElement)elementEnum.Current;
                Strings.Add(str.GetAttribute("name"), str.InnerText);
            }
        }else{
            Debug.LogError("The specified language does not exist: " + language);
        }
    }

    /// <summary>
    /// An unknown name logs an error and returns an empty string rather than null.
    /// </summary>
    public String getString(String name) {
        if(!Strings.ContainsKey(name)) {
            Debug.LogError("The specified string does not exist: " + name);
            return string.Empty;
        }
        return (String)Strings[name];
    }
}
