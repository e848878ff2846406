using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the player's hits in a row. Each hit calls Combo; the count shows in txtCombo and goes
/// back to 0 when no hit lands for timeCombo seconds.
/// </summary>
public class MutilKill : MonoBehaviour {
    public static MutilKill _mtk;
    public Text txtCombo;
    public int numberCombo;
    public float timeCombo = 2f;
    float timer;

    void Awake()
    {
        _mtk = this;
    }

    public void Combo()
    {
        numberCombo++;
        timer = timeCombo;
        txtCombo.text = numberCombo + " HIT";
    }

    void Update()
    {
        if (numberCombo > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                numberCombo = 0;
                txtCombo.text = string.Empty;
            }
        }
    }
}
