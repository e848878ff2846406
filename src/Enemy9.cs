/*
 * Runs one ranged enemy type. It sizes its health slider from the wave data, looks left and right
 * for the player with two linecasts, turns toward it, and every two seconds checks whether to play
 * an attack that fires a single reused bullet. Update drives sight, facing and bullet movement,
 * while coroutines time the attack, the return to idle, the freeze and the death. Player hits
 * arrive through trigger contacts, whose tag picks a damage multiplier and effect and decides
 * whether a surviving enemy is knocked down. When health reaches zero the kill is counted,
 * experience is granted, the die animation plays and the object is deactivated, and OnDisable
 * resets the flags so the object can be reused.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;


public class Enemy9 : EnemyController
{
    /// <summary>
    /// Set in Start to the most recently started instance, so with several of these enemies alive
    /// it refers to only one of them.
    /// </summary>
    public static Enemy9 _ene9;
    /// <summary>
    /// Linecasts run from sightStart to each of these two points, so their positions decide how far
    /// the enemy sees on each side.
    /// </summary>
    public Transform sightStart;
    public Transform sightAtkLeft;
    public Transform sightAtkRight;
    /// <summary>
    /// Results of the left and right linecasts. They are refreshed only while DellayRaycasE9's
    /// conditions hold, and otherwise keep their last value.
    /// </summary>
    public bool chkAtLeft;
    public bool chkAtRight;
    public GameObject nbHit;
    /// <summary>
    /// DellayHeatl shows this object two seconds after enabling, and FalseObject hides it on death.
    /// </summary>
    public GameObject healthEnemy9;
    public Transform spawnHit;
    /// <summary>
    /// Holds current health. AddDame subtracts from its value, and every death check reads it.
    /// </summary>
    public Slider healthEne9;
    /// <summary>
    /// True from the start of an attack until DellayAnimEne9 runs, and it blocks turning meanwhile.
    /// </summary>
    public bool checkAt=false;
    /// <summary>
    /// True while frozen by boxSkill1Char2. It stops sight updates and attacks, and it stops the
    /// return to idle.
    /// </summary>
    public bool checkIce=false;
    /// <summary>
    /// One bullet object is reused for every shot, so a new shot moves the previous bullet back to
    /// a spawn point.
    /// </summary>
    public GameObject bulletEne9;
    /// <summary>
    /// Bullet spawn points for shots to the left and to the right.
    /// </summary>
    public Transform spawnLeft;
    public Transform spawnRight;
    public bool chkHealth=false;
    /// <summary>
    /// Holds 1 until a FireBall kill has decremented the enemy count, then 2.
    /// </summary>
    public int dieOne=1;
    [SpineAnimation]
    public string attack;
    [SpineAnimation]
    public string die;
    [SpineAnimation]
    public string fall;
    public void OnEnable()
    {
        // Max health scales with the spawn level. For example, HP 40 at level 3 gives a maximum of
        // 120, and the slider starts full.
        healthEne9.maxValue = WaveController.enemys[6].HP * SpawnController._spCtrl.lv;
        healthEne9.value = healthEne9.maxValue;
        // Both coroutines are started here because deactivating the object stops its coroutines.
        // Each reuse therefore gets a fresh attack loop and a fresh two-second delay before the
        // health bar shows.
        StartCoroutine(DellayAtEne9());
        StartCoroutine(DellayHeatl());
        chkHealth = false;
    }
    public void OnDisable()
    {
        // Clears the Spine animation state left over from the previous life.
        allAnimEne.ClearState();
        chkAtLeft = false;
        chkAtRight = false;
        checkAt = false;
        checkIce = false;
        // Resetting these flags makes a pooled enemy start clean. Otherwise it would still see the
        // player, keep the attack flag of a death mid-attack and not turn, stay frozen, or skip the
        // FireBall kill-count step.
        dieOne = 1;
    }
    public override void Start()
    {
        // exp is read before base.Start. This amount is added to the current character's
        // experience each time this enemy dies.
        exp = WaveController.enemys[6].exp;
        base.Start();
        _ene9=this;
        // In this class, speed only moves the bullet, at 10 units per second.
        speed=10;
    }
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(2f);
        healthEnemy9.SetActive(true);
    }
    public override void Update()
    {
        // The base Update keeps x within -15 to 15 before sight and facing are processed.
        base.Update();
        RayCastingE9();
        // chkHealth makes this death handling run once per life. RanDomDie sets it too, so a death
        // already handled by a hit or the freeze is not counted again here.
        if (healthEne9.value <= 0&&!chkHealth)
        {
            chkHealth = true;
            // EndRoutine turns off any hit flash and adds one to the game's enemy counter.
            EndRoutine();
            WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
            // Decrements the remaining-enemy count and shows it against the wave's total kill
            // target. For example, 5 left of 12 becomes the text 4/12.
            SpawnEnemyCtrl.sec.currentNumberEnemy --;
            SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
            RanDomDie();
        }
        
    }
    void RayCastingE9()
    {
        // Sight is refreshed first, so the facing checks below use this frame's linecasts.
        DellayRaycasE9();
        // The left check runs before the right one, so when the player is seen on both sides FlipX
        // ends up true. Turning is skipped while attacking, dying or falling.
        if (chkAtLeft && !checkAt&&allAnimEne.AnimationName!=die&&allAnimEne.AnimationName!=fall)
        {
            allAnimEne.Skeleton.FlipX = false;
        }
        if (chkAtRight && !checkAt&&allAnimEne.AnimationName!=die&&allAnimEne.AnimationName!=fall)
        {
            allAnimEne.Skeleton.FlipX = true;
        }
        BulletMove();
    }
    void DellayRaycasE9()
    {
        // No linecasts run during the appear animation or while frozen, dying or falling. The
        // flags then keep whatever they last held.
        if(allAnimEne.AnimationName!=adventAnimation&&!checkIce&&allAnimEne.AnimationName!=die&&allAnimEne.AnimationName!=fall)
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red); 
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red); 
            // Each linecast only hits colliders on the Character layer, and a hit converts to
            // true.
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
        }       
    }
    
    public void BulletMove()
    {
        // Both branches translate by the same vector, since -Vector2.left equals Vector2.right.
        // Translate works in the bullet's local space, so the world direction comes from the
        // rotation InBulletEne9 gave it. At speed 10 and 60 frames per second the bullet moves
        // about 0.17 units a frame.
        if(bulletEne9.activeSelf)
        {
            if(allAnimEne.Skeleton.FlipX == false)
            {
                bulletEne9.transform.Translate(Vector2.right * speed * Time.deltaTime);
            }
            if(allAnimEne.Skeleton.FlipX == true)
            {
                bulletEne9.transform.Translate(-Vector2.left * speed * Time.deltaTime);
            }
        }
    }
    IEnumerator InBulletEne9()
    {
        // The shot comes 0.6 seconds after the attack starts. Sight is checked again at that
        // point, so no bullet fires if neither flag is still set.
        yield return new WaitForSeconds(.6f);
        if(chkAtLeft)
        {
            bulletEne9.transform.position = spawnLeft.transform.position;
            // A 180 degree turn about Y makes the bullet's local right point to world left, which
            // BulletMove depends on.
            bulletEne9.transform.rotation = Quaternion.Euler(0, 180, 0);
            bulletEne9.SetActive(true);
        }
        // If both flags are set, this block moves and turns the same bullet again, so it flies
        // right.
        if(chkAtRight)
        {
            bulletEne9.transform.position = spawnRight.transform.position;
            bulletEne9.transform.rotation = Quaternion.Euler(0, 0, 0);
            bulletEne9.SetActive(true);
        }
    }
    IEnumerator DellayAtEne9()
    {
        // Each round waits two seconds and then restarts the coroutine at the end, so the loop
        // runs until the object is deactivated.
        yield return new WaitForSeconds(2f);
        if(chkAtLeft&&!checkIce&&allAnimEne.AnimationName!=fall)
        {
            // An attack starts only from idle. Otherwise the block still schedules a return to
            // idle after whatever animation is on track 0.
            if(allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                allAnimEne.state.SetAnimation(0,attack,false);
                StartCoroutine(InBulletEne9());
            }
            // This is the duration of the animation now on track 0, normally the attack just set,
            // so idle returns when that animation ends.
            float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne9(timer));
        }
        // When the player is seen on both sides, both blocks run. The left block has already left
        // idle, so this block only schedules a second return to idle.
        if(chkAtRight&&!checkIce&&allAnimEne.AnimationName!=fall)
        {
            if(allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                allAnimEne.state.SetAnimation(0,attack,false);
                StartCoroutine(InBulletEne9());
            }
            float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne9(timer));
        }
        StartCoroutine(DellayAtEne9());
       
    }
    IEnumerator DellayAnimEne9(float time)
    {
        // Nothing changes if the enemy died during the wait. A frozen enemy keeps its pose, yet
        // checkAt is still cleared.
        yield return new WaitForSeconds(time);
        if(healthEne9.value>0)
        {
            if(!checkIce)
            {
                allAnimEne.state.SetAnimation(0,idleAnimation,true);
            }
            
            checkAt = false;
        }

    }
    /// <summary>
    /// Knockdown from a skill hit: loops the fall animation, then returns to idle after 0.8 seconds
    /// through DellayAnimEne9. A second hit during a fall does not restart it, so the first 0.8
    /// second timer still ends the fall.
    /// </summary>
    public void AnimationFall()
    {
        if(allAnimEne.AnimationName!=fall)
        {
            allAnimEne.state.SetAnimation(0,fall,true);
            StartCoroutine(DellayAnimEne9(.8f));
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Hits are ignored once the die animation plays, so a dead enemy is not damaged or counted
        // again.
        if (allAnimEne.AnimationName != die)
        {
            // Char1, Char2 and Char3 deal 1x damage with no skill passive and no knockdown.
            // FireBall deals 5x and boxKill2Char2 2x, and the other skill tags deal 4x. All skill
            // tags are scaled by the skill passive and knock down an enemy that survives.
            switch (collision.gameObject.tag)
            {
                case "Char1":
                    AddDame(1f,1);
                    Effect();
                    if(healthEne9.value>0)
                    {
                       StartCoroutine(FlashRoutine());
                    }else{
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                        }
                    break;
                case "Char2":
                    AddDame(1f,1);
                    EffectChar2();
                    if(healthEne9.value>0)
                    {
                       StartCoroutine(FlashRoutine());
                    }else{
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                        }
                    break;
                case "Char3":
                    AddDame(1f,1);
                    EffectChar2();
                    if(healthEne9.value>0)
                    {
                       StartCoroutine(FlashRoutine());
                    }else{
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                        }
                break;
                // This hit freezes the enemy instead of damaging it now. DameIce deals the damage
                // one second later.
                case "boxSkill1Char2":
                    checkIce = true;
                    StartCoroutine(DameIce());
                    break;
                case "FireBall":
                    AddDame(5f, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne9.value > 0)
                    {
                        // A surviving enemy is knocked down and flashes.
                        AnimationFall();
                        StartCoroutine(FlashRoutine());
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        // Only the FireBall branch guards the decrement with dieOne, so this
                        // branch lowers the count at most once per life. The text is rewritten
                        // either way.
                        if(dieOne==1)
                        {
                            dieOne = 2;
                            SpawnEnemyCtrl.sec.currentNumberEnemy--;
                        }
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                    }
                    break;
                case "boxKill2":
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne9.value > 0)
                    {
                        AnimationFall();
                        StartCoroutine(FlashRoutine());
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                    }
                    break;
                case "boxKill2Char2":
                    AddDame(2f, GameControler._gc.addDameSkillPassive);
                    EffectChar2();
                    if (healthEne9.value > 0)
                    {
                        AnimationFall();
                        StartCoroutine(FlashRoutine());
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                    }
                    break;
                case "EfSkill3Left":
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne9.value > 0)
                    {
                        AnimationFall();
                        StartCoroutine(FlashRoutine());
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                    }
                    break;
                case "EfSkill3Right":
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne9.value > 0)
                    {
                        AnimationFall();
                        StartCoroutine(FlashRoutine());
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                    }
                    break;
                case "EfSkill1_Char3":
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    EffectChar3();
                    if (healthEne9.value > 0)
                    {
                        AnimationFall();
                        StartCoroutine(FlashRoutine());
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                    }
                    break;
                case "boxKill2Char3":
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    EffectChar3();
                    if (healthEne9.value > 0)
                    {
                        AnimationFall();
                        StartCoroutine(FlashRoutine());
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                    }
                    break;
                case "boxKill3_char3":
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    EffectChar3();
                    if (healthEne9.value > 0)
                    {
                        AnimationFall();
                        StartCoroutine(FlashRoutine());
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                    }
                    break;
            }
        }          
    }
    //play the die animation, then disable the enemy once it has finished
    public void RanDomDie()
    {
        // Zeroing the velocity keeps the body from sliding while the die animation plays.
        rid2d.velocity=Vector2.zero;
        chkHealth = true;
        allAnimEne.state.SetAnimation(0,die,false);
        StartCoroutine(FalseObject());
    }
    IEnumerator FalseObject()
    {
        // The health bar is hidden at once, but the object is deactivated only after the die
        // animation's full duration. Deactivation triggers OnDisable and ends this object's
        // coroutines.
        healthEnemy9.SetActive(false);
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Freeze from boxSkill1Char2: sets idle, spawns a pooled ice effect on the enemy, and deals 4x
    /// damage one second later. If the enemy died during that second, the coroutine ends without
    /// acting again.
    /// </summary>
    IEnumerator DameIce()
    {
        if(allAnimEne.AnimationName!=die)
        {
            allAnimEne.state.SetAnimation(0,idleAnimation,false);
            GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
            effIce.transform.position = transform.position;
            effIce.SetActive(true);
            yield return new WaitForSeconds(1f);
            if (healthEne9.value <= 0) yield break;
            AddDame(4f, GameControler._gc.addDameSkillPassive);
            EffectChar2();
            if(healthEne9.value>0)
            {
                AnimationFall(); 
                StartCoroutine(FlashRoutine());
                // checkIce is cleared only when the enemy survives. On death it stays true until
                // OnDisable.
                checkIce = false;
            }
            else
            {
                EndRoutine();
                WaveController.charinfos[DataString.currentChar].exp = WaveController.charinfos[DataString.currentChar].exp + exp;
                SpawnEnemyCtrl.sec.currentNumberEnemy --;
                SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                RanDomDie();
            } 
        }
    }
    /// <summary>
    /// Health is checked before AddDame subtracts the hit, so the killing hit still shows a number.
    /// </summary>
    void AppearText()
    {
        if (healthEne9.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // The integer Random.Range excludes its upper bound, so the x offset is -1 or 0 and
            // the y offset is 0 or 1.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }

    void AppearTextCrit()
    {
        if (healthEne9.value > 0)
        {
            GameObject nbCritHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            nbCritHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbCritHit.transform.position.z);
            nbCritHit.SetActive(true);
        }
    }
    /// <summary>
    /// Plays the hit sound and registers a combo. It then rolls for a crit, computes the damage
    /// into CharControl._char.dameChar and subtracts it from the slider. Both the hit-number text
    /// and any heal use that computed value.
    /// </summary>
    void AddDame(float dameSpecial,float dameSkillPassive)
    {
        AddSound();
        // ranCrit runs from 0 to 99 and the test uses <=, so a critRate of 20 crits on 21 of the
        // 100 values.
        int ranCrit = Random.Range(0, 100);
        MutilKill._mtk.Combo();
        if (ranCrit <= CharControl._char.critRate)
        {
            // Damage is the character's damage plus 80 percent of its first selected item's
            // damage, truncated by integer division. That sum is multiplied by the hit multiplier
            // and by every passive and buff factor. For example, item damage 7 gives 560 / 100 =
            // 5.
            CharControl._char.dameChar = ((WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial) * dameSkillPassive * GameControler._gc.addDamePassive*CharControl._char.dameinvisible*CharControl._char.damebuff_Char*CharControl._char.creaseDameItemSp;
            // A crit adds critHit percent on top: 100 with critHit 50 becomes 150.
            CharControl._char.dameChar = CharControl._char.dameChar + ((CharControl._char.dameChar / 100) * CharControl._char.critHit);
            AppearTextCrit();
            healthEne9.value = healthEne9.value - CharControl._char.dameChar;
            // When the heal passive is on, the character regains dameChar times addHpPssive in
            // health.
            if (GameControler._gc.chkAddHpPssive == true)
            {
                CharControl._char.currentHealth = CharControl._char.currentHealth + (CharControl._char.dameChar * GameControler._gc.addHpPssive);
            }
        }
        else
        {
            CharControl._char.dameChar = ((WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial) * dameSkillPassive * GameControler._gc.addDamePassive*CharControl._char.dameinvisible*CharControl._char.damebuff_Char*CharControl._char.creaseDameItemSp;
            AppearText();
            healthEne9.value = healthEne9.value - CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                CharControl._char.currentHealth = CharControl._char.currentHealth + (CharControl._char.dameChar * GameControler._gc.addHpPssive);
            }
        }
    }
}
