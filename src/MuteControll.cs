/*
 * Switches mute on four AudioSources found by name and swaps the Sound button sprite. InputMute
 * only counts presses, and Update applies the state: a count of 1 mutes everything, and a count of
 * 2 unmutes and resets the count to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MuteControll : MonoBehaviour {
    private AudioSource EatSource;
    private AudioSource NonoSource;
    private AudioSource FuckSource;
    private AudioSource MainSource;
    private Sprite[] Atlas;
    private Sprite On;
    private Sprite Off;
    private int CountInpute;
    private Button Sound;

	void Start () {
        Sound = GameObject.Find("Sound").GetComponent<Button>();
        Atlas = Resources.LoadAll<Sprite>("Cosmos/AgarCosmoNewAtlas");
        // Index 23 is the on sprite and 22 the off sprite, so this relies on the order in which
        // LoadAll returns the atlas sprites.
        On = Atlas[23];
        Off = Atlas[22];
        CountInpute = 0;
        MainSource = GameObject.Find("MainSource").GetComponent<AudioSource>();
        EatSource = GameObject.Find("EatSource").GetComponent<AudioSource>();
        NonoSource = GameObject.Find("NonoSource").GetComponent<AudioSource>();
        FuckSource = GameObject.Find("FuckSource").GetComponent<AudioSource>();
    }

    void Update() {
        // While the count stays at 1, the muted state is applied again every frame.
        if (CountInpute == 1) {
            Sound.image.sprite = Off;
            MainSource.mute = true;
            EatSource.mute = true;
            NonoSource.mute = true;
            FuckSource.mute = true;
        }
        if (CountInpute == 2) {
            Sound.image.sprite = On;
            MainSource.mute = false;
            EatSource.mute = false;
            NonoSource.mute = false;
            FuckSource.mute = false;
            // Going back to 0 lets the next press start a new mute and unmute cycle.
            CountInpute = 0;
        }
    }

    public void InputMute(){
        CountInpute++;
    }
}
