/*
 * Keeps seven dead planets in play: Start creates them from random prefabs, parks them off-screen
 * and disables them. Every frame, each inactive planet is moved to a random point in -100..99 and
 * reactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeadPlanetPool : MonoBehaviour {

    private GameObject[] _dpPref;
    private List<GameObject> _dpList;
    private int _dpCount = 7;

    private void Awake()
    {
        // Loaded in Awake so the prefabs are ready when Start instantiates them; Start needs at
        // least one prefab here.
        _dpPref = Resources.LoadAll<GameObject>("DeadPlanet");
    }
    private void Start()
    {
        _dpList = new List<GameObject>();
        for (int i = 0; i < _dpCount; i++)
        {
            // Placed at x = -1000 and disabled so it stays out of play until Spawn positions it.
            GameObject p = Instantiate(_dpPref[Random.Range(0, _dpPref.Length)], new Vector3(-1000, 0, 0), Quaternion.identity);
            _dpList.Add(p);
            p.SetActive(false);
        }
    }
    private void Update()
    {
        Spawn();
    }

    private void Spawn()
    {

        for (int i = 0; i < _dpList.Count; i++)
        {
        
            if (!_dpList[i].activeInHierarchy)
            {
             
                _dpList[i].transform.position = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), 0);
                _dpList[i].SetActive(true);
            }
        }
    }

}
