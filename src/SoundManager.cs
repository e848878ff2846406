using UnityEngine;

/// <summary>
/// The gameplay sounds. Each Play method plays its clip once on au; PlayOneShot lets sounds
/// overlap. DataString.sound 1 means sound off (as MenuController.DisplaySetting sets it), so au
/// is muted then.
/// </summary>
public class SoundManager : MonoBehaviour {
    public static SoundManager _sound;
    public AudioSource au;
    public AudioClip hitCharacter1, hitCharacter2, hitCharacter3;
    public AudioClip attack1Enemy10, attack2Enemy10, defEnemy10, dieEnemy10;
    public AudioClip attackEnemy11, dieEnemy11;
    public AudioClip attackEnemy12, dieEnemy12, enemy12Appear;
    public AudioClip attackEnemy5;
    public AudioClip enemy4Appear, enemy6Appear, enemy8Appear, enemy9Appear;

    void Awake()
    {
        _sound = this;
        au.mute = DataString.sound == 1;
    }

    public void PlayHit_Character1() { au.PlayOneShot(hitCharacter1); }
    public void PlayHit_Character2() { au.PlayOneShot(hitCharacter2); }
    public void PlayHit_Character3() { au.PlayOneShot(hitCharacter3); }
    public void PlayAttack1_Enemy10() { au.PlayOneShot(attack1Enemy10); }
    public void PlayAttack2_Enemy10() { au.PlayOneShot(attack2Enemy10); }
    public void PlayDef_Enemy10() { au.PlayOneShot(defEnemy10); }
    public void PlayDie_Enemy10() { au.PlayOneShot(dieEnemy10); }
    public void PlayAttack_Enemy11() { au.PlayOneShot(attackEnemy11); }
    public void PlayDie_Enemy11() { au.PlayOneShot(dieEnemy11); }
    public void PlayAttack_Enemy12() { au.PlayOneShot(attackEnemy12); }
    public void PlayDie_Enemy12() { au.PlayOneShot(dieEnemy12); }
    public void PlayEnemy12_appear() { au.PlayOneShot(enemy12Appear); }
    public void PlayAttack_Enemy5() { au.PlayOneShot(attackEnemy5); }
    public void PlayEnemy4_appear() { au.PlayOneShot(enemy4Appear); }
    public void PlayEnemy6_appear() { au.PlayOneShot(enemy6Appear); }
    public void PlayEnemy8_appear() { au.PlayOneShot(enemy8Appear); }
    public void PlayEnemy9_appear() { au.PlayOneShot(enemy9Appear); }
}
