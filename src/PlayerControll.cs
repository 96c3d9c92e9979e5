/*
 * Drives one player blob. It steers toward the object tagged target, grows by eating food, shot
 * food and smaller enemies, and is absorbed by larger ones. Size is the central state: Update
 * copies it into scale and trail length, while collision handlers and AddSize change it and widen
 * the camera. Shoot and Double, wired to UI buttons in Start, spend Size to fire food or split off
 * a clone of this object. Clones merge back later through the rdytostuck handshake. Score gains go
 * to the LeaderBoard ScoreManager under the saved nickname.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class PlayerControll : MonoBehaviour {
    public float speed = 10.0f;
    public float Size = 1.0f;

    private Text distanceText, TTE;
    public Camera cam;
    private GameObject Player;
    private bool caneate;
    /// <summary>
    /// Set only after a countdown. Two Player objects merge on contact only when both have it set,
    /// and the merge clears it again.
    /// </summary>
    public bool rdytostuck;
    private GameObject FoodShoot, target;
    private float oldSize = 1.0f;
    /// <summary>
    /// Countdown for rdytostuck: 20 seconds at first, then 10 seconds each time it is restarted.
    /// </summary>
    private float TimeToEateClone = 20.0f;
    /// <summary>
    /// Filled once, 0.2 seconds after Start, so enemies created later are not checked for the
    /// warning sound.
    /// </summary>
    public List<GameObject> EnemyList = new List<GameObject>();
    private Transform Light;
    private AudioSource EatSource, NonoSource, FuckSource;
    private AudioClip EatClip, NoNo, Fuck;
    private bool nonocan;
    private float nonodelay = 2.0f;
    private Text NickString;
    private Button ButtonShoot, ButtonDouble;
    private Vector3 toTarget;
    private int playerscore;
    private TrailRenderer Trail;

    void Start() {
        Trail = transform.Find("TM").GetComponent<TrailRenderer>();
        ButtonShoot = GameObject.Find("ButtonShoot").GetComponent<Button>();
        ButtonDouble = GameObject.Find("ButtonDouble").GetComponent<Button>();
        // Every instance, including clones made by Double, adds its own listeners to these shared
        // buttons, so one click acts on every copy.
        ButtonShoot.onClick.AddListener(() => Shoot());
        ButtonDouble.onClick.AddListener(() => Double());
        NickString = transform.Find("NickName/NickString").GetComponent<Text>();
        NickString.text = PlayerPrefs.GetString("Nick");
        EatSource = GameObject.Find("EatSource").GetComponent<AudioSource>();
        NonoSource = GameObject.Find("NonoSource").GetComponent<AudioSource>();
        FuckSource = GameObject.Find("FuckSource").GetComponent<AudioSource>();
        EatClip = Resources.Load<AudioClip>("Sound/Eating");
        NoNo = Resources.Load<AudioClip>("Sound/nono");
        Fuck = Resources.Load<AudioClip>("Sound/Fuck");
        Light = transform.GetChild(0);
        Light.gameObject.SetActive(false);
        target = GameObject.Find("target");
        FoodShoot = Resources.Load<GameObject>("Food/FoodShoot");
        rdytostuck = false;
        cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        Player = GameObject.Find("Player");
        this.Invoke("FindAllEnemies",0.2f);
    }

    private void FindAllEnemies() {
        EnemyList.AddRange(GameObject.FindGameObjectsWithTag("Enemy"));  //find all enemies
    }

    void Update () {
        // Trail length follows the whole part of Size. For example, Size 4.7 floors to 4 and gives
        // a 3 second trail. Sizes 2 and 8 or more match no case and keep the previous time.
        switch (Mathf.FloorToInt(Size)) {
            case 1:
                Trail.time = 1;
                break;
            case 3:
                Trail.time = 2;
                break;
            case 4:
                Trail.time = 3;
                break;
            case 5:
                Trail.time = 5;
                break;
            case 6:
                Trail.time = 6;
                break;
            case 7:
                Trail.time = 8;
                break;
        }

        // nonocan turns true once 2 seconds have passed since the last warning, and NonoVoid
        // resets both.
        nonodelay -= Time.deltaTime; // nono timer
        if (nonodelay <= 0) {
            nonocan = true; 
        }

        // Any larger enemy within 10 units calls NonoVoid, which plays at most once per 2 seconds.
        for (int i = 0; i < EnemyList.Count; i++) {
            if (EnemyList[i] != null) {
                float dist = Vector2.Distance(transform.position, EnemyList[i].transform.position);
                if (dist < 10 && Size < EnemyList[i].GetComponent<AIController>().Size) {
                    NonoVoid();
                }
            }
        }

        // Scale is forced to Size every frame, so a scale set elsewhere lasts only until the next
        // Update.
        transform.localScale = new Vector3(Size, Size, Size);

        if (!rdytostuck) {
            TimeToEateClone -= Time.deltaTime;
            if (TimeToEateClone <= 0.0f) {
                rdytostuck = true;
                TimeToEateClone = 10.0f;
            }
        }

        // Lerp from a to a+1 with t = 2*deltaTime adds 2*deltaTime, about 0.033 at 60 fps. This
        // happens only in a frame where Size has grown; AddSize zooms out separately.
        if (oldSize < Size) { // cam down
            cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, cam.orthographicSize + 1, Time.deltaTime * 2);
            oldSize = Size;
        }

        if (Player == null) {
            Player = GameObject.FindGameObjectWithTag("Player");
        }

        if (Player != null) {
            // The camera eases toward the tracked Player object, and the -10 z offset keeps it in
            // front of the 2D scene.
            cam.transform.position = Vector3.Lerp(cam.transform.position, Player.transform.position, 10.0f * Time.deltaTime) + new Vector3(0, 0, -10);
        }

        if (target == null) {
            target = GameObject.FindGameObjectWithTag("target");
        }

        // toTarget is used by Shoot and Double. Its length, not only its direction, scales their
        // push force.
        toTarget = target.transform.position - transform.position;

        if (target != null) {
            // The step shrinks with scale: with speed 10 the blob moves 20 units per second at
            // scale 1 and 10 at scale 2.
            transform.position = Vector2.MoveTowards(transform.position, target.transform.position, Time.deltaTime * speed / transform.localScale.x * 2); // ripositng
        }

        if (Input.GetKeyDown(KeyCode.M)) { //DEBUGER
            Size = 3;
        }

        // Keeps the blob inside the ±100 square that the food pool spawns in; each clamp also sets
        // z to 0.
        if (transform.position.x >= 100) {
           transform.position = new Vector3(99.99f,transform.position.y,0);
        }
        if (transform.position.x <= -100) {
            transform.position = new Vector3(-99.99f, transform.position.y, 0);
        }
        if (transform.position.y >= 100) {
            transform.position = new Vector3(transform.position.x, 99.99f, 0);
        }
        if (transform.position.y <= -100) {
            transform.position = new Vector3(transform.position.x, -99.99f, 0);
        }
    }

    /// <summary>
    /// Handles trigger contacts with three tags: FoodShoot objects (only while their FScanEat flag
    /// is set), pooled Food, and DeadPlanet.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll) {
        if (coll.gameObject.tag == "FoodShoot" && coll.gameObject.GetComponent<FoodShootController>().FScanEat) {
            Light.gameObject.SetActive(true);
            Invoke("LightOff", 0.2f);
            SendScore(1);
            // Shot food adds a flat 0.5 to Size and is destroyed. Pooled food is only deactivated,
            // so PoolingEat can respawn it.
            AddSize(Size + 0.5f);
            Destroy(coll.gameObject);
        }
        if (coll.gameObject.tag == "Food") {
            Light.gameObject.SetActive(true);
            Invoke("LightOff", 0.2f);
            // Pooled food adds 0.05 up to Size 3 and 0.01 above it.
            if (Size > 3) {
                AddSize(Size + 0.01f);
            }
            else{
                AddSize(Size + 0.05f);
            }
            SendScore(1);
            coll.gameObject.SetActive(false);
        }
        if (coll.gameObject.tag == "DeadPlanet") {
            if (Size >= 3) {
                coll.gameObject.SetActive(false);
                // A blob of Size 3 or more splits here: Size drops to a third and two clones
                // appear (i = 1 and 2). For example, Size 9 becomes 3 and the clones start at
                // scale 1, but each clone's own Update then rescales it to its Size field.
                Size = Size / 3;
                for (int i = 1; i < 3; i++) {
                    GameObject CopyPlayer = Instantiate(gameObject, transform.position, Quaternion.identity);
                    CopyPlayer.transform.localScale = new Vector3((Size/3), (Size / 3), (Size / 3));
                }
            }
        }
    }

    /// <summary>
    /// On contact with another Player, when both are ready, the larger sets its Size to the sum and
    /// destroys the other at once. The smaller hands the sum to the larger and schedules its own
    /// destruction after 0.2 seconds. Equal sizes, or a side that is not ready, do nothing.
    /// </summary>
    void OnCollisionStay2D(Collision2D coll) {
        if (coll.gameObject.tag == "Player" && coll.gameObject.GetComponent<PlayerControll>().Size < Size && rdytostuck == true && coll.gameObject.GetComponent<PlayerControll>().rdytostuck == true) {
            AddSize(coll.gameObject.GetComponent<PlayerControll>().Size + Size);
            Destroy(coll.gameObject); 
            rdytostuck = false;
        }
        if (coll.gameObject.tag == "Player" && coll.gameObject.GetComponent<PlayerControll>().Size > Size && rdytostuck == true && coll.gameObject.GetComponent<PlayerControll>().rdytostuck == true) {
            coll.gameObject.GetComponent<PlayerControll>().AddSize(coll.gameObject.GetComponent<PlayerControll>().Size + Size);
            Invoke("DestroyThisGO", 0.2f);
            rdytostuck = false;
        }
        // Eating a smaller enemy adds a share of its size that shrinks as this blob grows: half
        // below 3, a third below 6, a quarter below 9, a fifth otherwise. For example, Size 4
        // eating an enemy of 3 becomes 5.
        if (coll.gameObject.tag == "Enemy" && coll.gameObject.GetComponent<AIController>().Size < Size) {
            SendScore(1);
            EatSource.clip = EatClip;
            EatSource.Play();
            if(Size < 3) {
                AddSize(coll.gameObject.GetComponent<AIController>().Size/2 + Size);
            }
            else if (Size < 6) {
                AddSize(coll.gameObject.GetComponent<AIController>().Size / 3 + Size);
            }
            else if (Size < 9) {
                AddSize(coll.gameObject.GetComponent<AIController>().Size / 4 + Size);
            }
            else {
                AddSize(coll.gameObject.GetComponent<AIController>().Size / 5 + Size);
            }
            coll.gameObject.SetActive(false);
        }
        // A larger enemy gains this blob's Size. The IsInvoking check makes the transfer and sound
        // happen only once while destruction is pending.
        if (coll.gameObject.tag == "Enemy" && coll.gameObject.GetComponent<AIController>().Size > Size && !IsInvoking("DestroyThisGO")) {
            coll.gameObject.GetComponent<AIController>().Size = coll.gameObject.GetComponent<AIController>().Size + Size;
            FuckSource.clip = Fuck;
            FuckSource.Play();
            Invoke("DestroyThisGO", 0.2f);
        }
    }

    /// <summary>
    /// Sets Size outright, so callers pass the new total, not an increment.
    /// </summary>
    void AddSize(float size) {
        Size = size;
        // Vector3.Lerp clamps t to 1, so this jumps straight to the new scale.
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(Size, Size, Size), 2.0f);
        // Each gain zooms the camera out by 0.3 until orthographicSize reaches 28.
        if (cam.orthographicSize < 28) cam.orthographicSize+=0.3f;
    }

    /// <summary>
    /// Needs Size of at least 2 and costs 0.5 Size. The shot is pushed along toTarget scaled by
    /// 500.
    /// </summary>
    public void Shoot() {
        Debug.Log("Shoot");
        if (Size >= 2) {
            Size -= 0.5f;
            GameObject shoot = Instantiate(FoodShoot, transform.position, Quaternion.identity);
            shoot.gameObject.name = "ShootFood";
            shoot.gameObject.tag = "FoodShoot";
            shoot.gameObject.GetComponent<Rigidbody2D>().AddForce(toTarget * 500);
        }
    }

    /// <summary>
    /// Needs Size of at least 2 and halves it, for example 5 into two blobs of 2.5. The clone is
    /// named and tagged Player so merging and the camera lookups find it, and it is pushed toward
    /// the target.
    /// </summary>
    public void Double() {
        Debug.Log("Double");
        if (Size >= 2) {
            Size /= 2;
            transform.localScale = new Vector3(transform.localScale.x / 2, transform.localScale.y / 2, transform.localScale.z / 2);
            GameObject CopyPlayer = Instantiate(gameObject, transform.position, Quaternion.identity);
            CopyPlayer.gameObject.name = "Player";
            CopyPlayer.gameObject.tag = "Player";
            CopyPlayer.gameObject.GetComponent<PlayerControll>().Size = Size;
            CopyPlayer.GetComponent<Rigidbody2D>().AddForce(toTarget * 500);
        }
    }

    void DestroyThisGO() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Ends the 0.2 second eat flash and plays the eat sound.
    /// </summary>
    void LightOff() {
        EatSource.clip = EatClip;
        EatSource.Play();
        Light.gameObject.SetActive(false);
    }

    /// <summary>
    /// The 2 second gate keeps repeated nearby-enemy checks from replaying the warning every frame.
    /// </summary>
    void NonoVoid() {
        if (nonocan == true) {
            NonoSource.clip = NoNo;
            NonoSource.Play();
            nonocan = false;
            nonodelay = 2.0f;
        }
    }

    /// <summary>
    /// Every instance reports under the same Nick, and ScoreManager overwrites that entry, so it
    /// holds the count of whichever instance scored last.
    /// </summary>
    private void SendScore(int s) {
        playerscore = playerscore + s;
        GameObject.Find("LeaderBoard").GetComponent<ScoreManager>().SaveYourData(PlayerPrefs.GetString("Nick"),playerscore);
    }
}
