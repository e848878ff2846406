/*
 * Runs one melee enemy type. On enable it fills a health slider, then starts a coroutine that
 * shows the bar after a delay and a two-second attack loop. Each frame it casts lines toward the
 * "Character" layer, walking toward a player found at sight range and facing one found at attack
 * range. The attack loop only acts while the player is in attack range and the enemy is idle. It
 * then plays an attack or a jump back, and the flag checkAt blocks movement until the animation
 * ends. OnTriggerEnter2D turns hits into health loss through AddDame; a hit that empties the
 * slider awards exp, updates the wave counter and runs Enemy6Die, whose coroutine deactivates the
 * object so that OnDisable resets the flags for reuse.
 */
using DG.Tweening;
using LitJson;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Enemy6 : EnemyController
{
    /// <summary>
    /// Assigned in Start, so with several instances alive it points at whichever one started last.
    /// </summary>
    public static Enemy6 _ene6;
    /// <summary>
    /// The origin for every linecast; the two sightEnd points set the chase range and the two
    /// sightAtk points set the attack range.
    /// </summary>
    public Transform sightStart;
    public Transform sightEndLeft;
    public Transform sightEndRight;
    public Transform sightAtkLeft;
    public Transform sightAtkRight;
    /// <summary>
    /// Set from the chase-range linecasts. They are refreshed only while neither attack flag is
    /// set, so they keep their last value while the player stands in attack range.
    /// </summary>
    public bool stoppedLeft;
    public bool stoppedRight;
    /// <summary>
    /// Set from the attack-range linecasts every refresh. They also pick the facing direction and
    /// the knockback direction when a hit lands.
    /// </summary>
    public bool chkAtLeft;
    public bool chkAtRight;
    /// <summary>
    /// Holds the last pooled hit-number object that AppearText activated and is overwritten on
    /// every normal hit.
    /// </summary>
    public GameObject nbHit;
    public GameObject healthEnemy6;
    /// <summary>
    /// The enemy's hitbox. It is switched on 0.3 s into an attack and switched off when the
    /// animation ends, on death and on enable.
    /// </summary>
    public GameObject boxAttack;
    public Transform spawnHit;
    /// <summary>
    /// This slider is the enemy's only health store, and every alive or dead check in the class
    /// reads its value.
    /// </summary>
    public Slider healthEne6;
    /// <summary>
    /// True from the moment an attack or jump back is chosen until DellayAnimEne6 runs; while true
    /// the enemy neither moves nor turns.
    /// </summary>
    public bool checkAt;
    /// <summary>
    /// Freeze flag set by a "boxSkill1Char2" hit. While it is set the enemy does not cast lines,
    /// move or start attacks.
    /// </summary>
    public bool checkIce;
    public int numberAI;
    public int dieOne = 1;
    public void OnEnable()
    {
        // The HP comes from the same enemys[3] entry that Start reads exp from and is scaled by
        // the spawn level; HP 50 at lv 3 gives a bar of 150.
        healthEne6.maxValue = WaveController.enemys[3].HP * SpawnController._spCtrl.lv;
        healthEne6.value = healthEne6.maxValue;
        // Unity stops an object's coroutines when it is deactivated, so each enable starts exactly
        // one new copy of this self-rescheduling loop.
        StartCoroutine(DellayAtEne6());
        StartCoroutine(DellayHeatl());
        SoundManager._sound.PlayEnemy4_appear();
        // A pooled enemy may have been disabled mid-attack, so the hitbox is cleared before
        // anything can touch it.
        boxAttack.SetActive(false);
    }
    public void OnDisable()
    {
        // Clears the Spine animation state so a reused enemy does not resume the die or fall
        // animation it was disabled in.
        allAnimEne.ClearState();
        checkAt = false;
        stoppedLeft = false;
        stoppedRight = false;
        chkAtLeft = false;
        chkAtRight = false;
        checkIce = false;
        dieOne = 1;

    }
    public override void Start()
    {
        // Read before base.Start runs, so exp already holds this type's value during the base
        // setup.
        exp = WaveController.enemys[3].exp;
        base.Start();
        _ene6 = this;
        // Assigned after base.Start, so any speed the base setup gives is replaced by 5.5 units
        // per second.
        speed = 5.5f;
    }
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(1.5f);
        healthEnemy6.SetActive(true);
    }
    public override void Update()
    {
        base.Update();
        RayCastingE6();
    }
    /// <summary>
    /// Refreshes the detection flags, then chases only when the player is seen at chase range but
    /// not at attack range, no attack is running and the enemy is neither dying nor falling. Run
    /// replaces idle only, so hurt or frozen animations are not cut short. When the player enters
    /// attack range, the enemy faces that side and run turns back into idle. That matters because
    /// the attack loop only fires from idle. For example, a player entering the left attack line
    /// sets chkAtLeft, skips movement, sets FlipX false and drops run to idle.
    /// </summary>
    void RayCastingE6()
    {
        DellayRaycasE6();
        if (stoppedLeft || stoppedRight)
        {
            if (chkAtLeft == false && chkAtRight == false && checkAt == false &&
                allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
            {
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && checkIce == false)
                {
                    allAnimEne.state.SetAnimation(0, "run", true);
                }
                MoveEnemy6();
            }
        }
        // FlipX false faces left, which matches MoveEnemy6 setting FlipX false while walking left.
        if (chkAtLeft && checkAt == false && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            allAnimEne.Skeleton.FlipX = false;
        }
        if (chkAtRight && checkAt == false && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            allAnimEne.Skeleton.FlipX = true;
        }
        // Run falls back to idle either when nothing is in chase range or when the player reaches
        // attack range while the enemy is free and not frozen.
        if ((stoppedLeft == false && stoppedRight == false) || ((chkAtLeft == true || chkAtRight == true) && (checkAt == false && checkIce == false)))
        {
            if (allAnimEne.AnimationName == "run")
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
        }
    }
    /// <summary>
    /// Skipped during the advent animation, while frozen and while dying, and the flags then keep
    /// their previous values. The DrawLine calls only show in the editor's Scene view, with red for
    /// attack range and green for chase range.
    /// </summary>
    void DellayRaycasE6()
    {
        if (allAnimEne.AnimationName != adventAnimation && checkIce == false && allAnimEne.AnimationName != "die") 
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
            // The chase lines are only cast while nothing is in attack range, so a player standing
            // close does not change stoppedLeft or stoppedRight.
            if (chkAtLeft==false && chkAtRight == false)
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
    /// Every 2 s, if the player is in attack range, the enemy is not frozen and idle is playing, it
    /// commits to an action and sets checkAt. Random.Range(0, 4) on ints returns 0 to 3, so cases 0
    /// to 2 give an attack three times in four and case 3 gives a jump back once in four. Either
    /// way DellayAnimEne6 waits out the animation before clearing checkAt, and the loop reschedules
    /// itself whatever happened.
    /// </summary>
    IEnumerator DellayAtEne6()
    {
        yield return new WaitForSeconds(2);
        if ((chkAtLeft||chkAtRight) && checkIce == false)
        {
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                switch (Random.Range(0, 4))
                {
                    case 0:
                    case 1:
                    case 2:
                        allAnimEne.state.SetAnimation(0, "attack", false);
                        StartCoroutine(DellayBox());
                        // A lerp with t 0.2 moves one fifth of the random offset, so an offset of
                        // 1.0 shifts the enemy 0.2 units and the largest shift is 0.24 either way.
                        transform.position = Vector3.Lerp(transform.position,
                            new Vector3(transform.position.x + Random.Range(-1.2f, 1.2f), transform.position.y, transform.position.z),0.2f);
                        // Read right after SetAnimation, so this is the new attack's length, and
                        // the enemy stays committed for exactly that long.
                        float timeAni0 = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne6(timeAni0));
                        break;
                    case 3:
                        allAnimEne.state.SetAnimation(0, "jump_back", false);
                        StartCoroutine(DellayJumpBack());
                        float timeAni = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne6(timeAni));
                        break;
                }
            }
        }
        StartCoroutine(DellayAtEne6());
    }
    IEnumerator DellayBox()
    {
        yield return new WaitForSeconds(0.3f);
        boxAttack.SetActive(true);
    }
    /// <summary>
    /// After 0.25 s the body is pushed at 6 units per second away from the side it faces. FlipX
    /// false faces left and gives +6 on x, a jump back to the right.
    /// </summary>
    IEnumerator DellayJumpBack()
    {
        yield return new WaitForSeconds(0.25f);
        if (allAnimEne.skeleton.flipX==false)
        {
            rid2d.velocity = new Vector2(6, 0);
        }
        if (allAnimEne.skeleton.flipX == true)
        {
            rid2d.velocity = new Vector2(-6, 0);
        }
    }
    /// <summary>
    /// Called right after "die" is set, so the wait equals the die animation's length. Deactivating
    /// the object then triggers OnDisable and stops every coroutine on it.
    /// </summary>
    IEnumerator FalseObject()
    {
        healthEnemy6.SetActive(false);
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Shared end step for attack, jump back and fall. If the enemy still has health, idle comes
    /// back unless it is frozen, and checkAt and the hitbox are cleared. A dead enemy is left in
    /// its die animation.
    /// </summary>
    IEnumerator DellayAnimEne6(float time)
    {
        yield return new WaitForSeconds(time);
        if (healthEne6.value >0)
        {
            if (checkIce == false)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
            checkAt = false;
            boxAttack.SetActive(false);
        }
    }
    /// <summary>
    /// Moves speed times deltaTime per frame, so 5.5 at a deltaTime of 0.02 gives 0.11 units. With
    /// both flags set, the two moves cancel and FlipX ends true. The x comparison only stops
    /// movement when the positions match exactly.
    /// </summary>
    void MoveEnemy6()
    {
        if(checkIce==false && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            if (transform.position.x != CharControl._char.transform.position.x && stoppedLeft == true)
            {
                allAnimEne.Skeleton.FlipX = false;
                transform.Translate(Vector2.left * Time.deltaTime * speed);
            }
            if (transform.position.x != CharControl._char.transform.position.x && stoppedRight == true)
            {
                allAnimEne.Skeleton.FlipX = true;
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            }
        }
    }
    /// <summary>
    /// Spawns the pooled "EfEnemy5Die" effect at the enemy's current position.
    /// </summary>
    public void InEffDie()
    {
        GameObject efDie = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy5Die");
        efDie.transform.position = transform.position;
        efDie.SetActive(true);
    }
    /// <summary>
    /// Restarts nothing while a fall is already playing, so rapid skill hits do not keep resetting
    /// it. After the fall, DellayAnimEne6 restores idle and clears checkAt.
    /// </summary>
    public void AnimationFall ()
    {
        if (allAnimEne.AnimationName != "fall")
        {
            allAnimEne.state.SetAnimation(0, "fall", false);
            float timeAni0 = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne6(timeAni0));
        }
    }
    /// <summary>
    /// Each tag picks a damage multiplier, a hit effect and a knockback strength. A surviving enemy
    /// flashes and is pushed away from the side its attack line sees the player on. Skill tags also
    /// knock it into a fall. A killing hit ends the routine, adds exp to the current character,
    /// lowers the wave's remaining count, rewrites the counter text and starts Enemy6Die.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne6.value <= 0) return;
        switch (collision.gameObject.tag)
        {
            case "Char1":
                // Basic attacks pass 1 for both multipliers, so addDameSkillPassive does not
                // affect them, unlike the skill tags below.
                AddDame(1f, 1f);
                Effect();
                if(healthEne6.value>0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        // Knockback is a single translate of 22 times deltaTime, about 0.44 units
                        // at 0.02 s. chkAtLeft means the player is to the left, so the push goes
                        // right.
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    // Shows remaining over total, for example 7 left of a wave with totalkill 10
                    // reads "7/10".
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "Char2":
                AddDame(1f, 1f);
                EffectChar2();
                if (healthEne6.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "Char3":
                AddDame(1f, 1f);
                EffectChar2();
                if (healthEne6.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "boxSkill1Char2":
                // This hit deals no damage now; it freezes the enemy and leaves the delayed damage
                // to DameIce.
                checkIce = true;
                StartCoroutine(DameIce());
                break;
            case "FireBall":
                // FireBall has the largest multiplier here, 5, and the stronger 30-unit knockback.
                AddDame(5f,GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne6.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 30f);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 30f);
                    }
                    AnimationFall();
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    // This branch also guards the kill counter with dieOne, so repeated FireBall
                    // triggers on an already dead enemy decrement currentNumberEnemy once.
                    // dieOne is reset to 1 in OnDisable, so a pooled enemy counts again when
                    // reused.
                    if (dieOne == 1)
                    {
                        dieOne = 2;
                        SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
                    }
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "boxKill2":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne6.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45f);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45f);
                    }
                    AnimationFall();
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "boxKill2Char2":
                // This skill uses multiplier 2 with the basic 22-unit knockback, weaker than the
                // other skill tags at 4 and 45.
                AddDame(2, GameControler._gc.addDameSkillPassive);
                EffectChar2();
                if (healthEne6.value > 0)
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
                    AnimationFall();
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "EfSkill3Left":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne6.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45f);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45f);
                    }
                    AnimationFall();
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "EfSkill3Right":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne6.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45f);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45f);
                    }
                    AnimationFall();
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "EfSkill1_Char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne6.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45f);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45f);
                    }
                    AnimationFall();
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "boxKill2Char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne6.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45f);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45f);
                    }
                    AnimationFall();
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
            case "boxKill3_char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne6.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45f);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45f);
                    }
                    AnimationFall();
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                        + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy6Die();
                }
                break;
                 
        }
    }
    /// <summary>
    /// Zero velocity and zero gravity hold the body in place while "die" plays. Turning off boxEne
    /// and the attack hitbox stops further contact, and FalseObject deactivates the object once the
    /// animation ends.
    /// </summary>
    public void Enemy6Die()
    {
        rid2d.velocity = Vector2.zero;
        rid2d.gravityScale = 0;
        boxEne.enabled = false;
        boxAttack.SetActive(false);
        allAnimEne.state.SetAnimation(0, "die", false);
        StartCoroutine(FalseObject());
    }
    /// <summary>
    /// Plays idle once and drops the pooled ice effect, then waits 1 s before dealing 4 times
    /// damage. If another hit killed the enemy during the wait, that hit already counted the kill,
    /// so this one stops. A survivor falls and is unfrozen; checkIce is cleared after
    /// AnimationFall, so the idle restore after the fall is not blocked.
    /// </summary>
    IEnumerator DameIce()
    {
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1);
        if (healthEne6.value <= 0) yield break;
        AddDame(4, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthEne6.value > 0)
        {
            StartCoroutine(FlashRoutine());
            if (chkAtLeft)
            {
                transform.Translate(Vector2.right * Time.deltaTime * 45f);
            }
            if (chkAtRight)
            {
                transform.Translate(Vector2.left * Time.deltaTime * 45f);
            }
            AnimationFall();
            checkIce = false;
        }
        else
        {
            EndRoutine();
            WaveController.charinfos[DataString.currentChar].exp += exp;
            SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
            SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy
                + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
            Enemy6Die();
        }
    }
    /// <summary>
    /// Called from AddDame before health is reduced, so the killing hit still shows a number.
    /// Integer Random.Range(-1, 1) yields -1 or 0 and Range(0, 2) yields 0 or 1, so the number
    /// lands a whole unit left or up, or not at all.
    /// </summary>
    void AppearText()
    {
        if (healthEne6.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1),
                spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }
    void AppearTextCrit()
    {
        if (healthEne6.value > 0)
        {
            GameObject nbcritHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            nbcritHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1),
                spawnHit.transform.position.y + Random.Range(0, 2), nbcritHit.transform.position.z);
            nbcritHit.SetActive(true);
        }
    }
    /// <summary>
    /// rd is 0 to 99 and a crit happens when rd is at most critRate, so critRate 20 makes rd 0
    /// through 20 crit. The damage is stored on the character's dameChar, not kept locally.
    /// </summary>
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        int rd = Random.Range(0, 100);
        MutilKill._mtk.Combo();
        if (rd <= CharControl._char.critRate)
        {
            // The cast applies to the item damage alone, and the 80/100 step is integer math.
            // Damage 100 with item damage 33 gives 33*80/100 = 26, so a base of 126 before the
            // multipliers.
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)
                * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // Adds critHit percent of the hit; 120 with critHit 50 becomes 120 + 1.2*50 = 180.
            CharControl._char.dameChar += ((CharControl._char.dameChar / 100) * CharControl._char.critHit);
            AppearTextCrit();
            // Unity's Slider clamps value to its range, so overkill stops at the minimum and the
            // "value > 0" checks read that as death.
            healthEne6.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                // Heals the character by a share of the hit, for example 180 times 0.1 gives 18
                // health, with no cap applied here.
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
        else
        {
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)
                * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            AppearText();
            healthEne6.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
    }
}
