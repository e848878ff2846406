/*
 * Drives one pooled flying enemy: each frame it linecasts left and right against the Character
 * layer, flies toward a character seen on the long sight lines, turns to face one within the short
 * attack lines, and drops to idle when close. A coroutine started in OnEnable restarts itself
 * after every 1 or 2 second wait, and when a target is in attack range and the enemy is idle it
 * either swings with a delayed hitbox or flies backward for a moment. The flags checkAt and
 * checkIce gate movement, facing and attacks across these paths. Trigger hits go through AddDame,
 * which lowers the health slider. A hit that empties the slider awards exp, updates the wave's
 * remaining-enemy text and plays the die animation, then deactivates the object. OnDisable resets
 * the flags so the object can be enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using Spine;

public class Enemy15 : EnemyController
{
    /// <summary>
    /// Static handle set in Start, so it points at whichever Enemy15 ran Start last.
    /// </summary>
    public static Enemy15 _ene15;
    /// <summary>
    /// sightEnd lines are the long detection range that triggers movement; sightAtk lines are the
    /// shorter range that triggers facing and attacks; all are cast from sightStart.
    /// </summary>
    public Transform sightStart, sightEndLeft, sightEndRight, sightAtkLeft, sightAtkRight;
    /// <summary>
    /// True while the long left sight line hit the Character layer at its last update; MoveEnemy15
    /// then moves the enemy left.
    /// </summary>
    public bool stoppedLeft;
    public bool stoppedRight;
    /// <summary>
    /// True when the short attack line on that side hits the Character layer; used for facing,
    /// attack rolls and knockback direction.
    /// </summary>
    public bool chkAtLeft, chkAtRight;
    public GameObject nbHit;
    public GameObject healthEnemy15;
    public CircleCollider2D boxAttack;
    public Transform spawnHit;
    public Slider healthEne15;
    /// <summary>
    /// checkAt is set while an attack or a backward flight runs and blocks movement and facing;
    /// checkIce is set while frozen by the ice skill and blocks sight updates, movement and attack
    /// rolls.
    /// </summary>
    public bool checkAt, checkIce;
    [SpineAnimation]
    public string attack;
    [SpineAnimation]
    public string fly;
    [SpineAnimation]
    public string fly_back;
    [SpineAnimation]
    public string die;
    /// <summary>
    /// Used only by the FireBall kill path: the remaining-enemy count drops there only while this
    /// is 1, and then it becomes 2; OnDisable puts it back to 1.
    /// </summary>
    public int dieOne = 1;
    /// <summary>
    /// Unity stops an object's coroutines when it is deactivated, so the attack loop and the
    /// delayed health bar and sound start again on every enable. Max health scales with level, e.g.
    /// base HP 50 at level 3 gives 150.
    /// </summary>
    void OnEnable()
    {
        healthEne15.maxValue = WaveController.enemys[14].HP * SpawnController._spCtrl.lv;
        healthEne15.value = healthEne15.maxValue;
        StartCoroutine(DellayAtEne15());
        StartCoroutine(DellayHeatl());
        StartCoroutine(SoundEnemyAppear());
        boxAttack.enabled = false;
    }
    /// <summary>
    /// Puts every flag back to its spawn value so a reused object does not carry over attack,
    /// sight, freeze or death state from its last life.
    /// </summary>
    void OnDisable()
    {
        allAnimEne.ClearState();
        healthEnemy15.SetActive(false);
        checkAt = false;
        stoppedLeft = false;
        stoppedRight = false;
        chkAtLeft = false;
        chkAtRight = false;
        checkIce = false;
        dieOne = 1;
    }
    /// <summary>
    /// exp is read before base.Start runs, and speed is set after it, so 3.6 is the speed used for
    /// movement.
    /// </summary>
    public override void Start()
    {
        exp = WaveController.enemys[14].exp;
        base.Start();
        _ene15 = this;
        speed = 3.6f;
    }
    /// <summary>
    /// Shows the health bar two seconds after enable.
    /// </summary>
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(2f);
        healthEnemy15.SetActive(true);
    }
    /// <summary>
    /// Runs the base update first, then this enemy's sight and movement logic.
    /// </summary>
    public override void Update()
    {
        base.Update();
        RayCastingE15();
    }
    /// <summary>
    /// Plays the appear sound 1.8 seconds after enable.
    /// </summary>
    IEnumerator SoundEnemyAppear()
    {
        yield return new WaitForSeconds(1.8f);
        SoundManager._sound.PlayEnemy8_appear();
    }
    /// <summary>
    /// Sight and movement pass for one frame, run from Update. The order is sight update, approach
    /// movement, backward flight, facing, and then the drop from fly to idle, so each step sees the
    /// flags refreshed this frame.
    /// </summary>
    void RayCastingE15()
    {
        // Refreshes the four sight flags before anything reads them.
        DellayRaycasE15();
        if (stoppedLeft || stoppedRight)
        {
            // The enemy approaches only when nothing is in attack range, no attack is running and
            // it is not dying.
            if (!chkAtLeft && !chkAtRight && !checkAt && allAnimEne.AnimationName != die)
            {
                // Switches only idle to the fly loop, so other playing animations are not
                // interrupted, and not while frozen.
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && !checkIce)
                {
                    allAnimEne.state.SetAnimation(0, fly, true);
                }
                MoveEnemy15();
            }
        }
        // During the backward flight the enemy moves opposite to its facing at speed + 1, e.g. 4.6
        // units per second with speed 3.6. Here FlipX false means facing left, so it moves right.
        if (allAnimEne.AnimationName == fly_back)
        {
            if (!allAnimEne.Skeleton.FlipX)
            {
                transform.Translate(Vector2.right * Time.deltaTime * (speed + 1));
            }
            if (allAnimEne.Skeleton.FlipX)
            {
                transform.Translate(Vector2.left * Time.deltaTime * (speed + 1));
            }
        }
        // A target in attack range turns the enemy toward it, except mid-attack or when dying, so
        // a swing keeps its direction.
        if (chkAtLeft && !checkAt && allAnimEne.AnimationName != die)
        {
            allAnimEne.Skeleton.FlipX = false;
        }
        if (chkAtRight && !checkAt && allAnimEne.AnimationName != die)
        {
            allAnimEne.Skeleton.FlipX = true;
        }
        // The && binds tighter than ||: with no target in sight the fly loop always drops to idle;
        // with a target in attack range it drops only when not attacking and not frozen. Idle is
        // what DellayAtEne15 waits for before it rolls an attack.
        if (!stoppedLeft && !stoppedRight || (chkAtLeft || chkAtRight) && (!checkAt && !checkIce))
        {
            if (allAnimEne.AnimationName == fly)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
        }
    }
    /// <summary>
    /// Updates the sight flags from Physics2D linecasts masked to the Character layer only. No flag
    /// is updated during the entrance animation, during the backward flight or while frozen, so
    /// each flag keeps its last value then.
    /// </summary>
    void DellayRaycasE15()
    {
        if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName != fly_back && !checkIce)
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
            // The long sight lines update only while nothing is in attack range; once close,
            // stoppedLeft and stoppedRight hold their old values and MoveEnemy15 cannot push the
            // enemy further in.
            if (!chkAtLeft && !chkAtRight)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));

                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
        }
    }
    /// <summary>
    /// Attack loop: waits 1 or 2 seconds, because integer Random.Range excludes its upper bound,
    /// then acts, and always starts itself again at the end.
    /// </summary>
    IEnumerator DellayAtEne15()
    {
        yield return new WaitForSeconds(Random.Range(1, 3));
        // A target on either side triggers an attack, but not while frozen.
        if ((chkAtLeft || chkAtRight) && !checkIce)
        {
            // Rolls only from idle, so a swing, a backward flight or a freeze already playing is
            // never cut short.
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                // The integer roll is 0 to 3: three of four outcomes swing, one flies backward.
                switch (Random.Range(0, 4))
                {
                    case 0:
                    case 1:
                    case 2:
                        allAnimEne.state.SetAnimation(0, attack, false);
                        // The hitbox turns on 0.2 s into the swing and stays on until
                        // DellayAnimEne15 or DellayWalk turns it off, or the enemy dies.
                        StartCoroutine(DellayBoxAt());
                        // The attack animation was just set on track 0, so this duration is the
                        // swing's length, and the idle reset is timed to it.
                        float time = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne15(time));
                        break;
                    case 3:
                        allAnimEne.state.SetAnimation(0, fly_back, true);
                        StartCoroutine(DellayWalk());
                        break;
                }
            }
        }
        StartCoroutine(DellayAtEne15());
    }
    /// <summary>
    /// Ends a swing after its animation. If health is already 0 it does nothing, so the die
    /// animation is not replaced by idle.
    /// </summary>
    IEnumerator DellayAnimEne15(float time)
    {
        yield return new WaitForSeconds(time);
        if (healthEne15.value > 0)
        {
            // While frozen the animation is left as the freeze set it, but checkAt and the hitbox
            // are still cleared.
            if (!checkIce)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
            checkAt = false;
            boxAttack.enabled = false;
        }
    }
    /// <summary>
    /// Ends the backward flight after 0.3 to 0.6 seconds in the same way DellayAnimEne15 ends a
    /// swing. RayCastingE15 moves the enemy only while fly_back is playing, so switching to idle
    /// stops it.
    /// </summary>
    IEnumerator DellayWalk()
    {
        yield return new WaitForSeconds(Random.Range(0.3f, 0.6f));
        if (healthEne15.value > 0)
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
    /// Delay between the start of the swing and the moment its hitbox can touch the character.
    /// </summary>
    IEnumerator DellayBoxAt()
    {
        yield return new WaitForSeconds(0.2f);
        boxAttack.enabled = true;
    }
    /// <summary>
    /// Returns to the idle loop after 0.5 to 0.8 seconds.
    /// </summary>
    IEnumerator DellaySpineIdle()
    {
        yield return new WaitForSeconds(Random.Range(0.5f, 0.8f));
        allAnimEne.state.SetAnimation(0, idleAnimation, true);
    }
    /// <summary>
    /// Moves toward whichever long sight line saw the character, flipping to face that way; moving
    /// left sets FlipX false and moving right sets it true. No move happens while frozen, while
    /// dying, or when the enemy's x exactly equals the character's.
    /// </summary>
    void MoveEnemy15()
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
    /// Places a pooled death effect at the enemy's position and shows it.
    /// </summary>
    public void InEffDie()
    {
        GameObject eff = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy3Die", null);
        eff.transform.position = transform.position;
        eff.SetActive(true);
    }
    /// <summary>
    /// Handles hits by tag. Damage tags share one pattern: AddDame with a multiplier, a hit effect,
    /// and then either a flash and knockback or, if health reached 0, the kill path. The kill path
    /// ends running routines, adds exp to the current character, lowers the remaining count,
    /// rewrites the "remaining/total" text for the current wave and starts the death sequence.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne15.value <= 0) return;
        switch (collision.gameObject.tag)
        {
            case "Char1":
                AddDame(1, 1);
                Effect();
                if (healthEne15.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    // Knockback pushes away from the side where the target is in attack range, as
                    // one frame of translation scaled by frame time; a larger multiplier such as
                    // 45 pushes farther.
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "Char2":
                AddDame(1, 1);
                EffectChar2();
                if (healthEne15.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "Char3":
                AddDame(1, 1);
                EffectChar2();
                if (healthEne15.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            // The ice skill deals no damage here; it freezes the enemy and DameIce applies the
            // damage one second later.
            case "boxSkill1Char2":
                checkIce = true;
                StartCoroutine(DameIce());
                break;
            case "FireBall":
                // Fireball damage is five times the base and is also scaled by the passive skill
                // bonus.
                AddDame(5, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne15.value > 0)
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
                    // Lowers the remaining-enemy count only on the first FireBall kill of this
                    // life, using dieOne.
                    if (dieOne == 1)
                    {
                        dieOne = 2;
                        SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    }
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne15.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45); ;
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2Char2":
                AddDame(2, GameControler._gc.addDameSkillPassive);
                EffectChar2();
                if (healthEne15.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Left":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne15.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Right":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne15.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill1_Char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne15.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2Char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne15.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill3_char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne15.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
        }
    }
    /// <summary>
    /// Death sequence: zero velocity and gravity hold the body in place, disabling boxEne stops
    /// further triggers, and the attack hitbox is switched off before the die animation plays.
    /// </summary>
    public void RanDomDie()
    {
        rid2d.velocity = Vector2.zero;
        rid2d.gravityScale = 0;
        boxEne.enabled = false;
        boxAttack.enabled = false;
        allAnimEne.state.SetAnimation(0, die, false);
        StartCoroutine(FalseObject());
    }
    /// <summary>
    /// Hides the health bar, then waits the length of the die animation just set on track 0 before
    /// deactivating, which runs OnDisable.
    /// </summary>
    IEnumerator FalseObject()
    {
        healthEnemy15.SetActive(false);
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Freeze: plays idle once, so checkIce blocks the loops while the ice effect shows for one
    /// second. The enemy then takes four times the base damage scaled by the passive bonus. If it
    /// survives, the freeze ends; if it dies, checkIce stays set until OnDisable clears it.
    /// </summary>
    IEnumerator DameIce()
    {
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area", null);
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1f);
        // Stops if the enemy died from another hit during the freeze, so the kill is not counted
        // twice.
        if (healthEne15.value <= 0) yield break;
        AddDame(4, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthEne15.value > 0)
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
            SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
            RanDomDie();
        }
    }
    /// <summary>
    /// Spawns a pooled hit number near spawnHit. Integer Random.Range gives an x offset of -1 or 0
    /// and a y offset of 0 or 1, and the pooled object keeps its own z. The health check reads the
    /// value before AddDame subtracts this hit.
    /// </summary>
    void AppearText()
    {
        if (healthEne15.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit", null);
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }
    /// <summary>
    /// Crit version of AppearText, with the same offsets and the same health check.
    /// </summary>
    void AppearTextCrit()
    {
        if (healthEne15.value > 0)
        {
            GameObject numBerCritHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit", null);
            numBerCritHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), numBerCritHit.transform.position.z);
            numBerCritHit.SetActive(true);
        }
    }
    /// <summary>
    /// Computes the hit's damage into the character's shared dameChar and subtracts it from the
    /// health slider. Each call also plays the hit sound and counts one combo step, whether or not
    /// the hit crits.
    /// </summary>
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        // ranCrit is 0 to 99 and the test is <=, so a crit rate of 0 still crits one time in 100, and
        // a rate of 99 or more always crits.
        int ranCrit = Random.Range(0, 100);
        MutilKill._mtk.Combo();
        if (ranCrit <= CharControl._char.critRate)
        {
            // Base damage is the character's damage plus 80% of the selected item's damage, which
            // is cast to int before scaling and truncated by integer division; e.g. item damage 25
            // adds 25 * 80 / 100 = 20. That sum is then multiplied by the hit's multiplier, the
            // skill and damage passives, and the character's invisible, buff and item modifiers.
            CharControl._char.dameChar = (
                                         (
                                        WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100
                                        ) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char) * CharControl._char.creaseDameItemSp;
            // The crit adds critHit percent of the damage, e.g. 200 with critHit 50 becomes 200 +
            // 2 * 50 = 300.
            CharControl._char.dameChar += (CharControl._char.dameChar / 100) * (CharControl._char.critHit);
            AppearTextCrit();
            healthEne15.value -= CharControl._char.dameChar;
            // Life steal: when the passive is on, the character heals by the damage times
            // addHpPssive, e.g. 300 damage at 0.1 heals 30.
            if (GameControler._gc.chkAddHpPssive == true)
            {
                CharControl._char.currentHealth += (CharControl._char.dameChar * GameControler._gc.addHpPssive);
            }
        }
        else
        {
            // Same formula as the crit branch, without the critHit bonus.
            CharControl._char.dameChar = (
                                        (WaveController.charinfos[DataString.currentChar].damage +
                                        (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100
                                        ) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char) * CharControl._char.creaseDameItemSp;
            
            AppearText();
            healthEne15.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                CharControl._char.currentHealth += (CharControl._char.dameChar * GameControler._gc.addHpPssive);
            }
        }

    }
}
