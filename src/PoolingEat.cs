/*
 * Keeps a pool of 200 food objects, created once off-screen and inactive. Every frame, each
 * inactive one is placed at a random integer position from -100 to 99 on both axes and
 * reactivated. Eaten food returns to the pool simply by being deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolingEat : MonoBehaviour {
    private int EatCount = 200;
    private GameObject EatPrefab;
    private List<GameObject> EatList;


    void Awake() {
        // Loaded in Awake so the prefab is ready before Start builds the pool.
        EatPrefab = Resources.Load<GameObject>("Food/Food");
    }

    void Start() {
        EatList = new List<GameObject>();
        for(int i = 0; i < EatCount; i++) {
            GameObject go = Instantiate(EatPrefab, new Vector3(-1000,0,0), Quaternion.identity);
            EatList.Add(go);
            go.SetActive(false);
        }
    }

    void Update() {
        Spawn();
    }

    void Spawn() {
        for(int i = 0; i < EatList.Count; i++) {
            if (!EatList[i].activeInHierarchy) {
                EatList[i].transform.position = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100),0);
                EatList[i].SetActive(true);
            }
        }
    }
}
