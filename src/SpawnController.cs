using UnityEngine;

/// <summary>
/// Holds the spawn level. Each enemy's max HP is its table HP times lv, read when it is enabled.
/// </summary>
public class SpawnController : MonoBehaviour {
    public static SpawnController _spCtrl;
    public int lv = 1;

    void Awake()
    {
        _spCtrl = this;
    }
}
