using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gameplay state the enemies read: the raid boss's health, the kill count and the passive
/// damage and life-steal factors. _gc is set in Awake, before any enemy starts.
/// </summary>
public class GameControler : MonoBehaviour {
    public static GameControler _gc;
    // Mode 3 only. The enemies read it in every mode, so the scene must give it a Slider.
    public Slider healthBoss;
    // EnemyController.EndRoutine adds 1 per kill.
    public int currentEnemy;
    // Factors on the player's damage: skill hits and every hit. 1 leaves the damage as it is.
    public float addDameSkillPassive = 1;
    public float addDamePassive = 1;
    // Life steal: while chkAddHpPssive is on, each hit heals the player by damage x addHpPssive.
    public float addHpPssive = 0.1f;
    public bool chkAddHpPssive;

    void Awake()
    {
        _gc = this;
    }
}
