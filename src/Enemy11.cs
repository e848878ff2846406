/*
 * Runs one melee enemy that finds the player with 2D linecasts, walks toward them, attacks or hops
 * back on a timer, takes damage from tagged hit boxes and then dies and deactivates itself. Each
 * frame Update calls RayCastingE11, which first refreshes four sight flags in DellayRaycasE11 and
 * then uses them to pick movement, facing and the run or idle clip. A coroutine that restarts
 * itself every two seconds chooses an attack or a jump back, and DellayAnimEne11 returns the enemy
 * to idle when that clip ends. Health is stored in the Slider healthEne11. AddDame lowers it,
 * OnTriggerEnter2D handles knockback, fall or death, and OnDisable clears every flag so a later
 * OnEnable starts the enemy fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class Enemy11 : EnemyController
{

    /// <summary>
    /// Set in Start to the instance that started most recently. With several Enemy11 objects alive
    /// it refers to only one of them.
    /// </summary>
    public static Enemy11 _ene11;
    /// <summary>
    /// Start point shared by all four linecasts. The two far ends make up the chase range and the
    /// two near ends make up the attack range.
    /// </summary>
    public Transform sightStart;
    public Transform sightEndLeft;
    public Transform sightEndRight;
    public Transform sightAtkLeft;
    public Transform sightAtkRight;
    /// <summary>
    /// Set when the far left or right linecast hits the Character layer. A set flag lets
    /// MoveEnemy11 walk the enemy that way.
    /// </summary>
    public bool stoppedLeft;
    public bool stoppedRight;
    /// <summary>
    /// Set when the near left or right linecast hits. These flags turn the enemy to face the
    /// target, stop the chase and let DellayAtEne11 attack.
    /// </summary>
    public bool chkAtLeft;
    public bool chkAtRight;
    /// <summary>
    /// Holds the pooled popup that AppearText took most recently. The next normal hit overwrites
    /// it.
    /// </summary>
    public GameObject nbHit;
    /// <summary>
    /// Health bar object. DellayHeatl shows it 1.5 seconds after the enemy is enabled, and
    /// FalseObject hides it when the enemy dies.
    /// </summary>
    public GameObject healthEnemy11;
    public GameObject boxAttack;
    public Transform spawnHit;
    /// <summary>
    /// This slider holds the enemy's actual health, not just its display. Every alive or dead check
    /// in this class reads its value.
    /// </summary>
    public Slider healthEne11;
    /// <summary>
    /// True from the moment an attack or jump back starts until DellayAnimEne11 runs at the end of
    /// that clip. While it is true, the enemy does not move or turn.
    /// </summary>
    public bool checkAt;
    /// <summary>
    /// True while the enemy is frozen by the ice skill. It blocks sensing, movement, new actions
    /// and the return to idle until DameIce clears it.
    /// </summary>
    public bool checkIce;
    public int numberAI;
    /// <summary>
    /// Guards the FireBall kill branch so that branch lowers the enemy count at most once per
    /// spawn. OnDisable sets it back to 1.
    /// </summary>
    public int dieOne = 1;

    public void OnEnable()
    {
        // Max health is the base HP at index 10 of the enemy table times the spawn level. For
        // example, HP 40 at level 3 gives a bar from 0 to 120, and the bar starts full.
        healthEne11.maxValue = WaveController.enemys[10].HP * SpawnController._spCtrl.lv ;
        healthEne11.value = healthEne11.maxValue;
        // Deactivating the object stops its coroutines, so OnEnable has to start the two-second
        // action loop again every time the enemy is reused.
        StartCoroutine(DellayAtEne11());
        StartCoroutine(DellayHeatl());
        // The strike box starts off. DellayBox turns it on partway into an attack, and
        // DellayAnimEne11 or Enemy11Die turns it off again.
        boxAttack.SetActive(false);
    }
    public void OnDisable()
    {
        // Clears the Spine tracks, so a reused enemy does not resume the die or fall clip it had
        // when it was switched off.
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
        // Experience uses the same table entry, index 10, as the health in OnEnable, and is copied
        // before base.Start runs.
        exp = WaveController.enemys[10].exp;
         base. Start();
        _ene11 = this;
        // This is assigned after base.Start, so it takes precedence over any speed set there.
        // MoveEnemy11 multiplies it by Time.deltaTime, which gives 5.5 world units per second.
        speed = 5.5f;
    }
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(1.5f);
        healthEnemy11.SetActive(true);
    }
    public override void Update()
    {
        // The base update runs first, and only then does this enemy sense and move.
        base.Update();
        RayCastingE11();
    }
    /// <summary>
    /// The sight flags must be refreshed before the checks below read them. After that the method
    /// chases, turns to face the target, and drops the run clip back to idle.
    /// </summary>
    void RayCastingE11()
    {
        DellayRaycasE11();
        if (stoppedLeft || stoppedRight)
        {
            // The enemy chases only when the target is in far range but not in attack range, no
            // action is running, and it is not dying or falling. It switches to the run clip only
            // from the idle clip and only when not frozen.
            if (!chkAtLeft && !chkAtRight&& !checkAt&& allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
            {
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && !checkIce)
                {
                    allAnimEne.state.SetAnimation(0, "run", true);
                }
                MoveEnemy11();

            }
        }
        if (chkAtLeft && !checkAt&& allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            
            // FlipX false means facing left and true means facing right. The same mapping is used
            // in MoveEnemy11 and DellayJumpBack.
            allAnimEne.Skeleton.FlipX = false;
        }
        if (chkAtRight && !checkAt && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
           
            allAnimEne.Skeleton.FlipX = true;
        }
        // Because && binds tighter than ||, this reads as "nothing in sight" OR "target in attack
        // range with no action running and not frozen". Either case stops the run clip.
        if ((!stoppedLeft && !stoppedRight) || (chkAtLeft || chkAtRight) && (!checkAt && !checkIce))
        {
            if(allAnimEne.AnimationName == "run")
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
        }
    }
    void DellayRaycasE11()
    {
        // During the intro clip, while frozen, or while dying, the flags are not refreshed and
        // keep their last values.
        if (allAnimEne.AnimationName != adventAnimation && !checkIce && allAnimEne.AnimationName != "die")
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
            // The far flags are updated only while nothing is in attack range. Once the target is
            // close, stoppedLeft and stoppedRight keep the values they had just before.
            if (!chkAtLeft&& !chkAtRight)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                // The mask sets only the bit of the Character layer. Linecast returns a hit that
                // converts to true when a collider on that layer crosses the segment.
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
        } 
    }
    /// <summary>
    /// Every two seconds this checks whether the target is in attack range, the enemy is not frozen
    /// and it is idle. An attack or jump back already playing leaves the clip off idle, so that
    /// tick does nothing.
    /// </summary>
    IEnumerator DellayAtEne11()
    {
        yield return new WaitForSeconds(2f);
        if ((chkAtLeft || chkAtRight) && !checkIce)
        {
            if (allAnimEne.AnimationName == idleAnimation&& allAnimEne.AnimationName !="fall")
            {
                checkAt = true;
                float timer;
                // The integer overload excludes the upper bound and returns 0 to 3. Values 0, 1
                // and 2 give an attack, so attacks come three times in four and a jump back once.
                switch(Random.Range(0,4))
                {
                    case 0:
                    case 1:
                    case 2:
                        {
                            allAnimEne.state.SetAnimation(0, "attack", false);
                            SoundManager._sound.PlayAttack_Enemy11();
                            StartCoroutine(DellayBox());
                            // Moves 20% of the way toward a point up to 1.2 units to either side.
                            // A random offset of 1.0, for example, shifts the enemy 0.2 units
                            // along x.
                            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x + Random.Range(-1.2f,1.2f), transform.position.y, transform.position.z), 0.2f);
                            // The clip was just set on track 0, so this reads the new clip's
                            // length. DellayAnimEne11 uses it to return to idle when the clip ends.
                            timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                            StartCoroutine(DellayAnimEne11(timer));
                        }
                        break;
                    case 3:
                        {
                            allAnimEne.state.SetAnimation(0, "jump_back", false);
                            StartCoroutine(DellayJumpBack());
                            timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                            StartCoroutine(DellayAnimEne11(timer));
                        }
                        break;
                }
            }
        }
        // Scheduling the next check comes after the switch, so the loop keeps going whether or not
        // an action fired. It ends only when the object is deactivated.
        StartCoroutine(DellayAtEne11());
    }
    IEnumerator DellayBox()
    {
        // The strike box turns on 0.3 seconds into the attack clip, not at its first frame.
        yield return new WaitForSeconds(0.3f);
        boxAttack.SetActive(true);
    }
    IEnumerator DellayJumpBack()
    {
        // After a short delay, this pushes the body away from the side it faces. Facing left
        // (FlipX false) gives a velocity of +5 on x, and facing right gives −5.
        yield return new WaitForSeconds(0.25f);
        if(!allAnimEne.skeleton.flipX)
        {
            rid2d.velocity = new Vector2(5, 0);
        } 
        if(allAnimEne.skeleton.flipX)
        {
            rid2d.velocity = new Vector2(-5, 0);
        }
    }
    IEnumerator FalseObject()
    {
        healthEnemy11.SetActive(false);
        // Enemy11Die sets the die clip just before starting this coroutine, so this is the die
        // clip's length. The object stays active until that clip has played.
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;

        yield return new WaitForSeconds(timer);
        // Deactivating the object runs OnDisable, which resets the flags for reuse.
        gameObject.SetActive(false);
    }
    IEnumerator DellayAnimEne11(float time)
    {
        yield return new WaitForSeconds(time);
        // Does nothing once health is gone, so the end of an attack or fall clip cannot override
        // the die clip. When the enemy is frozen it keeps its frozen pose, but the action still
        // ends.
        if(healthEne11.value >0)
        {
            if(!checkIce)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            } 
            checkAt = false;
            boxAttack.SetActive(false);
        }
    }
    void MoveEnemy11()
    {
        if (!checkIce&& allAnimEne.AnimationName != "die" && allAnimEne.AnimationName !="fall")
        {
            // The enemy steps only while it is not at the player's exact x. Left sight faces it
            // left and moves it left, and right sight does the same to the right.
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
    public void InEffDie()
    {
        // Takes a death effect from the shared pool and places it at the enemy's position before
        // showing it.
        GameObject effDie = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy5Die");
        effDie.transform.position = transform.position;
        effDie.SetActive(true);
    }
    public void AnimationFall()
    {
        // While a fall is already playing, another hit does not restart it and does not schedule a
        // second return to idle.
        if (allAnimEne.AnimationName != "fall")
        {
            allAnimEne.state.SetAnimation(0, "fall", false);
            // Once the fall clip ends, DellayAnimEne11 returns a living, unfrozen enemy to idle.
            float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne11(timer));
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne11.value <= 0) return;
        // The collider's tag selects the damage multiplier and the hit effect. The three character
        // tags deal 1×1. The skill tags multiply by a fixed factor and by the passive skill bonus,
        // and most of them also knock the enemy into a fall.
        switch(collision.gameObject.tag)
        {
            case "Char1":
                {
                    // If the enemy survives, it flashes and is nudged one frame's worth away from
                    // the side the target is on. At 60 frames per second, 22 × 1/60 is about 0.37
                    // units.
                    AddDame(1, 1);
                    Effect();
                    if (healthEne11.value > 0)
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
                        // On a kill, the enemy ends the base routines, gives its experience to the
                        // current character, lowers the remaining count and writes the label as
                        // remaining/total, for example "7/10". It then starts the death sequence.
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp += exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        Enemy11Die();
                    }
                }
                break;
            case "Char2":
                {
                    AddDame(1, 1);
                    EffectChar2();
                    if (healthEne11.value > 0)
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
                        Enemy11Die();
                    }
                }
                break;
            case "Char3":
                {
                    AddDame(1, 1);
                    EffectChar2();
                    if (healthEne11.value > 0)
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
                        Enemy11Die();
                    }
                }
                break;
            case "boxSkill1Char2":
                {
                    // This tag deals no damage at once. It freezes the enemy and hands the timing
                    // to DameIce.
                    checkIce = true;
                    StartCoroutine(DameIce());
                }
                break;
            case "FireBall":
                {
                    // Fireball damage is five times the base hit, scaled by the passive skill
                    // bonus.
                    AddDame(5, GameControler._gc.addDameSkillPassive);
                    Effect();

                    if (healthEne11.value > 0)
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
                        // In this branch the enemy count drops only when dieOne is still 1, and
                        // dieOne is then set to 2 so a second pass cannot lower it again.
                        if (dieOne == 1)
                        {
                            dieOne = 2;
                            SpawnEnemyCtrl.sec.currentNumberEnemy--;
                        }
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        Enemy11Die();
                    }
                }
                break;
            case "boxKill2":
                {
                    // These skill hits deal four times the base hit, scaled by the passive skill
                    // bonus. The knockback is larger, at 45 units per second for one frame, and
                    // they start a fall.
                    AddDame(4, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne11.value > 0)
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
                        AnimationFall();
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp += exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        Enemy11Die();
                    }
                }
                break;
            case "boxKill2Char2":
                {
                    // This tag deals twice the base hit and pushes back at the same strength as a
                    // plain character hit.
                    AddDame(2, GameControler._gc.addDameSkillPassive);
                    EffectChar2();
                    if (healthEne11.value > 0)
                    {
                        StartCoroutine(FlashRoutine());
                        if (chkAtLeft)
                        {
                            transform.Translate(Vector2.right * Time.deltaTime * 22f);
                        }
                        if (chkAtRight)
                        {
                            transform.Translate(Vector2.left * Time.deltaTime * 22f);
                        }
                        AnimationFall();
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp += exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        Enemy11Die();
                    }
                }
                break;
            case "EfSkill3Left":
                {
                    AddDame(4, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne11.value > 0)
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
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        Enemy11Die();
                    }
                }
                break;
            case "EfSkill3Right":
                {
                    AddDame(4, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne11.value > 0)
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
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        Enemy11Die();
                    }
                }
                break;
            case "EfSkill1_Char3":
                {
                    AddDame(4, GameControler._gc.addDameSkillPassive);
                    EffectChar3();
                    if (healthEne11.value > 0)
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
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        Enemy11Die();
                    }
                }
                break;
            case "boxKill2Char3":
                {
                    AddDame(4, GameControler._gc.addDameSkillPassive);
                    EffectChar3();
                    if (healthEne11.value > 0)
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
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        Enemy11Die();
                    }
                }
                break;
            case "boxKill3_char3":
                {
                    AddDame(4, GameControler._gc.addDameSkillPassive);
                    EffectChar3();
                    if (healthEne11.value > 0)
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
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        Enemy11Die();
                    }
                }
                break;
        }
     
    }
    
    public void Enemy11Die()
    {
        // Stopping the body and setting gravity to zero holds the corpse in place. Turning off
        // boxEne and the strike box stops further contact while the die clip plays.
        rid2d.velocity = Vector2.zero;
        rid2d.gravityScale = 0;
        boxEne.enabled = false;
        boxAttack.SetActive(false);
        allAnimEne.state.SetAnimation(0, "die", false);
        SoundManager._sound.PlayDie_Enemy11();
        StartCoroutine(FalseObject());
        
    }
    IEnumerator DameIce()
    {
        // The idle clip is set without looping as the frozen pose. The check in RayCastingE11
        // stops the run clip from replacing it while checkIce is true.
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1f);
        // If the enemy died during the one-second freeze, the delayed damage is skipped. Otherwise
        // a kill would be rewarded twice.
        if (healthEne11.value <= 0) yield break;
        AddDame(4, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthEne11.value > 0)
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
            // The fall starts before checkIce is cleared. By the time the fall clip ends, the
            // enemy is no longer frozen, so DellayAnimEne11 returns it to idle.
            AnimationFall();
            checkIce = false;
        }
        else
        {
            EndRoutine();
            WaveController.charinfos[DataString.currentChar].exp += exp;
            SpawnEnemyCtrl.sec.currentNumberEnemy--;
            SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
            Enemy11Die();
        }
      
    }
    void AppearText()
    {
        // AddDame calls this before lowering health, so the check uses health from before this
        // hit, and a killing blow still shows its number.
        if (healthEne11.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // Both offsets use the integer overload, so x moves by −1 or 0 and y by 0 or 1.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }
    void AppearTextCrit()
    {
        if (healthEne11.value > 0)
        {
            GameObject nbHitCrit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            nbHitCrit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHitCrit.transform.position.z);
            nbHitCrit.SetActive(true);
        }
    }
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        // The roll gives 0 to 99, and the comparison includes equality. A critRate of 20 therefore
        // crits on 21 of the 100 values.
        int crit = Random.Range(0, 100);
        MutilKill._mtk.Combo();
        if (crit <= CharControl._char.critRate)
        {  
            // The item term is cast to int and then divided as integers. An item damage of 13 adds
            // 13*80/100 = 10. The sum is then multiplied by the special and passive factors and
            // each of the character's damage modifiers.
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage  + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // A crit adds critHit percent. For example, 200 damage with critHit 50 becomes 200 + 2
            // × 50 = 300.
            CharControl._char.dameChar += CharControl._char.dameChar / 100 * CharControl._char.critHit;
            AppearTextCrit();
            healthEne11.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                // With the lifesteal passive on, the player heals by a fraction of the damage
                // dealt. For example, 300 damage with a factor of 0.1 heals 30.
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
        else
        {
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage  + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            AppearText();
            healthEne11.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
    }
}
