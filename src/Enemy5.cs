/*
 * Runs one enemy type: each frame it casts lines toward the character layer, walks toward the
 * player seen in sight range, turns to face the player in attack range, and idles otherwise. A
 * coroutine that restarts itself every two seconds picks either a standing attack or a dash away
 * that ends in a leap at the character, and chained coroutines return each animation to idle.
 * Trigger hits from character attacks and skills deal damage through AddDame, push the enemy back,
 * and at zero health award experience, update the wave's kill counter and pick one of two deaths.
 * The shared flags checkAt, checkIce and chkAI let a freeze or a dash hold back sensing, walking
 * and new attacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using System;
public class Enemy5 : EnemyController
{
    [SpineEvent]
    public string eventAttack;

    public static Enemy5 _ene5 ;
    /// <summary>
    /// Endpoints for the linecasts in DellayRaycasE5: each line runs from sightStart to one of the
    /// four targets below, the End pair for long sight and the Atk pair for attack range.
    /// </summary>
    public Transform sightStart;
    public Transform sightEndLeft;
    public Transform sightEndRight;
    public Transform sightAtkLeft;
    public Transform sightAtkRight;

    /// <summary>
    /// True while the long left or right sight line touches a layer named Character; these trigger
    /// walking toward that side.
    /// </summary>
    public bool stoppedLeft;
    public bool stoppedRight;
    /// <summary>
    /// True while the shorter attack line on that side touches the character; they make the enemy
    /// face that way and let the attack loop fire.
    /// </summary>
    public bool chkAtLeft;
    public bool chkAtRight;
    /// <summary>
    /// Set while a standing attack is in progress and cleared by DellayAnimEne5 once its clip has
    /// had time to finish.
    /// </summary>
    public bool checkAt;
    /// <summary>
    /// Set by the freezing skill hit and cleared in DameIce if the enemy survives; while set,
    /// sensing, walking and new attacks are all skipped.
    /// </summary>
    public bool checkIce;
    /// <summary>
    /// Set for the 0.6 s dash phase; while set, MoveEnemy5 moves in the fixed numberAI direction
    /// and sensor updates are skipped.
    /// </summary>
    public bool chkAI;
    /// <summary>
    /// Dash direction chosen by CheckVector2: 1 moves right and 2 moves left.
    /// </summary>
    public int numberAI;

    public GameObject nbHit;
    public GameObject healthEnemy5;
    public PolygonCollider2D boxAttack;
    public Transform spawnHit;
    public Slider healthEne5;

    Skeleton skeleton;

    /// <summary>
    /// Launch velocity stored by Throw and applied by Shoot.
    /// </summary>
    float xVelo;
    float yVelo;

    /// <summary>
    /// Guards the FireBall kill branch so it lowers the enemy counter only while this is 1;
    /// OnDisable puts it back to 1.
    /// </summary>
    public int dieOne = 1;
    /// <summary>
    /// Runs on every activation, so a reused enemy gets full health again and fresh attack and
    /// health-bar coroutines.
    /// </summary>
    public void OnEnable ()
    {
        // Max health scales with the spawner level, for example a base HP of 100 at level 3 gives
        // 300.
        healthEne5.maxValue = WaveController.enemys[2].HP*SpawnController._spCtrl.lv;
        healthEne5.value = healthEne5.maxValue;
        StartCoroutine(DellayAtEne5());
        StartCoroutine(DellayHeatl());
        boxAttack.enabled = false;
    }

    /// <summary>
    /// The enemy is deactivated rather than destroyed when it dies, so all behaviour flags are
    /// cleared here to let the next activation start from a neutral state.
    /// </summary>
    public void OnDisable ()
    {
        allAnimEne.ClearState();
        checkAt = false;
        stoppedLeft = false;
        stoppedRight = false;
        chkAtLeft = false;
        chkAtRight = false;
        checkIce = false;
        chkAI = false;
        dieOne = 1;
    }

    /// <summary>
    /// Reads experience from the same enemys[2] entry that OnEnable uses for health; speed is
    /// assigned after base.Start() runs.
    /// </summary>
    public override void Start ()
    {
        exp = WaveController.enemys[2].exp;
        base.Start ();
        speed = 3.5f;
    }

    /// <summary>
    /// Keeps the health bar hidden for the first two seconds after activation.
    /// </summary>
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(2f);
        healthEnemy5.SetActive(true);
    }

    /// <summary>
    /// The base update runs before this enemy's sensing and movement each frame.
    /// </summary>
    public override void Update ()
    {
        base.Update ();
        RayCastingE5 ();
    }

    /// <summary>
    /// Combines the flags refreshed just before into one decision per frame: walk, face the
    /// character, dash, or drop back to idle.
    /// </summary>
    void RayCastingE5()
    {
        // Sensors are refreshed first so every check below uses this frame's results.
        DellayRaycasE5();
        if (stoppedLeft || stoppedRight)
        {
            // Walking happens only when the character is in sight but not in attack range and no
            // attack, death or fall is playing; a run clip replaces idle only if the enemy is not
            // frozen.
            if (!chkAtLeft && !chkAtRight && !checkAt && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall" )
            {             
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && !checkIce)
                {
                    allAnimEne.state.SetAnimation(0, "run", true);
                }
                MoveEnemy5();

            }
        }
        // During a dash the enemy runs in the numberAI direction regardless of what the sensors
        // report.
        if(chkAI && allAnimEne.AnimationName != "die")
        {
            if (allAnimEne.AnimationName == idleAnimation)
            {
                allAnimEne.state.SetAnimation(0, "run", true);
            }
            MoveEnemy5();
        }
        // Facing follows the attack line that hit: FlipX false faces left and true faces right,
        // matching the directions MoveEnemy5 uses.
        if (chkAtLeft && !checkAt && !chkAI && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall"  )
        {
            allAnimEne.Skeleton.FlipX = false;
        }
        if (chkAtRight && !checkAt && !chkAI && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            allAnimEne.Skeleton.FlipX = true;
        }
        // Because && binds tighter than ||, this reads (nothing in sight) or (in attack range with
        // no attack, freeze or dash); either way a running enemy is set back to idle.
        if ( !stoppedLeft && !stoppedRight || (chkAtLeft || chkAtRight)  && !checkAt && !checkIce && !chkAI)
        {

            if (allAnimEne.AnimationName == "run")
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
        }
    }
    /// <summary>
    /// Updates the four sensor flags from Physics2D linecasts, but not during the advent clip, a
    /// freeze, a dash or death, when they keep their last values.
    /// </summary>
    void DellayRaycasE5()
    {
        // The red lines drawn here are debug aids that show up only in the editor view.
        if (allAnimEne.AnimationName != adventAnimation  && !checkIce && !chkAI && allAnimEne.AnimationName != "die")
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
            // Long sight is re-sampled only while nothing is in attack range, so stoppedLeft and
            // stoppedRight keep their last values once the character is close.
            if (!chkAtLeft && !chkAtRight)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                // The mask 1 << layer keeps only the layer named Character, so other colliders
                // along the line are ignored.
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, (1 << LayerMask.NameToLayer("Character")));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, (1 << LayerMask.NameToLayer("Character")));
            }
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, (1 << LayerMask.NameToLayer("Character")));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, (1 << LayerMask.NameToLayer("Character")));
        }
    }

    /// <summary>
    /// Applies the velocity that Throw stored last.
    /// </summary>
    public void Shoot()
    {
        rid2d.velocity = new Vector2(xVelo, yVelo);
    }

    /// <summary>
    /// Computes a velocity that equals the offset to the character. For DetalX 3 and DetalY 4, Goc
    /// is about 0.927, cos 0.6, v0 5, giving xVelo 3 and yVelo 4. For DetalX -3, v0 is -5 and the
    /// signs still come out as -3 and 4.
    /// </summary>
    private void Throw()
    {
        float DetalX = CharControl._char.transform.position.x - this.transform.position.x;
        float DetalY = CharControl._char.transform.position.y - this.transform.position.y;
        // Atan of the ratio loses the quadrant, but dividing DetalX by the cosine brings the sign
        // back into v0.
        float Goc = Mathf.Atan(DetalY / DetalX);
        float v0 = DetalX / Mathf.Cos(Goc);
        // v0 times cos(Goc) reduces back to DetalX, and v0 times sin(Goc) equals DetalY.
        xVelo = v0 * Mathf.Cos(Goc);
        yVelo = v0 * Mathf.Sin(Goc);
        Shoot();
    }
    /// <summary>
    /// Waits 0.2 s after the leap clip starts before launching toward the character.
    /// </summary>
    IEnumerator MoveJump()
    {
        yield return new WaitForSeconds(0.2f);
        Throw();
    }
    /// <summary>
    /// Final step of the dash attack, started by FalseAI: after 0.1 s it plays the leap, enables
    /// the hit box and schedules the launch.
    /// </summary>
    IEnumerator DellayJumAt()
    {
        yield return new WaitForSeconds(0.1f);
        // A frozen, dashing or dead enemy skips the leap, but the idle reset below is still
        // scheduled.
        if (healthEne5.value > 0 && !checkIce && !chkAI)
        {
            allAnimEne.state.SetAnimation(0, "jump_attack", false);
            boxAttack.enabled = true;
            StartCoroutine(MoveJump());
        }
        // Reads whatever clip is current now, the leap if it was just set, to time the return to
        // idle.
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        StartCoroutine(DellayAnimEne5(timer));
    }
    /// <summary>
    /// Attack loop: every two seconds, if the character is in attack range and the enemy is idle
    /// and neither frozen nor dashing, it starts an attack, and then it always schedules itself
    /// again.
    /// </summary>
    IEnumerator DellayAtEne5()
    {
        yield return new WaitForSeconds(2f);
        // Deactivating the GameObject stops its coroutines, which is why OnEnable restarts this
        // loop.
        if((chkAtLeft || chkAtRight) &&  !checkIce && !chkAI)
        {
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                // The integer Range(0, 3) returns 0, 1 or 2, so the standing attack is chosen two
                // times in three and the dash one time in three.
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                    case 1:
                        allAnimEne.state.SetAnimation(0, "attack", false);
                        boxAttack.enabled = true;
                        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne5(timer));
                        break;
                    // The dash picks its direction, then FalseAI ends it after 0.6 s and hands
                    // over to the leap.
                    case 2:
                        CheckVector2();
                        chkAI = true;
                        // No new clip has been set in this branch, so this waits for the length of
                        // the idle clip that is still current.
                        timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne5(timer));
                        break;
                }            // TRƯỜNG HỢP ĐÁNH VÀ ĐÂM LÀ ĐỨNG YÊN
            }
        }
        // Self-restart keeps the two-second loop running until the object is deactivated.
        StartCoroutine(DellayAtEne5());
    }

    /// <summary>
    /// Waits for a clip's length, then returns to idle unless the enemy is frozen, dashing or dead,
    /// and in every case clears checkAt and disables the attack hit box.
    /// </summary>
    IEnumerator DellayAnimEne5(float time )
    {
        yield return new WaitForSeconds(time);
        if(!checkIce && !chkAI && healthEne5.value > 0)
        {
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
        }
        checkAt =false;
        boxAttack.enabled = false;
    }

    /// <summary>
    /// Moves along x at speed units per second; at 3.5 and 60 fps that is about 0.058 units a
    /// frame.
    /// </summary>
    void MoveEnemy5()
    {
        if (!checkIce && !chkAI && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall" )
        {
            // Normal walking moves toward the side whose sight line saw the character and stops
            // when the x positions match exactly.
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
        // Dash movement ignores the sensors and follows numberAI while chkAI is set.
        if (chkAI && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            if(numberAI == 1)
            {
                allAnimEne.skeleton.FlipX = true;
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            }
            if(numberAI== 2)
            {
                allAnimEne.skeleton.FlipX = false;
                transform.Translate(Vector2.left * Time.deltaTime * speed);
            }
        }
    }

    // 2 phi chiêu con đặc biệt
    public void CheckVector2()
    {

        // Sets the dash direction opposite to the current facing: facing left (FlipX false) gives
        // 1, which runs right, so the enemy moves away from the character before leaping back.
        if ( !allAnimEne.skeleton.FlipX )
        {
            numberAI = 1;
        }
        if ( allAnimEne.skeleton.FlipX )
        {
            numberAI = 2;
        }
        StartCoroutine(FalseAI());
    }

    /// <summary>
    /// Ends the dash after 0.6 s and starts the leap attack.
    /// </summary>
    IEnumerator FalseAI()
    {
        yield return new WaitForSeconds(0.6f);
        chkAI = false;
        StartCoroutine(DellayJumAt());
    }

    // hiệu ứng nhân vật hủy diệt
    public void InEffDie()
    {
        // Places a pooled death effect at the enemy's position; RanDomDie then deactivates the
        // enemy itself.
        GameObject effCharDie = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy5Die");
        effCharDie.transform.position = transform.position;
        effCharDie.SetActive(true);
    }

    public void AnimationFall()
    {
        // The guard stops a second hit from restarting a fall already in progress; the idle reset
        // is timed to the fall clip.
        if(allAnimEne.AnimationName != "fall")
        {
            allAnimEne.state.SetAnimation(0, "fall", false);
            float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne5(timer));
        }
    }
    /// <summary>
    /// Handles every damaging trigger by its tag. Each branch deals damage scaled by a skill
    /// factor, plays a hit effect, and if the enemy survives it flashes and pushes back away from
    /// the side where the character is in attack range; otherwise it runs the shared kill steps.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne5.value <= 0) return;
        switch (collision.gameObject.tag)
        {
            case "Char1":
                // Basic hits use a multiplier of 1 and no skill passive bonus, and unlike skill
                // hits they do not make the enemy fall.
                AddDame(1, 1);
                Effect();
                if (healthEne5.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        // A single-frame Translate scaled by deltaTime, so the push is about 22/60
                        // ≈ 0.37 units at 60 fps; chkAtLeft means the character is on the left, so
                        // the push goes right.
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {
                    // Kill steps: end running routines, add exp to the current character, lower
                    // the remaining-enemy count and show it against the wave total, for example 8
                    // becomes 7 and the text reads "7/10" for a total of 10.
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "Char2":
                AddDame(1, 1);
                EffectChar2();
                if (healthEne5.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "Char3":
                AddDame(1, 1);
                EffectChar2();
                if (healthEne5.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxSkill1Char2":
                // The freeze skill deals no damage on contact; DameIce deals it one second later.
                checkIce = true;
                StartCoroutine(DameIce());
                break;
            case "FireBall":
                // Skill hits multiply by the skill factor and the passive skill bonus, and
                // surviving enemies also play the fall clip.
                AddDame(5, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne5.value > 0)
                {
                    AnimationFall();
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
                    // This is the one branch that lowers the counter only while dieOne is 1 and
                    // then sets it to 2.
                    if(dieOne == 1)
                    {
                        dieOne = 2;
                        SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    }
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne5.value > 0)
                {
                    AnimationFall();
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2Char2":
                AddDame(2, GameControler._gc.addDameSkillPassive);
                EffectChar2();
                if (healthEne5.value > 0)
                {
                    AnimationFall();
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Left":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne5.value > 0)
                {
                    AnimationFall();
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Right":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne5.value > 0)
                {
                    AnimationFall();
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill1_Char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne5.value > 0)
                {
                    AnimationFall();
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2Char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne5.value > 0)
                {
                    AnimationFall();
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill3_char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne5.value > 0)
                {
                    AnimationFall();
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
                    WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
        }

    }

    // ngẫu nhiên
    public void RanDomDie()
    {
        // The integer Range(0, 2) returns 0 or 1, so each death style is chosen half the time.
        switch (UnityEngine.Random.Range(0, 2))
        {
            case 0:
                // The corpse is stopped, made weightless and has both colliders switched off so it
                // stays in place and takes no more hits while the die clip plays.
                rid2d.velocity = Vector2.zero;
                rid2d.gravityScale = 0;
                boxEne.enabled = false;
                boxAttack.enabled = false;
                allAnimEne.state.SetAnimation(0, "die", false);
                StartCoroutine(FalseObject());
                break;
            case 1:
                // The other death swaps straight to a pooled effect and deactivates at once.
                InEffDie();
                this.gameObject.SetActive(false);
                break;
        }
    }
    IEnumerator FalseObject()
    {
        // Hides the health bar at once, then waits for the die clip's length before deactivating.
        healthEnemy5.SetActive(false);
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        this.gameObject.SetActive(false);
    }


    // CÁC HÀM HIỆU ỨNG

    IEnumerator DameIce()
    {
        // Freeze effect: the non-looping idle clip replaces the current one and a pooled ice area
        // is placed on the enemy. After one second the stored damage lands unless another hit has
        // already killed the enemy in the meantime.
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = this.transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1f);
        if (healthEne5.value <= 0) yield break;
        AddDame(4, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthEne5.value > 0)
        {
            AnimationFall();
            StartCoroutine(FlashRoutine());
            if (chkAtLeft)
            {
                transform.Translate(Vector2.right * Time.deltaTime * 45);
            }
            if (chkAtRight)
            {
                transform.Translate(Vector2.left * Time.deltaTime * 45);
            }
            // checkIce is cleared only when the enemy survives, which lets sensing, walking and
            // attacks start again.
            checkIce = false;
        }
        else
        {
            EndRoutine();
            WaveController.charinfos[DataString.currentChar].exp += exp;
            SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
            SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" +
            WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
            RanDomDie();
        }

    }
    // số appear hiện text ra
    void AppearText()
    {
        // Called before AddDame subtracts the hit, so this checks health as it was before the hit;
        // the number sprite is taken from the pool and stored in nbHit.
        if (healthEne5.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + UnityEngine.Random.Range(-1, 1), spawnHit.transform.position.y + UnityEngine.Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }
    /// <summary>
    /// The integer Range(-1, 1) gives an x offset of -1 or 0 and Range(0, 2) a y offset of 0 or 1,
    /// scattering the crit numbers over four spots.
    /// </summary>
    void AppearTextCrit()
    {
        if (healthEne5.value > 0)
        {
            GameObject nbHitCrit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            nbHitCrit.transform.position = new Vector3(spawnHit.transform.position.x + UnityEngine.Random.Range(-1, 1), spawnHit.transform.position.y + UnityEngine.Random.Range(0, 2), nbHitCrit.transform.position.z);
            nbHitCrit.SetActive(true);
        }
    }
    /// <summary>
    /// Computes the character's damage into CharControl._char.dameChar, shows a normal or crit
    /// number, subtracts the damage from the health slider, and heals the character by a share of
    /// the damage if that passive is on. It also triggers the combo counter on every call.
    /// </summary>
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        // Range(0, 100) gives 0 to 99, and a roll at or below critRate counts as a crit, so a
        // critRate of 20 crits on 21 of the 100 values.
        int random = UnityEngine.Random.Range(0, 100);
        MutilKill._mtk.Combo();
        if (random <= CharControl._char.critRate)
        {
            // The item term is cast to int and uses integer arithmetic: an item damage of 25 adds
            // 20, and 26 also adds 20 because 20.8 is truncated. The sum is then multiplied by the
            // hit multiplier, the skill factor and the character's buff factors.
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage
                         + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100))
                         * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // A crit adds critHit percent on top, for example 50 damage with critHit 50 becomes
            // 75.
            CharControl._char.dameChar = CharControl._char.dameChar + CharControl._char.dameChar / 100f * CharControl._char.critHit;
            AppearTextCrit();
            healthEne5.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
        else
        {
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage
                          + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100))
                          * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp; // dame nhan vat 
            AppearText();
            // Health is a Slider value, and the hit's caller uses its new value to choose between
            // pushback and death.
            healthEne5.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
    }
}
