/*
 * Keeps one score entry per nickname, sorted from lowest to highest score. Each frame it writes
 * the five highest into the labels Number1 to Number5. SaveYourData replaces a nickname's score
 * rather than adding to it, then sorts again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour {
    public List<PlayerScore> psList = new List<PlayerScore>();

    private int count = 0;

    private Text Label1, Label2, Label3, Label4, Label5;
    private string _playername;
    private int _playerscore;

    void Start() {
        Label1 = GameObject.Find("Number1").GetComponent<Text>();
        Label2 = GameObject.Find("Number2").GetComponent<Text>();
        Label3 = GameObject.Find("Number3").GetComponent<Text>();
        Label4 = GameObject.Find("Number4").GetComponent<Text>();
        Label5 = GameObject.Find("Number5").GetComponent<Text>();
    }

    void Update() {
        // The list is ascending, so the last entry is the top score and goes to Label1. With fewer
        // than five entries, the unused labels keep their previous text.
        if (psList.Count >= 1) Label1.text = psList[psList.Count - 1].NickName + " " + psList[psList.Count - 1].Score;
        if (psList.Count >= 2) Label2.text = psList[psList.Count - 2].NickName + " " + psList[psList.Count - 2].Score;
        if (psList.Count >= 3) Label3.text = psList[psList.Count - 3].NickName + " " + psList[psList.Count - 3].Score;
        if (psList.Count >= 4) Label4.text = psList[psList.Count - 4].NickName + " " + psList[psList.Count - 4].Score;
        if (psList.Count >= 5) Label5.text = psList[psList.Count - 5].NickName + " " + psList[psList.Count - 5].Score;
    }

    public void SaveYourData(string _name, int _score) {
        // Matches by exact nickname, so each name has at most one entry.
        var yourRecord = psList.FirstOrDefault(r => r.NickName == _name);
        if (yourRecord == null) { 
            psList.Add(new PlayerScore
            {
                NickName = _name,
                Score = _score
            });
        } else yourRecord.Score = _score;
        // OrderBy is stable, so equal scores keep their insertion order; the sorted copy replaces
        // the list.
        psList=psList.OrderBy(r => r.Score).ToList();
    }
}
