/*
 * When the object starts, logs one event and one screen view to Google Analytics.
 */
using UnityEngine;

public class GASendHit : MonoBehaviour {

	void Start () {
        GoogleAnalytics.instance.LogEvent("Пользователь видит", "Главное меню игры");
        GoogleAnalytics.instance.LogScreen("Главное меню");
    }
	
}
