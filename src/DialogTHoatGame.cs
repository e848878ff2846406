using UnityEngine;

/// <summary>
/// The exit dialog. It sits on an active object so that instance is set in Awake.
/// </summary>
public class DialogTHoatGame : MonoBehaviour
{
    public static DialogTHoatGame instance;
    public GameObject dialog;

    void Awake()
    {
        instance = this;
    }

    public void Open()
    {
        dialog.SetActive(true);
    }

    public void BtnYes()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        Application.Quit();
    }

    public void BtnNo()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        dialog.SetActive(false);
    }
}
