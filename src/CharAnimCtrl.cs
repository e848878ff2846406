using UnityEngine;

/// <summary>
/// The player's animation side. The enemies read chkFace to place hit effects on the player's
/// side of them.
/// </summary>
public class CharAnimCtrl : MonoBehaviour {
    public static CharAnimCtrl ca;
    public bool chkFace;

    void Awake()
    {
        ca = this;
    }
}
