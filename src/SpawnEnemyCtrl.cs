using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the mission's waves. Each wave takes its enemies from the pool: nameUnit[i] is the
/// enemy's index in WaveController.enemys and numberUnit[i] how many of it. The enemies lower
/// currentNumberEnemy and rewrite txtNumberEnemy themselves when they die; at 0 the next wave
/// comes, and after the last one the game goes back to the menu.
/// </summary>
public class SpawnEnemyCtrl : MonoBehaviour {
    public static SpawnEnemyCtrl sec;
    public int mission;
    public int currentWave;
    public int currentNumberEnemy;
    public Text txtNumberEnemy;
    // Where the enemies appear, one picked at random for each.
    public List<Transform> posSpawns;
    // The enemy class of each WaveController.enemys index, as each class reads its row (Enemy3
    // reads enemys[7], ...). Enemy n is pooled under the tag "Enemy" + n.
    static int[] numberEnemys = { 1, 2, 5, 6, 7, 8, 9, 3, 4, 10, 11, 12, 13, 14, 15 };

    void Awake()
    {
        sec = this;
    }

    void Start()
    {
        if (MenuController.mode == 4)
        {
            mission = MenuController.currentDungeonChallenger;
        }
        else
        {
            mission = MenuController.currentMission;
        }
        currentWave = 0;
        SpawnWave();
    }

    void Update()
    {
        if (currentNumberEnemy <= 0)
        {
            // In survival the best wave is the most waves cleared in one run.
            if (MenuController.mode == 2 && currentWave + 1 > DataString.bestwave)
            {
                DataString.bestwave = currentWave + 1;
            }
            if (currentWave < WaveController.missions[mission].waves.Count - 1)
            {
                currentWave++;
                SpawnWave();
            }
            else
            {
                Win();
            }
        }
    }

    void SpawnWave()
    {
        Wave wave = WaveController.missions[mission].waves[currentWave];
        currentNumberEnemy = 0;
        for (int i = 0; i < wave.nameUnit.Count; i++)
        {
            for (int j = 0; j < wave.numberUnit[i]; j++)
            {
                int number = numberEnemys[wave.nameUnit[i]];
                GameObject ene = ObjectPooler.sharedInstance.GetPooledObject("Enemy" + number);
                ene.transform.position = posSpawns[Random.Range(0, posSpawns.Count)].position;
                ene.SetActive(true);
                // Enemy8, 14 and 15 fly: they keep gravity off after appearing. The others come
                // up out of the ground with the appear effect.
                if (number == 8 || number == 14 || number == 15)
                {
                    ene.GetComponent<EnemyController>().BeginEnemyFly();
                }
                else
                {
                    ene.GetComponent<EnemyController>().BeginUp();
                }
                currentNumberEnemy++;
            }
        }
        txtNumberEnemy.text = string.Empty + currentNumberEnemy + "/" + wave.totalkill;
    }

    /// <summary>
    /// Every wave is cleared. In the campaign this opens the next mission and, when this was the
    /// newest mission, counts it as passed. MenuController.Start then moves on from it.
    /// </summary>
    void Win()
    {
        if (MenuController.mode == 1)
        {
            if (WaveController.missions[mission + 1].unlock == 0)
            {
                WaveController.missions[mission + 1].unlock = 1;
            }
            if (mission == DataString.missionpass)
            {
                DataString.missionpass++;
            }
        }
        MenuController.outfromgameplay = 1;
        MenuController.nextmapforwin = 1;
        SceneManager.LoadScene("MainMenu");
    }
}
