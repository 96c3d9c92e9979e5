/*
 * Drives one computer-controlled blob: it wanders toward random points, grows by eating food,
 * edible shots, smaller players and smaller bots, and reports its score to the leaderboard. Size
 * is the shared state: Update turns it into scale and into slower movement, and the collision
 * handlers raise it through AddSize. When a bot meets a larger bot it deactivates itself, and
 * EnemyPool then calls Reset before reactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AIController : MonoBehaviour {
    public float speed = 10f;
    public float Size = 1f;

    Transform Light;
    Vector3 TargetPos;
    /// <summary>
    /// True while a target is pending; cleared on arrival so the next Update picks a new point.
    /// </summary>
    bool changepos;
    private Text BotNickName;

    /// <summary>
    /// Running total sent with the nickname on every score change.
    /// </summary>
    int botscore;
    private string[] botnames = new string [] { "Adam", "Limbo", "Kovacic", "Denis", "Andry", "Amanda", "Jhon", "Svitlo", "Vegos", "Simbat",
        "ForeverAlone", "Jermy", "Planet", "Winter", "Snow", "Simbo", "Sun", "Mom", "Kerbi", "Mio", "Barbi", "Ball", "Sake", "Marce", "Earth", "Lake",
        "Tatoo", "Popy", "xXx", "SJ", "MP", "HP", "Game", "Funny", "Amazing", "Magazine", "Laso"};
    

    void Start () {
        BotNickName = transform.Find("BotNickName/NickString").GetComponent<Text>();
        int randomnick = Random.Range(0, botnames.Length);
        BotNickName.text = botnames[randomnick];
        // Registers the bot on the leaderboard with a score of 1 as soon as it spawns.
        SendScore(1);
        Light = transform.Find("Light");
        Light.gameObject.SetActive(false);
    }

    void Update () {
        // Re-applied every frame, so scale always follows Size.
        transform.localScale = new Vector3(Size, Size, Size);
        if (!changepos) {
            // Integer Random.Range excludes its upper bound, so each coordinate falls in -100..99.
            TargetPos = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), 0f);
            changepos = true;
        }
        // MoveTowards lands exactly on the target, so arrival is detected here.
        if (transform.position == TargetPos) {
            changepos = false;
        }

        // Step shrinks as the bot grows: with speed 10, scale 2 and a 0.02 s frame, it moves 10 *
        // 0.02 / 2 * 2 = 0.2 units.
        transform.position = Vector2.MoveTowards(transform.position, TargetPos, Time.deltaTime * speed / transform.localScale.x * 2);
    }
    void OnTriggerStay2D(Collider2D coll) {
        // Shots are edible only once FScanEat turns true, which FoodShootController does 0.5 s
        // after the shot appears.
        if (coll.gameObject.tag == "FoodShoot" && coll.gameObject.GetComponent<FoodShootController>().FScanEat == true) {
            Light.gameObject.SetActive(true);
            Invoke("LightOff", 0.2f);
            AddSize(Size + 0.5f);
            Destroy(coll.gameObject);
            SendScore(1);
        }
        if (coll.gameObject.tag == "Food") {
            Light.gameObject.SetActive(true);
            Invoke("LightOff", 0.2f);
            // Growth from food slows past size 3: +0.01 instead of +0.05.
            if (Size > 3f) {
                AddSize(Size + 0.01f);
            }
            else
                AddSize(Size + 0.05f);
            SendScore(1);
            coll.gameObject.SetActive(false);
        }
    }
    void OnCollisionStay2D(Collision2D coll)
    {

        // Eating a smaller player adds half its size: a bot of 3 eating a player of 2 becomes 4.
        if (coll.gameObject.tag == "Player" && coll.gameObject.GetComponent<PlayerControll>().Size < Size)
        {
            SendScore(1);
            AddSize(coll.gameObject.GetComponent<PlayerControll>().Size / 2f + Size);
            Destroy(coll.gameObject);
        }

        if (coll.gameObject.tag == "Enemy" && coll.gameObject.GetComponent<AIController>().Size < Size)
        {
            SendScore(1);
            coll.gameObject.SetActive(false);
            // Gain shrinks by size tier (divisor 2, 3, 4, 5): a bot of 4 eating a bot of 1.5
            // becomes 4.5.
            if (Size < 3f){ 
             AddSize(coll.gameObject.GetComponent<AIController>().Size / 2f + Size);
            }
            else if (Size < 6f)
            {
                AddSize(coll.gameObject.GetComponent<AIController>().Size / 3f + Size);
            }
            else if (Size < 9f)
            {
                AddSize(coll.gameObject.GetComponent<AIController>().Size / 4f + Size);
            }
            else
            {
                AddSize(coll.gameObject.GetComponent<AIController>().Size / 5f + Size);
            }


        }
        // The smaller bot removes itself; equal sizes trigger neither branch.
        if(coll.gameObject.tag == "Enemy" && coll.gameObject.GetComponent<AIController>().Size > Size) {
            gameObject.SetActive(false);
        }
    }

    public void Reset() {
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        int randomnick = Random.Range(0, botnames.Length);
        BotNickName.text = botnames[randomnick];
        botscore = 0;
        // Score restarts at 1 under a fresh random name.
        SendScore(1);
        speed = 8f;
        Size = 1f;
    }
    /// <summary>
    /// Takes the new absolute size, not an increment; Lerp clamps t to 1, so scale jumps straight
    /// to Size.
    /// </summary>
    void AddSize(float size) {
        Size = size;
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(Size, Size, Size), 2f);
        
    }
    void LightOff() {
        Light.gameObject.SetActive(false);
    }

    void SendScore(int s)
    {
        botscore += s;
        // Looks up the leaderboard object on every call.
        GameObject.Find("LeaderBoard").GetComponent<ScoreManager>().SaveYourData(BotNickName.text, botscore);
    }

}
