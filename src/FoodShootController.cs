/*
 * Counts down 0.5 seconds and then marks a shot as edible, which AIController checks before eating
 * it.
 */
using UnityEngine;

public class FoodShootController : MonoBehaviour {
    public bool FScanEat;
    float Timer = 0.5f;

    void Start () {
		
	}

    void Update () {
        if (FScanEat == false) {
            Timer -= Time.deltaTime;
            if (Timer <= 0)
            {
                FScanEat = true;
            }
        }
        }
}
