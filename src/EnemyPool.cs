/*
 * Maintains fifteen bots made from random prefabs in the Enemy resources folder. Start creates
 * them all, places them at random and activates them. Every frame, any bot that AIController has
 * deactivated after losing to a larger bot is reset, moved to a random point and reactivated, so
 * the count stays at fifteen.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyPool : MonoBehaviour
{
    private GameObject[] EnemyPrefab;
    private List<GameObject> EnemyList;
    private int EnemyCount = 15;

    
    private void Awake()
    {
        EnemyPrefab = Resources.LoadAll<GameObject>("Enemy");
    }
    private void Start ()
    {
        EnemyList = new List<GameObject>();
        for (int i = 0; i< EnemyCount; i++)
        {
            GameObject p = Instantiate(EnemyPrefab[Random.Range(0, EnemyPrefab.Length)],new Vector3(-1000,0,0), Quaternion.identity);
            EnemyList.Add(p);
            p.SetActive(false);
        }

        // Every bot is still inactive here, so this places and activates all of them; fresh bots
        // already hold default values and need no Reset.
        for (int i = 0; i < EnemyList.Count; i++)
        {
            if (!EnemyList[i].activeInHierarchy)
            {
                EnemyList[i].transform.position = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), 0);
                EnemyList[i].SetActive(true);
            }

        }
    }
    private void Update()
    {
        Spawn();
    }

    private void Spawn()
    {
        
        for (int i = 0; i < EnemyList.Count; i++)
        {
            if (!EnemyList[i].activeInHierarchy)
            {
                // Reset must run before reactivation so the respawned bot comes back at size 1,
                // speed 8 and score 1 under a new name.
                EnemyList[i].GetComponent<AIController>().Reset();
                EnemyList[i].transform.position = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), 0);
                EnemyList[i].SetActive(true);
            }

        }
    }
    

}
