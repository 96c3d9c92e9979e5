using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Analytics;
using AppodealAds.Unity.Api;

public class MenuController : MonoBehaviour {

    private const int InterstitialAd = 2;
    private const int MrecAd = 16;

    /**
	 * Called at the first frame to initialize game objects and to set some flags.
	 */
    void Start ()
    {
        //Cheking for showing advertisement at first start
        Appodeal.confirm(InterstitialAd);

        //Advertisement initialization
        Appodeal.initialize("YOUR_APPODEAL_APP_KEY", InterstitialAd);
        // Each ad type is initialized separately, before the MREC is shown.
        Appodeal.initialize("YOUR_APPODEAL_APP_KEY", MrecAd);
        Appodeal.show(MrecAd);

        //Flurry analytics initialization
        FlurryAndroid.SetLogEnabled (true);
        MonoSingleton<Flurry>.Instance.StartSession ("YOUR_FLURRY_API_KEY", "YOUR_FLURRY_API_KEY");
        MonoSingleton<Flurry>.Instance.LogEvent ("Main menu");

        //If it's the first start, no advertisement will be shown
        if ( isFirstStart ) isFirstStart = false;
        else Appodeal.show (InterstitialAd);

        //Getting nick data for field input
        nick = GameObject.Find ( "Nick" ).GetComponent<InputField>();
	}

    private InputField nick;
    /// <summary>
    /// Static, so the flag lives for the whole process rather than one menu instance; reloading the
    /// menu scene sees false and shows the interstitial.
    /// </summary>
    private static bool isFirstStart = true;

    /**
	 * Starts the game with entered nick or with the default one.
	 */
    public void StartGame()
    {
        /*
		 * If the nick is haven't entered, assigning the player a default one
		 */
		if ( nick.text.Length > 1 ) PlayerPrefs.SetString ( "Nick", nick.text );
		else PlayerPrefs.SetString ( "Nick", "Player" );

		/*
		 * Adding a delay. We need it to can load data from PlayerPrefs
		 */
        Invoke ( "ST", 0.2f );
    }
	/// <summary>
	/// Runs 0.2 seconds after StartGame via Invoke, which finds the method by its name string;
	/// renaming ST breaks the call silently.
	/// </summary>
	private void ST() { SceneManager.LoadScene ( "MainScene" ); }

    /**
     * Just exits the game.
     */
    public void Exit() { Application.Quit(); }
}
