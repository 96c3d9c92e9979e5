/*
 * Keeps one menu-music object alive across scene loads; any later copy destroys its own object in
 * Awake.
 */
using UnityEngine;

public class DDMusic : MonoBehaviour {

    private static DDMusic _instance;
    AudioSource MenuSource;

    private void Awake()
    {
        MenuSource = gameObject.GetComponent<AudioSource>();

        if (!_instance)
        {
            _instance = this;
        }
        else
            Destroy(transform.gameObject);
        DontDestroyOnLoad(transform.gameObject);
    }
}
