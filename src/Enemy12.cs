/*
 * Runs one melee enemy driven by Spine animations. Each frame it casts lines toward the
 * "Character" layer to decide whether to walk toward the player, turn to face it or drop back to
 * idle. A coroutine that restarts itself picks, every one or two seconds, between an attack and a
 * short backward run. Trigger hits are matched by the collider's tag: damage is computed from the
 * current character's stats, taken off a UI Slider that holds this enemy's health, and pushes the
 * enemy back. At zero health the kill is credited and the death sequence deactivates the object,
 * whose OnDisable resets the shared flags for the next enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class Enemy12 : EnemyController
{

    /// <summary>
    /// Assigned in Start, so it refers to whichever instance started most recently.
    /// </summary>
    public static Enemy12 _ene12;

    /// <summary>
    /// Lines from sightStart to the two sightEnd points form the walking-detection range, and lines
    /// to the two sightAtk points form the attack range; DellayRaycasE12 casts along them.
    /// </summary>
    public Transform sightStart, sightEndLeft, sightEndRight, sightAtkLeft, sightAtkRight;
    /// <summary>
    /// stoppedLeft/stoppedRight are true when a Character-layer collider lies on the left or right
    /// walking line; chkAtLeft/chkAtRight are the same test on the attack lines.
    /// </summary>
    public bool stoppedLeft, stoppedRight, chkAtLeft, chkAtRight;
    /// <summary>
    /// nbHit keeps the last pooled hit number shown by AppearText; healthEnemy12 is the health bar
    /// object, shown two seconds after enable and hidden on death or disable.
    /// </summary>
    public GameObject nbHit, healthEnemy12;
    /// <summary>
    /// Turned on 0.6 s into an attack and off again when the attack clip ends, on death, or after a
    /// backward run.
    /// </summary>
    public BoxCollider2D boxAttack;
    public Transform spawnHit;

    /// <summary>
    /// The slider's value is this enemy's health: damage is subtracted from it, and every alive or
    /// dead check compares it with 0.
    /// </summary>
    public Slider healthEne12;

    /// <summary>
    /// checkAt is true while an attack or backward run is in progress and blocks walking and
    /// turning; checkIce is true from a freeze hit until DameIce finishes with the enemy still
    /// alive.
    /// </summary>
    public bool checkAt, checkIce;

    [SpineAnimation]
    public string attack, run, run_back, die;

    /// <summary>
    /// Read only on the FireBall kill path, where it lets the enemy counter drop once; OnDisable
    /// puts it back to 1.
    /// </summary>
    public int dieOne = 1;

    /// <summary>
    /// Health is refilled on every enable. For example, an HP of 50 at spawn level 3 gives max and
    /// current health of 150.
    /// </summary>
    public void OnEnable()
    {
        healthEne12.maxValue = WaveController.enemys[11].HP * SpawnController._spCtrl.lv;
        healthEne12.value = healthEne12.maxValue;
        // Starts the attack-decision loop. It runs until the object is deactivated, because
        // deactivating a GameObject stops its coroutines.
        StartCoroutine(DellayAtEne12());
        StartCoroutine(DellayHeatl());
        SoundManager._sound.PlayEnemy12_appear();
        boxAttack.enabled = false;
    }

    public void OnDisable()
    {
        // Clears the animation state and every flag so that the next enable begins with no
        // leftover attack, freeze or sighting.
        allAnimEne.ClearState();
        healthEnemy12.SetActive(false);
        checkAt = false;
        stoppedLeft = stoppedRight = false;
        chkAtLeft = chkAtRight = false;
        checkIce = false;
        dieOne = 1;
    }

    public override void Start()
    {
        // exp is read before base.Start, and speed is set after it, so any speed the base class
        // sets is replaced by 3.2.
        exp = WaveController.enemys[11].exp;
        base.Start();
        _ene12 = this;
        speed = 3.2f;
    }

    /// <summary>
    /// Keeps the health bar hidden for the first 2 seconds after the enemy appears.
    /// </summary>
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(2.0f);
        healthEnemy12.SetActive(true);
    }

    // Update is called once per frame

    public override void Update()
    {
        base.Update();
        RayCastingE12();

    }

    /// <summary>
    /// Order matters: sensors are refreshed first, then walking, backward-run motion, turning, and
    /// finally the idle fallback that reads the fresh flags. The enemy walks only when the player
    /// is on a walking line, is not within attack range, no attack is in progress and it is not
    /// dying. The run animation is swapped in only from idle, so an attack or advent clip is never
    /// cut off here.
    /// </summary>
    private void RayCastingE12()
    {
        DellayRaycasE12();
        //move nguoi
        if (stoppedLeft || stoppedRight)
        {
            if (!chkAtLeft && !chkAtRight && !checkAt && allAnimEne.AnimationName != die)
            {
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && !checkIce)
                {
                    allAnimEne.state.SetAnimation(0, run, true);
                }
                MoveEnemy12();
            }
        }

        // The backward run moves opposite to the facing direction at speed + 1, which is 4.2 units
        // per second. FlipX false means facing left (see MoveEnemy12), so the enemy moves right.
        if (allAnimEne.AnimationName == run_back)
        {
            if (!allAnimEne.Skeleton.FlipX)
                transform.Translate(Vector2.right * Time.deltaTime * (speed + 1f));
            if (allAnimEne.Skeleton.FlipX)
                transform.Translate(Vector2.left * Time.deltaTime * (speed + 1f));
        }

        // A player within left attack range turns the enemy left; the right-side check below wins
        // if both are true.
        if (chkAtLeft && !checkAt && allAnimEne.AnimationName != die)
        {
            allAnimEne.Skeleton.FlipX = false;
        }

        if (chkAtRight && !checkAt && allAnimEne.AnimationName != die)
        {
            allAnimEne.Skeleton.FlipX = true;
        }

        //trang thai idle
        if (stoppedLeft != true && stoppedRight != true || (chkAtLeft || chkAtRight) && !checkAt && !checkIce)
        {
            if (allAnimEne.AnimationName == run)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
            
        }
    }

    /// <summary>
    /// Sensing is skipped during the advent, backward-run and frozen states, so the flags keep
    /// their last values until the state ends. The layer mask 1 &lt;&lt; NameToLayer("Character")
    /// limits the linecasts to that single layer. Debug.DrawLine only draws in the editor's Scene
    /// view.
    /// </summary>
    private void DellayRaycasE12()
    {
        if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName != run_back && !checkIce)
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);

            if (!chkAtLeft && !chkAtRight)
            {
               
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                //ve vung mau xanh
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                // The walking flags are recast only while the player is outside attack range. Once
                // either attack flag is true they keep their previous values.
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
            //ve vung mau do
           
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));

        }
    }

    //tan cong
    IEnumerator DellayAtEne12()
    {
        // The integer Random.Range excludes its maximum, so the wait is 1 or 2 whole seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3));

        if ((chkAtLeft || chkAtRight) && !checkIce)
        {
            // An attack starts only from idle. In any other state this round does nothing and the
            // loop tries again.
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                // Range(0, 3) yields 0, 1 or 2, so two out of three choices attack and one runs
                // backward.
                switch (Random.Range(0, 3))
                {
                    case 0:
                    case 1:
                        allAnimEne.state.SetAnimation(0, attack, false);
                        SoundManager._sound.PlayAttack_Enemy12();
                        StartCoroutine(DellayBoxAt());
                        // Read right after SetAnimation, so this is the attack clip's length;
                        // DellayAnimEne12 waits exactly that long before returning to idle.
                        float timer1 = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne12(timer1));
                        break;
                    case 2:
                        allAnimEne.state.SetAnimation(0, run_back, true);
                        StartCoroutine(DellayWalk());
                        break;
                    default:
                        break;
                }
            }
        }

        // Restarts itself, so decisions repeat for as long as the object stays active.
        StartCoroutine(DellayAtEne12());
    }

    /// <summary>
    /// Runs only if the enemy is still alive, so a dying enemy keeps its die clip. A frozen enemy
    /// is not forced to idle, because DameIce controls that state.
    /// </summary>
    IEnumerator DellayAnimEne12(float time)
    {
        yield return new WaitForSeconds(time);
        if (healthEne12.value > 0)
        {
            if (!checkIce)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
            checkAt = false;
            boxAttack.enabled = false;
        }
    }

    /// <summary>
    /// The backward run lasts 0.3 to 0.6 s. At 4.2 units per second that covers about 1.3 to 2.5
    /// units.
    /// </summary>
    IEnumerator DellayWalk()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 0.6f));
        if (healthEne12.value > 0)
        {
            if (!checkIce)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
            checkAt = false;
            boxAttack.enabled = false;
        }
    }

    /// <summary>
    /// Delays the hitbox so it becomes active partway into the attack clip rather than at its first
    /// frame.
    /// </summary>
    IEnumerator DellayBoxAt()
    {
        yield return new WaitForSeconds(0.6f);
        boxAttack.enabled = true;
    }

    /// <summary>
    /// Waits 0.5 to 0.8 s, then loops the idle animation.
    /// </summary>
    IEnumerator DellaySpineIdle()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 0.8f));
        allAnimEne.state.SetAnimation(0, idleAnimation, true);
    }

    /// <summary>
    /// Each side's test is separate: if the player lies on both walking lines, both moves run and
    /// cancel out, leaving FlipX true. At 3.2 units per second and 60 fps, each frame moves about
    /// 0.053 units. Movement stops only when the x positions are exactly equal.
    /// </summary>
    private void MoveEnemy12()
    {
        if (!checkIce && allAnimEne.AnimationName != die)
        {
            if (transform.position.x != CharControl._char.transform.position.x && stoppedLeft)
            {
                allAnimEne.Skeleton.FlipX = false;
                transform.Translate(Vector2.left * Time.deltaTime * speed);

            }
            if (transform.position.x != CharControl._char.transform.position.x && stoppedRight)
            {
                allAnimEne.Skeleton.FlipX = true;
                transform.Translate(Vector2.right * Time.deltaTime * speed);

            }
        }
    }

    /// <summary>
    /// Places a pooled "EfEnemy3Die" effect at this enemy's position and activates it.
    /// </summary>
    public void InEffDie()
    {
        GameObject effFire = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy3Die");
        effFire.transform.position = transform.position;
        effFire.SetActive(true);
    }

    /// <summary>
    /// The collider's tag chooses the damage multiplier, the hit effect and the knockback strength.
    /// Basic hits from Char1 to Char3 use 1 × 1, and skills use 2, 4 or 5 times
    /// addDameSkillPassive. Knockback pushes the enemy away from the side the player was seen on,
    /// by deltaTime times 22, 30 or 45; at 60 fps, 22 gives about 0.37 units. A killing hit ends
    /// routines, credits exp, lowers the wave's enemy counter, updates its text and starts the
    /// death sequence.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne12.value <= 0) return;
        switch (collision.gameObject.tag)
        {
            case "Char1":
                AddDame(1.0f, 1);
                Effect();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    // The player within left attack range pushes the enemy right. If both flags
                    // are set, the two pushes cancel.
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {

                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    // Shown as remaining over the wave's kill target, for example "4/10".
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;

            case "Char2":
                AddDame(1.0f, 1);
                EffectChar2();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;

            case "Char3":
                AddDame(1.0f, 1);
                EffectChar2();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;

            // A freeze hit deals no immediate damage; DameIce applies delayed damage and clears
            // the freeze.
            case "boxSkill1Char2":
                checkIce = true;
                StartCoroutine(DameIce());
                break;

            case "FireBall":
                // The strongest multiplier in this handler: 5 times the passive skill bonus, with
                // a knockback factor of 30.
                AddDame(5.0f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 30);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 30);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    // The counter drops only while dieOne is 1, so repeated FireBall kills of the
                    // same enemy lower it once.
                    if (dieOne == 1)
                    {
                        dieOne = 2;
                        SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    }
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2":
                AddDame(4.0f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            // This skill uses a 2× multiplier and the same knockback as basic hits.
            case "boxKill2Char2":
                AddDame(2.0f, GameControler._gc.addDameSkillPassive);
                EffectChar2();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Left":
                AddDame(4.0f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Right":
                AddDame(4.0f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;

            case "EfSkill1_Char3":
                AddDame(4.0f, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;

            case "boxKill2Char3":
                AddDame(4.0f, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill3_char3":
                AddDame(4.0f, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne12.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;

        }
    }

    /// <summary>
    /// Zeroing velocity and gravity holds the body in place, and disabling both colliders stops
    /// further triggers and attacks while the die clip plays.
    /// </summary>
    public void RanDomDie()
    {
        rid2d.velocity = Vector2.zero;
        rid2d.gravityScale = 0;
        boxEne.enabled = false;
        boxAttack.enabled = false;
        allAnimEne.state.SetAnimation(0, die, false);
        SoundManager._sound.PlayDie_Enemy12();
        StartCoroutine(FalseObject());
    }

    IEnumerator FalseObject()
    {
        healthEnemy12.SetActive(false);
        // The die clip was set just before in RanDomDie, so the object is deactivated once it
        // finishes. That triggers OnDisable and its reset.
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Freezes the enemy for 1 s on a non-looping idle pose, with an ice effect, then deals 4×
    /// skill damage. If the enemy died during the wait it returns early and checkIce stays set
    /// until OnDisable. Otherwise checkIce is cleared only when the enemy survives the frozen hit.
    /// </summary>
    IEnumerator DameIce()
    { 
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        if (healthEne12.value <= 0) yield break;
        AddDame(4.0f, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthEne12.value > 0)
        {
            StartCoroutine(FlashRoutine());
            if (chkAtLeft)
            {
                transform.Translate(Vector2.right * Time.deltaTime * 45);
            }
            if (chkAtRight)
            {
                transform.Translate(Vector2.left * Time.deltaTime * 45);
            }
            checkIce = false;
        }
        else
        {
            EndRoutine();
            WaveController.charinfos[DataString.currentChar].exp += exp;
            SpawnEnemyCtrl.sec.currentNumberEnemy--;
            SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
            RanDomDie();
        }
    }

    void AppearText()
    {
        // AddDame calls this before subtracting health, so the check uses health from before the
        // current hit.
        if (healthEne12.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // Integer Random.Range excludes its maximum, so the x offset is -1 or 0 and the y
            // offset is 0 or 1. The pooled object keeps its own z.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + UnityEngine.Random.Range(-1, 1), spawnHit.transform.position.y + UnityEngine.Random.Range(0, 2), nbHit.transform.position.z);

            nbHit.SetActive(true);
        }
    }

    void AppearTextCrit()
    {
        if (healthEne12.value > 0)
        {
            GameObject numberCrit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");

            numberCrit.transform.position = new Vector3(spawnHit.transform.position.x + UnityEngine.Random.Range(-1, 1), spawnHit.transform.position.y + UnityEngine.Random.Range(0, 2), numberCrit.transform.position.z);

            numberCrit.SetActive(true);
        }
    }

    /// <summary>
    /// Base damage is the current character's damage plus 80% of its first selected item's damage,
    /// truncated to an integer. For damage 100 and item 55 that gives 100 + 4400/100 = 144, which
    /// is then multiplied by dameSpecial, the skill bonus and the character's buffs. The result is
    /// stored in CharControl._char.dameChar, subtracted from this enemy's health, and optionally
    /// heals the player.
    /// </summary>
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        // Range(0, 100) yields 0 to 99 and the test is ≤, so a critRate of 10 crits on 11 of the
        // 100 values.
        int ranCrit = UnityEngine.Random.Range(0, 100);
        // Counts toward the combo on every hit, crit or not.
        MutilKill._mtk.Combo();
        if (ranCrit <= CharControl._char.critRate)
        {
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // Adds critHit percent. With every other multiplier at 1 and critHit 50, 144 becomes
            // 144 + 1.44 × 50 = 216.
            CharControl._char.dameChar += (CharControl._char.dameChar / 100) * CharControl._char.critHit;
            AppearTextCrit();
            healthEne12.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                // Heals the player by a fraction of the damage just dealt when the lifesteal
                // passive is on.
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
        else
        {
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            AppearText();
            healthEne12.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
    }
}
