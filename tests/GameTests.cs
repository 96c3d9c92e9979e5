/*
 * Each test drives the game through Host commands (nick, click, drag, release, axis, key), lets
 * game time pass with Host.Wait, then checks object state, scores and the lines written to the
 * console. The constructor sends console output into a StringWriter, seeds Random with 7 and
 * starts the host. Enter, Place and PlaceBot clear or arrange the world so that a test controls
 * what touches the blob. Tests share the console and the engine's static state, which is why the
 * assembly attribute turns off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as example/ does, Menu first, and drives it with the same commands,
/// or places objects where its job needs them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything the game writes to the console; Lines reads it back to count log lines,
    /// so a line counts only if, once trimmed, it matches the given text exactly.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one with an empty log
    /// and the same seed.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
        // A fixed seed makes spawn positions and other random choices repeat from run to run,
        // which the exact counts and positions below depend on.
        UnityEngine.Random.InitState(7);
        Host.Start();
    }

    // Enters MainScene as Bob, then moves food, bots and planets far off, so that only what a test
    // places is near the blob.
    static PlayerControll Enter()
    {
        Host.Run("nick Bob");
        Host.Run("click Start");
        // The scene loads between 0.18 s and 0.22 s after Start (see
        // StartSavesTheNickAndLoadsTheGameAfterADelay), so 0.3 s is past the load.
        Host.Wait(0.3f);
        int index = 0;
        foreach (string tag in new[] { "Food", "Enemy", "DeadPlanet" })
        {
            // index grows across all three tags, so each moved object gets its own spot: the first
            // goes to x -1000, the next to -1020, then -1040, and none lands on another.
            foreach (GameObject far in GameObject.FindGameObjectsWithTag(tag)) far.transform.position = new Vector3(-1000f - 20f * index++, -1000f);
        }
        // After the clearing, the first Player-tagged blob is the one the test drives.
        return Blobs()[0];
    }

    // Enters with a blob of size 2 whose target is 1 to its right.
    static PlayerControll EnterAimingRight()
    {
        PlayerControll blob = Enter();
        blob.Size = 2f;
        GameObject.Find("target").transform.localPosition = new Vector3(1f, 0f);
        // One 0.02 s frame lets the new size and aim take effect before the test clicks. Size 2 is
        // the least that Shoot and Double act on.
        Host.Wait(0.02f);
        return blob;
    }

    /// <summary>
    /// Returns every Player-tagged blob, so after a split or a Dead Planet hit it holds each piece.
    /// </summary>
    static PlayerControll[] Blobs() => GameObject.FindGameObjectsWithTag("Player").Select(blob => blob.GetComponent<PlayerControll>()).ToArray();

    static GameObject Place(string tag, Vector3 position)
    {
        // Whichever object of the tag is found gets moved. With none left active, the next line
        // throws and the test fails.
        GameObject placed = GameObject.FindGameObjectWithTag(tag);
        placed.transform.position = position;
        return placed;
    }

    static AIController PlaceBot(Vector3 position, float size)
    {
        var bot = Place("Enemy", position).GetComponent<AIController>();
        bot.Size = size;
        // Zero speed keeps the bot where it was placed, so the overlap the test sets up still
        // holds on the next frame.
        bot.speed = 0f;
        return bot;
    }

    static ScoreManager Board() => GameObject.Find("LeaderBoard").GetComponent<ScoreManager>();

    /// <summary>
    /// Single fails the test if the nick is missing from the leaderboard or appears twice.
    /// </summary>
    static int Score(string nick) => Board().psList.Single(row => row.NickName == nick).Score;

    static string Nick(Component bot) => bot.transform.Find("BotNickName/NickString").GetComponent<Text>().text;

    /// <summary>
    /// Trim strips a trailing '\r', so the count works with either line ending.
    /// </summary>
    int Lines(string line) => output.ToString().Split('\n').Count(written => written.Trim() == line);

    static AudioSource[] Sources() =>
        new[] { "MainSource", "EatSource", "NonoSource", "FuckSource" }.Select(source => GameObject.Find(source).GetComponent<AudioSource>()).ToArray();

    [Fact]
    public void TheMenuShowsTheAdLogsAnalyticsAndKeepsOneMusicSource()
    {
        Assert.Equal(1, Lines("Appodeal: ad type 16 shown"));
        Assert.Equal(1, Lines("Flurry: event Main menu"));
        Assert.Equal(1, Lines("Google Analytics: event Пользователь видит / Главное меню игры"));
        Assert.Equal(1, Lines("Google Analytics: screen Главное меню"));
        GameObject music = GameObject.Find("MainSource");
        // The round trip Menu, MainScene, Menu checks that returning to the menu reuses the music
        // object. After the rename no other object is named MainSource, so no second copy was
        // made.
        Enter();
        SceneManager.LoadScene("Menu");
        Host.Wait(0.04f);
        Assert.Same(music, GameObject.Find("MainSource"));
        music.name = "Kept";
        Assert.Null(GameObject.Find("MainSource"));
    }

    [Fact]
    public void StartSavesTheNickAndLoadsTheGameAfterADelay()
    {
        Host.Run("nick Bob");
        Host.Run("click Start");
        Host.Wait(0.18f);
        // At 0.18 s after the click the menu is still showing; by 0.22 s MainScene has loaded.
        Assert.Equal("Menu", Engine.Scene);
        Host.Wait(0.04f);
        Assert.Equal("MainScene", Engine.Scene);
        Assert.Equal("Bob", PlayerPrefs.GetString("Nick"));
        PlayerControll blob = Blobs()[0];
        Assert.Equal("Bob", blob.transform.Find("NickName/NickString").GetComponent<Text>().text);
        Place("Food", blob.transform.position);
        Host.Wait(0.02f);
        // Food on the blob is eaten within one frame and adds 1 to Bob's leaderboard row.
        Assert.Equal(1, Score("Bob"));
    }

    [Fact]
    public void AOneLetterNickBecomesPlayer()
    {
        Host.Run("nick B");
        Host.Run("click Start");
        // The nick is checked and saved at the click itself, before the delayed load; one letter
        // is too short and becomes "Player".
        Assert.Equal("Player", PlayerPrefs.GetString("Nick"));
    }

    [Fact]
    public void ExitQuits()
    {
        Assert.False(Host.Run("click Exit"));
    }

    [Fact]
    public void ADragMovesTheTargetTheBlobAndTheCamera()
    {
        PlayerControll blob = Enter();
        Transform target = GameObject.Find("target").transform;
        var knob = (RectTransform)GameObject.Find("Joystick").transform.GetChild(0);
        // The joystick area maps a drag to (150, 100) as horizontal 0.5, so (200, 100) is full
        // right and the knob stops at 100.
        Host.Run("drag 200 100");
        Host.Wait(1f);
        Assert.InRange(blob.transform.position.x, 5f, 21f);
        Assert.Equal(0f, blob.transform.position.y, 3);
        // The target sits between 1 and 1.5 units in front of the blob, and its parent follows the
        // blob to within 2 units.
        Assert.InRange(target.localPosition.x, 1f, 1.5f);
        Assert.InRange(target.parent.position.x, blob.transform.position.x - 2f, blob.transform.position.x + 2f);
        Assert.Equal(100f, knob.anchoredPosition.x);
        Host.Run("release");
        Assert.Equal(0f, knob.anchoredPosition.x);
        // The axis command moves the blob with no joystick input, here upward.
        Host.Run("axis 0 1");
        Host.Wait(0.5f);
        Assert.True(blob.transform.position.y > 2f);
    }

    [Fact]
    public void ABiggerBlobStepsLessAndStaysInsideTheWorld()
    {
        PlayerControll blob = Enter();
        blob.transform.position = new Vector3(-10f, 0f);
        Host.Wait(0.02f);
        // At size 1 one 0.02 s frame moves the blob from -10 to -9.6, which is 0.4 units or 20 per
        // second. At size 2 the step halves to 0.2, so the step goes as one over size.
        Assert.Equal(-9.6f, blob.transform.position.x, 3);
        blob.Size = 2f;
        blob.transform.position = new Vector3(-10f, 0f);
        Host.Wait(0.02f);
        Assert.Equal(-9.8f, blob.transform.position.x, 3);
        // The world is bounded at ±100 on each axis: a blob set to (150, -150) comes back inside
        // within one frame.
        blob.transform.position = new Vector3(150f, -150f);
        Host.Wait(0.02f);
        Assert.InRange(blob.transform.position.x, 99f, 99.99f);
        Assert.InRange(blob.transform.position.y, -99.99f, -99f);
    }

    [Fact]
    public void TheJoystickMapsBothPivotsAndClampsToLengthOne()
    {
        Enter();
        GameObject stick = GameObject.Find("Joystick");
        var joystick = stick.GetComponent<Joystick>();
        Host.Run("drag 150 100");
        // Worked numbers: a drag to (150, 100) gives (0.5, 0). A drag to (200, 200) gives (1, 1),
        // which has length 1.414 and is cut to (0.7071, 0.7071).
        Assert.Equal(0.5f, joystick.Horizontal(), 3);
        Assert.Equal(0f, joystick.Vertical(), 3);
        Host.Run("drag 200 200");
        Assert.Equal(0.7071f, joystick.Horizontal(), 3);
        Assert.Equal(0.7071f, joystick.Vertical(), 3);
        var area = (RectTransform)stick.transform;
        // With the pivot at the top right and the area at (200, 200), a drag to (50, 150) gives
        // (-0.5, 0.5), so the mapping takes the pivot into account.
        area.pivot = new Vector2(1f, 1f);
        area.localPosition = new Vector3(200f, 200f);
        Host.Run("drag 50 150");
        Assert.Equal(-0.5f, joystick.Horizontal(), 3);
        Assert.Equal(0.5f, joystick.Vertical(), 3);
    }

    [Fact]
    public void ThePoolsFillTheWorldAndBringBackWhatIsDisabled()
    {
        Host.Run("click Start");
        Host.Wait(0.3f);
        // The pools hold 200 food, 15 bots and 7 Dead Planets, all placed within the ±100 bounds.
        Assert.Equal(200, GameObject.FindGameObjectsWithTag("Food").Length);
        Assert.Equal(15, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Equal(7, GameObject.FindGameObjectsWithTag("DeadPlanet").Length);
        foreach (GameObject spawned in new[] { "Food", "Enemy", "DeadPlanet" }.SelectMany(GameObject.FindGameObjectsWithTag))
        {
            Assert.InRange(spawned.transform.position.x, -100f, 100f);
            Assert.InRange(spawned.transform.position.y, -100f, 100f);
        }
        GameObject food = GameObject.FindGameObjectWithTag("Food");
        AIController bot = PlaceBot(new Vector3(50f, 50f), 4f);
        food.SetActive(false);
        bot.gameObject.SetActive(false);
        // One frame is enough for the pools to switch a disabled food and bot back on. The bot
        // comes back reset to size 1 and speed 8.
        Host.Wait(0.02f);
        Assert.True(food.activeSelf);
        Assert.True(bot.gameObject.activeSelf);
        Assert.Equal(1f, bot.Size);
        Assert.Equal(8f, bot.speed);
    }

    [Fact]
    public void ARespawnedBotEntersTheLeaderboardWithAScoreOfOne()
    {
        Enter();
        AIController bot = PlaceBot(new Vector3(50f, 50f), 1f);
        Place("Food", bot.transform.position);
        Host.Wait(0.02f);
        bot.gameObject.SetActive(false);
        Host.Wait(0.02f);
        // Eating the food raised the bot's score to 2; after its respawn the same nick shows 1
        // again.
        Assert.Equal(1, Score(Nick(bot)));
    }

    [Fact]
    public void EatingFoodGrowsTheBlobScoresFlashesAndPlaysTheSound()
    {
        PlayerControll blob = Enter();
        var camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        float view = camera.orthographicSize;
        GameObject light = blob.transform.GetChild(0).gameObject;
        Place("Food", blob.transform.position);
        Host.Wait(0.02f);
        // Below size 3 a food adds 0.05: 1 becomes 1.05. The child light switches on and is off
        // again 0.2 s later, and the camera zooms out.
        Assert.Equal(1.05f, blob.Size, 3);
        Assert.Equal(1, Score("Bob"));
        Assert.True(light.activeSelf);
        Assert.True(camera.orthographicSize > view);
        Assert.Equal(1f, blob.transform.Find("TM").GetComponent<TrailRenderer>().time);
        Host.Wait(0.2f);
        Assert.False(light.activeSelf);
        Assert.Equal(1, Lines("EatSource plays Eating"));
    }

    [Fact]
    public void FoodGrowsABlobAboveSizeThreeByLess()
    {
        PlayerControll blob = Enter();
        blob.Size = 3.5f;
        Host.Wait(0.02f);
        Place("Food", blob.transform.position);
        Host.Wait(0.02f);
        // Above size 3 a food adds only 0.01 (3.5 becomes 3.51), and the trail time doubles to 2.
        Assert.Equal(3.51f, blob.Size, 3);
        Assert.Equal(2f, blob.transform.Find("TM").GetComponent<TrailRenderer>().time);
    }

    [Theory]
    [InlineData(2f, 1f, 2.5f)]
    [InlineData(4f, 3f, 5f)]
    [InlineData(7f, 4f, 8f)]
    [InlineData(10f, 5f, 11f)]
    [InlineData(2.8f, 1f, 3.3f)]
    [InlineData(3f, 1.5f, 3.5f)]
    public void AnEatenBotGivesAShareThatDropsAsTheBlobGrows(float size, float botSize, float grown)
    {
        PlayerControll blob = Enter();
        blob.Size = size;
        Host.Wait(0.02f);
        AIController bot = PlaceBot(blob.transform.position, botSize);
        Host.Wait(0.02f);
        Assert.Equal(grown, blob.Size, 3);
        Assert.Equal(1, Score("Bob"));
        Assert.Equal(1, Lines("EatSource plays Eating"));
        // The eaten bot does not stay under the blob; it is placed somewhere else.
        Assert.NotEqual(blob.transform.position, bot.transform.position);
    }

    [Fact]
    public void ShootCostsHalfAndThrowsMassThatBecomesEdible()
    {
        PlayerControll blob = EnterAimingRight();
        Host.Run("click ButtonShoot");
        // Shooting takes size 2 down to 1.5 and throws the mass to the right faster than 5 units
        // per second.
        Assert.Equal(1.5f, blob.Size);
        GameObject shot = GameObject.FindGameObjectWithTag("FoodShoot");
        Assert.True(shot.GetComponent<Rigidbody2D>().velocity.x > 5f);
        var mass = shot.GetComponent<FoodShootController>();
        Host.Wait(0.46f);
        // The mass is not yet edible at 0.46 s but is at 0.52 s. Once eaten it returns the 0.5,
        // back to size 2.
        Assert.False(mass.FScanEat);
        Host.Wait(0.06f);
        Assert.True(mass.FScanEat);
        shot.transform.position = blob.transform.position;
        Host.Wait(0.02f);
        Assert.Equal(2f, blob.Size, 3);
    }

    [Fact]
    public void ShootAndDoubleDoNothingBelowSizeTwo()
    {
        PlayerControll blob = Enter();
        blob.Size = 1.9f;
        Host.Run("click ButtonShoot");
        Host.Run("click ButtonDouble");
        Assert.Equal(1.9f, blob.Size);
        Assert.Single(Blobs());
        Assert.Null(GameObject.FindGameObjectWithTag("FoodShoot"));
    }

    [Fact]
    public void DoubleSplitsTheBlobAndTheHalvesMergeOnceBothAreReady()
    {
        PlayerControll blob = EnterAimingRight();
        Host.Run("click ButtonDouble");
        // The split gives two halves of size 1, and the second flies off in the aim direction.
        Assert.Equal(new[] { 1f, 1f }, Blobs().Select(half => half.Size));
        Assert.True(Blobs()[1].GetComponent<Rigidbody2D>().velocity.x > 5f);
        Place("Food", blob.transform.position);
        // The halves are still apart after 19 s but have merged by 20.5 s. The merged blob keeps
        // the food eaten in between (1 + 1 + 0.05), with 1e-4 allowed for rounding.
        Host.Wait(19f);
        Assert.Equal(2, Blobs().Length);
        Host.Wait(1.5f);
        Assert.True(Blobs().Single().Size >= 2.05f - 1e-4f);
    }

    [Fact]
    public void ADeadPlanetSplitsABlobOfSizeThreeIntoThirds()
    {
        PlayerControll blob = Enter();
        blob.Size = 2.9f;
        Host.Wait(0.02f);
        GameObject planet = Place("DeadPlanet", blob.transform.position);
        Host.Wait(0.02f);
        // At size 2.9 the planet does nothing. At exactly 3 it splits the blob into three of size
        // 1, stays active, and ends more than 1 unit from the first blob.
        Assert.Single(Blobs());
        blob.Size = 3f;
        Host.Wait(0.02f);
        Assert.Equal(new[] { 1f, 1f, 1f }, Blobs().Select(third => third.Size));
        Assert.True(planet.activeSelf);
        Assert.True(Vector2.Distance(planet.transform.position, blob.transform.position) > 1f);
    }

    [Fact]
    public void ABiggerBotNearbyWarnsAndOneTouchingEatsTheBlob()
    {
        PlayerControll blob = Enter();
        AIController bot = PlaceBot(blob.transform.position + new Vector3(8f, 0f), 3f);
        Host.Wait(4f);
        // A bot of size 3 eight units away sets off the warning sound twice in 4 s.
        Assert.Equal(2, Lines("NonoSource plays nono"));
        bot.transform.position = blob.transform.position;
        Host.Wait(0.02f);
        Assert.True(bot.Size >= 4f);
        Assert.Equal(1, Lines("FuckSource plays Fuck"));
        // Unity's overloaded == makes a destroyed blob compare equal to null.
        Assert.True(blob == null);
    }

    [Fact]
    public void BotsGetANicknameWanderEatFoodAndShotMassAndScore()
    {
        PlayerControll blob = Enter();
        AIController bot = PlaceBot(new Vector3(50f, 50f), 1f);
        bot.speed = 10f;
        Host.Wait(0.1f);
        // At speed 10 the bot wanders more than 1 unit in 0.1 s. It starts with a score of 1, so
        // one food brings it to 2.
        Assert.True(Vector2.Distance(bot.transform.position, new Vector2(50f, 50f)) > 1f);
        bot.speed = 0f;
        Place("Food", bot.transform.position);
        Host.Wait(0.02f);
        Assert.Equal(1.05f, bot.Size, 3);
        Assert.Equal(2, Score(Nick(bot)));
        blob.Size = 2f;
        Host.Run("click ButtonShoot");
        GameObject.FindGameObjectWithTag("FoodShoot").transform.position = bot.transform.position;
        // The shot mass is not yet edible at 0.3 s, so the bot's size stays 1.05; by 0.6 s it has
        // eaten the mass and gained 0.5.
        Host.Wait(0.3f);
        Assert.Equal(1.05f, bot.Size, 3);
        Host.Wait(0.3f);
        Assert.Equal(1.55f, bot.Size, 3);
    }

    [Fact]
    public void ABotEatsASmallerBotThatThenComesBack()
    {
        Enter();
        AIController[] bots = GameObject.FindGameObjectsWithTag("Enemy").Take(2).Select(bot => bot.GetComponent<AIController>()).ToArray();
        bots[0].Size = 2f;
        foreach (AIController bot in bots) bot.transform.position = new Vector3(50f, 50f);
        Host.Wait(0.02f);
        // Size 2 eating size 1 gains half, giving 2.5. The smaller bot comes back active at size
        // 1, away from where it was eaten.
        Assert.Equal(2.5f, bots[0].Size, 3);
        Assert.True(bots[1].gameObject.activeSelf);
        Assert.Equal(1f, bots[1].Size);
        Assert.True(Vector2.Distance(bots[1].transform.position, new Vector2(50f, 50f)) > 1f);
    }

    [Fact]
    public void TheLeaderboardShowsTheFiveBestScoresBestFirst()
    {
        Enter();
        string[] nicks = { "Ann", "Ben", "Cid", "Dan", "Eve", "Fay" };
        int[] scores = { 9, 7, 8, 6, 5, 4 };
        for (int row = 0; row < nicks.Length; row++) Board().SaveYourData(nicks[row], scores[row]);
        Host.Wait(0.02f);
        string[] labels = Enumerable.Range(1, 5).Select(place => GameObject.Find("Number" + place).GetComponent<Text>().text).ToArray();
        // Six rows are saved and only the top five are shown, highest first, each as nick and
        // score; Fay with 4 is left out.
        Assert.Equal(new[] { "Ann 9", "Cid 8", "Ben 7", "Dan 6", "Eve 5" }, labels);
    }

    [Fact]
    public void WithNoBlobLeftTheMenuReturnsAndShowsAnInterstitial()
    {
        PlayerControll blob = Enter();
        int shown = Lines("Appodeal: ad type 2 shown");
        PlaceBot(blob.transform.position, 3f);
        // After the blob is eaten the game still shows MainScene at 1.5 s, is back at Menu by 1.6
        // s, and writes one more "ad type 2" line.
        Host.Wait(1.5f);
        Assert.Equal("MainScene", Engine.Scene);
        Host.Wait(0.1f);
        Assert.Equal("Menu", Engine.Scene);
        Assert.Equal(shown + 1, Lines("Appodeal: ad type 2 shown"));
    }

    [Fact]
    public void TheSoundButtonMutesAndUnmutesTheFourSources()
    {
        Enter();
        Image icon = GameObject.Find("Sound").GetComponent<Image>();
        Host.Run("click Sound");
        Host.Wait(0.02f);
        // Each click flips mute on all four sources and swaps the icon sprite between SoundOff and
        // SoundOn.
        Assert.All(Sources(), source => Assert.True(source.mute));
        Assert.Equal("SoundOff", icon.sprite.name);
        Host.Run("click Sound");
        Host.Wait(0.02f);
        Assert.All(Sources(), source => Assert.False(source.mute));
        Assert.Equal("SoundOn", icon.sprite.name);
    }

    [Fact]
    public void KeyMSetsTheSizeToThree()
    {
        PlayerControll blob = Enter();
        Host.Run("key M");
        Host.Wait(0.02f);
        // Pressing M sets the blob's size to exactly 3 within one frame.
        Assert.Equal(3f, blob.Size);
    }
}
