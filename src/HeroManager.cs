/*
 * Watches for the tagged Player object to disappear, then returns to the Menu scene once, 1.5
 * seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HeroManager : MonoBehaviour {
    private GameObject HeroGO;
    private bool end;

    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        HeroGO = GameObject.FindGameObjectWithTag("Player");

        // end stays true afterwards, so the lookup keeps running every frame but the Invoke is
        // scheduled only once.
        if (HeroGO == null && !end) {
            end = true;
            this.Invoke("Restart", 1.5f);
        }
    }

    void Restart() {
        SceneManager.LoadScene("Menu");
    }
}
