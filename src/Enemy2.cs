/*
 * Runs one Spine-animated enemy that walks toward the player, backs away, fires a single reusable
 * bullet and reacts to hits. Each frame, RayCastingE2 casts pairs of lines from sightStart against
 * the "Character" layer. Their results become the stopped, chkAt and chkRun flags, which decide
 * walking, retreating, idling and facing. Separately, a coroutine that restarts itself every 3
 * seconds starts an attack when the player is in attack range. Hits arrive through
 * OnTriggerEnter2D by collider tag and lower the healthEne2 slider, whose value also serves as the
 * alive test (value > 0) in many places. A kill adds experience, lowers the shared enemy counter
 * and picks one of two deaths, and OnDisable clears the flags so the object can be spawned again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;

public class Enemy2 : EnemyController
{
    /// <summary>
    /// Assigned in Start, so with several Enemy2 objects it refers to whichever one ran Start last.
    /// </summary>
    public static Enemy2 _ene2;

    #region 
    /// <summary>
    /// Records which side the latest attack came from: false for the left shot, true for the right.
    /// </summary>
    public bool chkBullet;
    /// <summary>
    /// The slider itself holds this enemy's hit points; AddDame subtracts from its value and every
    /// alive check reads it.
    /// </summary>
    public Slider healthEne2;
    /// <summary>
    /// Origin of every linecast. The End pair gives sight range, the Atk pair attack range and the
    /// Run pair retreat range.
    /// </summary>
    public Transform sightStart;
    public Transform sightEndLeft;
    public Transform sightEndRight;
    public Transform sightAtkLeft;
    public Transform sightAtkRight;
    public Transform sightRunLeft;
    public Transform sightRunRight;
    /// <summary>
    /// Set when the player lies on the sight-range line to that side; MoveEnemy2 then walks toward
    /// that side.
    /// </summary>
    public bool stoppedLeft;
    public bool stoppedRight;
    /// <summary>
    /// Attack-range hits. Besides triggering attacks, they choose the direction of knockback when
    /// the enemy is struck.
    /// </summary>
    public bool chkAtLeft;
    public bool chkAtRight;
    /// <summary>
    /// Retreat-range hits. These are only cast from mission 10 on, so on earlier missions they stay
    /// at their default false.
    /// </summary>
    public bool chkRunLeft;
    public bool chkRunRight;
    public Transform spawnLeft;
    public Transform spawnRight;
    /// <summary>
    /// Bullet speed in units per second, assigned once in Start.
    /// </summary>
    float speedBullet;
    /// <summary>
    /// Overwritten with a pooled hit-number object each time AppearText runs.
    /// </summary>
    public GameObject nbHit;
    public GameObject healthEnemy2;
    public Transform spawnHit;
    /// <summary>
    /// True while an attack animation is playing. Movement and facing changes are held off until an
    /// idle reset clears it.
    /// </summary>
    public bool checkAt;
    /// <summary>
    /// True while the ice skill holds the enemy. Sensing, walking and idle resets are skipped until
    /// DameIce clears it.
    /// </summary>
    public bool checkIce;
    /// <summary>
    /// One bullet object is shared by every shot. Firing again moves it to the spawn point, even if
    /// it is still in flight.
    /// </summary>
    public GameObject bulletEne2;
    public int dieOne = 1;
    
    #endregion
    public void OnEnable()
    {
        
        // Maximum HP is the base HP of enemy entry 1 times the spawn level; for example, HP 20 at
        // level 3 gives 60.
        healthEne2.maxValue = WaveController.enemys[1].HP * SpawnController._spCtrl.lv;
        healthEne2.value = healthEne2.maxValue;
        // Both coroutines restart on every enable. Unity stops an object's coroutines when the
        // object is deactivated, so each life gets fresh ones.
        StartCoroutine(DellayAtEne2());
        // The health bar stays hidden for the first 3.5 seconds of each life.
        StartCoroutine(DellayHeatl());
    }
    public void OnDisable()
    {
        // Clears the Spine tracks so a reused enemy does not start mid-attack or mid-death. The
        // flags below are reset for the same reason.
        allAnimEne.ClearState();
        healthEnemy2.SetActive(false);
        checkAt = false;
        stoppedLeft = false;
        stoppedRight = false;
        chkAtLeft = false;
        chkAtRight = false;
        checkIce = false;
        dieOne = 1;
    }
    /// <summary>
    /// Runs once per object, not once per enable, so exp and the two speeds carry over across
    /// pooled lives.
    /// </summary>
    public override void Start()
    {
        base.Start();
        _ene2 = this;
        exp = WaveController.enemys[1].exp;
        speed = 2.5f;
        speedBullet = 12;
        
    }
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(3.5f);
        healthEnemy2.SetActive(true);
    }

    public override void Update()
    {
        base.Update();
        RayCastingE2();
        

    }

    /// <summary>
    /// Sensing runs first so every branch below reads this frame's flags. Order matters: walking,
    /// then retreat, then facing, then the idle fallback, with the last one able to override the
    /// animation chosen earlier.
    /// </summary>
    void RayCastingE2()
    {
        DellayRaycasE2();
        if (stoppedLeft || stoppedRight)
        {
            // Walking toward the player is only allowed when it is seen but not in attack range,
            // and the enemy is not attacking, falling or dying.
            if (!chkAtLeft && !chkAtRight && !checkAt && allAnimEne.AnimationName != "fall" && allAnimEne.AnimationName != "die")
            {
                // walk_tien only replaces idle, so a hit, fall or intro animation on track 0 is
                // never cut short here.
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation &&!checkIce)
                {
                    allAnimEne.state.SetAnimation(0, "walk_tien", true);
                }
                MoveEnemy2();
            }
        }
        if (chkRunLeft || chkRunRight)
        {
            // A player inside retreat range switches idle or forward walking to the backward walk.
            if (allAnimEne.AnimationName == idleAnimation || allAnimEne.AnimationName == "walk_tien")
            {
                allAnimEne.state.SetAnimation(0, "walk_lui", true);
                
            }
        }
        if (allAnimEne.AnimationName == "walk_lui" && allAnimEne.AnimationName!="die")
        {
            // Backward walking moves opposite to the facing. With FlipX false the enemy faces left
            // (see MoveEnemy2), so it moves right.
            if (!allAnimEne.Skeleton.FlipX)
            {
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            }
            else if (allAnimEne.Skeleton.FlipX)
            {
                transform.Translate(Vector2.left * Time.deltaTime * speed);
            }
        }
        // Turns to face a player on the left and drops the right-side flags. If both sides are
        // flagged, the right-side block below runs last and wins.
        if (chkAtLeft || chkRunLeft)
        {
            if (!checkAt && allAnimEne.AnimationName != "fall")
            {
                chkAtRight = false;
                stoppedRight = false;
                allAnimEne.Skeleton.FlipX = false;
            }
        }
        if (chkAtRight || chkRunRight)
        {
            if (!checkAt && allAnimEne.AnimationName != "fall")
            {
                chkAtLeft = false;
                stoppedLeft = false;
                allAnimEne.Skeleton.FlipX = true;
            }
        }
        // Because && binds tighter than ||, this reads: nothing in sight on either side, or player
        // in attack range while not attacking and not frozen. Either case returns a walking enemy
        // to idle unless it is retreating.
        if (!stoppedLeft && !stoppedRight || ((chkAtLeft || chkAtRight) && (!checkAt && !checkIce )))
        {
            if (allAnimEne.AnimationName == "walk_tien" || allAnimEne.AnimationName == "walk_lui")
            {
                if (!chkRunRight && !chkRunLeft && allAnimEne.AnimationName!="die")
                {
                    allAnimEne.state.SetAnimation(0, idleAnimation, true);
                }

            }
        }
        BulletMove();
        }

    /// <summary>
    /// Both branches move along local -x, since -Vector2.right equals Vector2.left and Translate
    /// works in self space. The world direction therefore comes from the Y rotation set when the
    /// bullet spawned.
    /// </summary>
    public void BulletMove()
    {
        if (bulletEne2.activeSelf)
        {
            if (!allAnimEne.Skeleton.FlipX)
            {
                bulletEne2.transform.Translate(-Vector2.right * speedBullet * Time.deltaTime);
            }
            else if (allAnimEne.Skeleton.FlipX)
            {
                bulletEne2.transform.Translate(Vector2.left * speedBullet * Time.deltaTime);
            }

        }
    }
    /// <summary>
    /// Skipped during the intro, the hit reaction, the freeze and death. Flags that are not cast in
    /// a frame keep their previous values.
    /// </summary>
    void DellayRaycasE2()
    {

        if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName != "va_cham" && !checkIce && allAnimEne.AnimationName!="die")
        {
            // Retreat range has first priority. Only when neither retreat line hits is attack
            // range cast, and only when neither of those hits is sight range cast.
            if( MenuController.currentMission>=10)
            {
                Debug.DrawLine(this.sightStart.position, this.sightRunLeft.position, Color.blue);
                Debug.DrawLine(this.sightStart.position, this.sightRunRight.position, Color.blue);
                // 1 << NameToLayer builds a mask holding only the "Character" layer, so other
                // colliders on the line are ignored.
                chkRunLeft = Physics2D.Linecast(this.sightStart.position, this.sightRunLeft.position, 1 << LayerMask.NameToLayer("Character"));
                chkRunRight = Physics2D.Linecast(this.sightStart.position, this.sightRunRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
            if (!chkRunRight && !chkRunLeft)
            {
                Debug.DrawLine(this.sightStart.position, this.sightAtkLeft.position, Color.red);
                Debug.DrawLine(this.sightStart.position, this.sightAtkRight.position, Color.red);
                chkAtLeft = Physics2D.Linecast(this.sightStart.position, this.sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
                chkAtRight = Physics2D.Linecast(this.sightStart.position, this.sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
            if (!chkAtLeft && !chkAtRight && !chkRunRight && !chkRunLeft)
            {
                //Chi duong cho enemy
                Debug.DrawLine(this.sightStart.position, this.sightEndLeft.position, Color.green);
                Debug.DrawLine(this.sightStart.position, this.sightEndRight.position, Color.green);
                stoppedLeft = Physics2D.Linecast(this.sightStart.position, this.sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(this.sightStart.position, this.sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));

            }
        }
    

    }
    /// <summary>
    /// Checked every 3 seconds. An attack only begins from idle, which keeps one attack from
    /// stacking on another that is still playing.
    /// </summary>
    IEnumerator DellayAtEne2()
    {
        yield return new WaitForSeconds(3);
        if (chkAtLeft)
        {
            chkBullet = false;
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                allAnimEne.state.SetAnimation(0, "attack", false);
                StartCoroutine(InBulletEne2Left());
                // The int overload Random.Range(-1, 1) returns -1 or 0, and MoveTowards caps the
                // step at 0.25. The enemy therefore shifts 0.25 units left or stays put.
                this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y, this.transform.position.z), 0.25f);
                

            }
            // Reads whatever is on track 0 now, the new attack or the current animation, and
            // schedules the return to idle after that length.
            float delayMotion = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne2(delayMotion));


        }
        if (chkAtRight)
        {
            chkBullet = true;
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                allAnimEne.state.SetAnimation(0, "attack", false);
                StartCoroutine(InBulletEne2Right());
                this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(this.transform.position.x + Random.Range(-1, 1), this.transform.position.y, this.transform.position.z), 0.25f);
            }
            float delayMotion = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne2(delayMotion));


        }
        // When the player is out of attack range, this forces idle every 3 seconds, even over a
        // walk. RayCastingE2 then picks walking again from idle on the next frame.
        if (!chkAtLeft && !chkAtRight && healthEne2.value > 0)
        {
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
        }
        // Starting the next check before this one ends forms the loop. Only deactivation stops it.
        StartCoroutine(DellayAtEne2());
    }
    /// <summary>
    /// Returns to idle after an attack or fall, but leaves a dead enemy's die animation alone.
    /// </summary>
    IEnumerator DellayAnimEne2(float time)

    {
        yield return new WaitForSeconds(time);
        if (healthEne2.value > 0)
        {
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
        }

    }


    #region AnimEnemy2
    IEnumerator InBulletEne2Left()
    {
        // The 0.6-second wait lines the bullet's appearance up with a point inside the attack
        // animation.
        yield return new WaitForSeconds(0.6f);
        bulletEne2.transform.position = spawnLeft.transform.position;
        bulletEne2.transform.rotation = Quaternion.Euler(0, 0, 0);
        bulletEne2.SetActive(true);
    }
    IEnumerator InBulletEne2Right()
    {
        yield return new WaitForSeconds(0.6f);
        bulletEne2.transform.position = spawnRight.transform.position;
        // The 180-degree Y turn makes BulletMove's local-left travel go right in world space.
        bulletEne2.transform.rotation = Quaternion.Euler(0, 180, 0);
        bulletEne2.SetActive(true);
    }

    /// <summary>
    /// The sight flag picks both facing and direction: player on the left gives FlipX false and a
    /// step left. Movement stops only when the x positions are exactly equal.
    /// </summary>
    void MoveEnemy2()
    {
        if (healthEne2.value > 0 && !checkIce)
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
    #endregion
    /// <summary>
    /// Plays the hit animation on track 1 over the walk or idle on track 0, with no blend in. It
    /// then queues an empty entry so that track 1 fades out over timeMix after timeDellay.
    /// </summary>
    public void SetAnimEnemy2(string _name, float timeMix, float timeDellay)
    {
        if (allAnimEne.AnimationName != "die")
        {
            var animEne = allAnimEne.AnimationState.SetAnimation(1, _name, true);
            animEne.AttachmentThreshold = 0.8f;
            animEne.MixDuration = 0;
            var animEmpty = allAnimEne.AnimationState.AddEmptyAnimation(1, timeMix, timeDellay);
            animEmpty.AttachmentThreshold = 1;
           

        }
    }
    public void InEffDie()
    {
        GameObject effDie = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy2Die");
        // The death effect appears one unit above the enemy's position.
        effDie.transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        effDie.SetActive(true);
    }
    /// <summary>
    /// A fall already playing is not restarted. After its length, DellayAnimEne2 returns the enemy
    /// to idle if it is still alive.
    /// </summary>
    public void AnimationFall()
    {
        if (allAnimEne.AnimationName != "fall")
        {
            allAnimEne.state.SetAnimation(0, "fall", false);
            float delayAnim = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne2(delayAnim));
        }
    }
    #region 
    void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne2.value <= 0) return;

        // Each damaging tag follows one pattern: damage, hit effect, then either a reaction with
        // knockback or the kill path. Only the damage multiplier, effect and knockback distance
        // differ.
        switch (collision.gameObject.tag)
        {
            case "Char1":
                // Multiplier 1 and passive 1: a basic hit with no skill bonus.
                AddDame(1, 1);
                Effect();
                if(healthEne2.value > 0)
                {
                    SetAnimEnemy2("va_cham", 0.333f, 0);
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        // Knockback pushes away from the player and scales with frame time. At 60
                        // fps (deltaTime ≈ 0.0167) a factor of 20 moves about 0.33 units.
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 20);
                    }
                }
                else 
                {
                   
                    // Kill path: experience goes to the current character, the remaining-enemy
                    // count drops by one, and the counter text shows remaining over wave total,
                    // for example "7/20".
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "Char2":
                AddDame(1, 1);
                EffectChar2();
                if (healthEne2.value > 0)
                {
                    SetAnimEnemy2("va_cham", 0.333f, 0);
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 20);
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
                AddDame(1, 1);
                EffectChar2();
                if (healthEne2.value > 0)
                {
                    SetAnimEnemy2("va_cham", 0.333f, 0);
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 20);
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
            // The ice skill does no damage on contact. It freezes the enemy, and DameIce applies
            // the damage one second later.
            case "boxSkill1Char2":
                checkIce = true;
                StartCoroutine(DameIce());
                break;

            case "FireBall":
                // Fireball hits use multiplier 5 plus the passive skill bonus and knock the enemy
                // into the fall animation, not the track-1 hit reaction.
                AddDame(5, GameControler._gc.addDameSkillPassive);
                Effect();
                if(healthEne2.value > 0)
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
                    // This branch also guards the kill counter with dieOne. OnDisable resets
                    // dieOne to 1 so a pooled enemy counts again on its next life.
                    if(dieOne == 1 )
                    {
                        dieOne = 2;
                        SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    }
                 
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }

                break;
            case "boxKill2":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if(healthEne2.value>0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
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
            case "boxKill2Char2":
                // This skill box uses multiplier 2, half of the other skill boxes.
                AddDame(2, GameControler._gc.addDameSkillPassive);
                EffectChar2();
                if(healthEne2.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Left":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if(healthEne2.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Right":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if(healthEne2.value > 0)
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
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill1_Char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if(healthEne2.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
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
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if(healthEne2.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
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
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if(healthEne2.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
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
    /// Setting a non-looping idle clears any walk or attack on track 0 for the freeze. The ice
    /// effect is spawned at the enemy's position.
    /// </summary>
    IEnumerator DameIce()
    {
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = this.transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1f);
        // Another hit may have killed the enemy during the one-second wait; leaving here keeps the
        // kill from being counted and rewarded a second time.
        if (healthEne2.value <= 0) yield break;
        AddDame(4, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if(healthEne2.value > 0)
        {
            AnimationFall();
            StartCoroutine(FlashRoutine());
            if (chkAtLeft)
            {
                this.transform.Translate(Vector2.right * Time.deltaTime * 45);
            }
            if (chkAtRight)
            {
                this.transform.Translate(Vector2.left * Time.deltaTime * 45);
            }
            // Only a survivor is unfrozen. A killed enemy keeps checkIce until OnDisable resets
            // it.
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
    #endregion
    public void RanDomDie()
    {
        // The int overload returns 0 or 1, so each death style has an even chance.
        switch (Random.Range(0, 2))
        {
            case 0:
                // This death stops physics and disables the collider so no further triggers arrive
                // while the die animation plays.
                rid2d.velocity = new Vector2(0, 0);
                rid2d.gravityScale = 0;
                boxEne.enabled = false;
                allAnimEne.state.SetAnimation(0, "die", false);
                StartCoroutine(FalseObject());
                break;
            case 1:
                // This death swaps the body for the pooled effect and deactivates at once, which
                // runs OnDisable straight away.
                InEffDie();
                this.gameObject.SetActive(false);
                break;
        }
    }
    IEnumerator FalseObject()
    {
        healthEnemy2.SetActive(false);
        // The object is deactivated only after the die animation has run its full length.
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        this.gameObject.SetActive(false);
    }
    void AppearText()
    {
        // Called before AddDame subtracts, so the check uses health from before the hit, and a
        // killing blow still shows its number.
        if (healthEne2.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // The int Range calls give an x offset of -1 or 0 and a y offset of 0 or 1. The pooled
            // object's own z is kept.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }

    }
    void AppearTextCrit()
    {
        if (healthEne2.value > 0)
        {

            GameObject _nbCH = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            _nbCH.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), _nbCH.transform.position.z);
            _nbCH.SetActive(true);
        }

    }

    /// <summary>
    /// Computes this hit's damage into the shared CharControl._char.dameChar, which the next hit
    /// overwrites. It then lowers the slider and may heal the character.
    /// </summary>
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        int ranCrit = UnityEngine.Random.Range(0, 100);

        // Every hit counts toward the combo, whether or not it crits.
        MutilKill._mtk.Combo();
        // ranCrit runs from 0 to 99 and the test is <=, so a critRate of 0 still crits on a roll of
        // 0, about 1% of the time. A critRate of 99 or more always crits.
        if (ranCrit <= CharControl._char.critRate)
        {
            // The item bonus is cast to int and then scaled by 80/100 with integer division. For
            // base 10 and item 25: 25*80/100 = 20, so 30. With FireBall's 5 and every other
            // multiplier at 1, that gives 150.
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) *dameSpecial* dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // Adds critHit percent on top. For 150 with critHit 50: 150/100*50 = 75, so 225.
            // dameChar takes a float product, so the division is not truncated.
            CharControl._char.dameChar += CharControl._char.dameChar / 100 * CharControl._char.critHit;

            AppearTextCrit();
            healthEne2.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                // Life steal heals the character by damage times addHpPssive; for example, 225 *
                // 0.1 restores 22.5.
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
        else
        {
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) *dameSpecial* dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;

            AppearText();
            healthEne2.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }

        }

    }

}
