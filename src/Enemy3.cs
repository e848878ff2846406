/*
 * Drives one melee enemy that watches for the player, walks toward them, attacks on a timer and
 * takes damage from the player's attacks and skills. Each frame Update calls RayCastingE3, which
 * refreshes the line-cast flags and then uses them to walk, turn to face the player, or return to
 * idle. The DellayAtEne3 loop, started on every activation, reads the same flags to choose an
 * attack. The walk, attack and freeze states are kept in shared bools (stoppedLeft/Right,
 * chkAtLeft/Right, checkAt, checkIce) that the Update path and the coroutines both read and write.
 * OnTriggerEnter2D routes each hit through AddDame, which lowers the health slider; a hit that
 * brings health to zero grants exp, lowers the wave's remaining-enemy count and its counter text,
 * and picks one of two death sequences.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;

public class Enemy3 : EnemyController
{
    /// <summary>
    /// Reassigned in every Start, so it refers to the instance whose Start ran most recently, not
    /// to every living Enemy3.
    /// </summary>
    public static Enemy3 _ene3;
    /// <summary>
    /// Each sight line is a cast from sightStart against the "Character" layer. The End pair sets
    /// stoppedLeft/stoppedRight, which means the player is seen and should be chased. The Atk pair
    /// sets chkAtLeft/chkAtRight, which means the player is within attack reach.
    /// </summary>
    public Transform sightStart, sightEndLeft, sightEndRight, sightAtkLeft, sightAtkRight;
    /// <summary>
    /// A true stopped flag makes MoveEnemy3 walk toward that side. A true chkAt flag turns the
    /// skeleton to face that side and picks the knockback direction when the enemy is hit.
    /// </summary>
    public bool stoppedLeft, stoppedRight, chkAtLeft, chkAtRight;
    private Skeleton skeleton;
    /// <summary>
    /// nbHit is overwritten with a new pooled popup object for every non-critical hit that leaves
    /// the enemy alive.
    /// </summary>
    public GameObject nbHit, healthEnemy3;
    /// <summary>
    /// Enabled 0.6 s into an attack and disabled when the attack or backstep ends, on every
    /// activation and in the first death branch.
    /// </summary>
    public PolygonCollider2D boxAttack;
    public Transform spawnHit;
        /// <summary>
        /// 1 until the FireBall kill branch lowers the enemy count, then 2. OnDisable sets it back
        /// to 1 for the next reuse from the pool.
        /// </summary>
        public int dieOne = 1;
    public Slider healthEne3;
    /// <summary>
    /// checkAt is true from the start of an attack or backstep until its reset coroutine runs, and
    /// blocks walking, turning and further attacks. checkIce is true while frozen by boxSkill1Char2
    /// and is cleared only when DameIce finds the enemy still alive.
    /// </summary>
    public bool checkAt, checkIce;
    [SpineEvent]
    public string eventAttack;

    public void OnEnable()
    {

        // Max health is the base HP of WaveController.enemys[7] times the spawn level; for
        // example, an HP of 50 at level 3 gives 150. It is set on every activation, so an object
        // reused from the pool starts at full health.
        healthEne3.maxValue = WaveController.enemys[7].HP * SpawnController._spCtrl.lv;
        healthEne3.value = healthEne3.maxValue;
        // Disabling a GameObject stops its coroutines, so OnEnable has to start the attack loop
        // and the delayed bar and sound again on each activation.
        StartCoroutine(DellayAtEne3());
        StartCoroutine(DellayHeatl());
        StartCoroutine(SoundEnemyAppear());
        // The hitbox starts closed and opens only after an attack has been chosen.
        boxAttack.enabled = false;
    }
    public void OnDisable()
    {
        // OnDisable clears the animation state and every behaviour flag so that a pooled object
        // comes back in a neutral state.
        allAnimEne.ClearState();
        healthEnemy3.SetActive(false);
        checkAt = false;
        stoppedLeft = false;
        stoppedRight = false;
        chkAtLeft = false;
        chkAtRight = false; checkIce = false;
         dieOne = 1;
    }
    public override void Start()
    {
        // Exp is taken from the same enemys[7] entry that supplies the HP.
        exp = WaveController.enemys[7].exp;
        base.Start();
        _ene3 = this;
        // Assigned after base.Start, so this value replaces any speed set there.
        speed = 2.0f;
    }
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(3.5f);
        healthEnemy3.SetActive(true);
    }
    public override void Update()
    {
        // The base logic runs first each frame, then this enemy's sensing and movement.
        base.Update();
        RayCastingE3();
        
    }

    IEnumerator SoundEnemyAppear()
    {
        yield return new WaitForSeconds(1.8f);
        SoundManager._sound.PlayEnemy8_appear();
    }
    void RayCastingE3()
    {
        // The flags are refreshed before any decision in this frame reads them.
        DellayRaycasE3();
        if (stoppedLeft || stoppedRight)
        {
            // Chasing happens only while the player is seen, is not yet within attack reach, no
            // attack is running and the enemy is neither dead nor falling.
            if (chkAtLeft == false && chkAtRight == false && checkAt == false && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
            {


                // Walking starts only from idle and not while frozen, so it cannot cut into the
                // appear, fall or attack animations.
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && checkIce == false)
                {
                    allAnimEne.state.SetAnimation(0, "walk_tien", true);

                }
                MoveEnemy3();
            }

        }
        // The backstep chosen by the attack loop moves the enemy opposite to the way it faces, at
        // speed + 1; with speed 2 that is 3 units per second.
        if (allAnimEne.AnimationName == "walk_lui")
        {
            if (allAnimEne.Skeleton.FlipX == false)
            {
                transform.Translate(Vector2.right * Time.deltaTime * (speed + 1));
            }
            if (allAnimEne.Skeleton.FlipX == true)
            {
                transform.Translate(Vector2.left * Time.deltaTime * (speed + 1));
            }
        }
        // Facing uses the same convention as MoveEnemy3: FlipX false when the player is on the
        // left, true when on the right. Turning stops during an attack so the swing keeps its
        // direction.
        if (chkAtLeft == true && checkAt == false && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            allAnimEne.Skeleton.FlipX = false;
        }
        if (chkAtRight == true && checkAt == false && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            allAnimEne.Skeleton.FlipX = true;
        }
        // Once the player leaves both sight lines, or comes within attack reach while the enemy is
        // not attacking or frozen, the walk loop is swapped for idle. Idle is the only animation
        // from which DellayAtEne3 will start an attack.
        if ((stoppedLeft == false && stoppedRight == false) || ((chkAtLeft == true || chkAtRight == true) && checkAt == false && checkIce == false))
        {
            if (allAnimEne.AnimationName == "walk_tien")
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
        }


    }
    void DellayRaycasE3()
    {
        // Casting is skipped during the appear animation, the backstep and a freeze, so the flags
        // keep their last values in those states.
        if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName != "walk_lui" && checkIce == false)
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
            // The sight lines are recast only while the player is out of attack reach, so
            // stoppedLeft and stoppedRight hold their values while an attack is possible.
            if (chkAtLeft == false && chkAtRight == false)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                // 1 << layer index turns the "Character" layer into a single-bit mask, so only
                // colliders on that layer count as hits.
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
            }

            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
        }
    }
    /// <summary>
    /// Waits a whole number of seconds, because the integer Random.Range(1, 3) gives 1 or 2. After
    /// the wait it attacks only if the player is within reach and the enemy is idle, then starts
    /// itself again.
    /// </summary>
    IEnumerator DellayAtEne3()
    {
        yield return new WaitForSeconds(Random.Range(1, 3));
        // A frozen enemy does not attack, whichever side the player is on.
        if ((chkAtLeft == true || chkAtRight == true) && checkIce == false)
        {
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                // The integer range gives 0 to 4. That makes normal_attack 2 in 5, special_attack2
                // 2 in 5, and the walk_lui backstep 1 in 5.
                switch (Random.Range(0, 5))
                {
                    case 0:
                    case 1:
                        allAnimEne.state.SetAnimation(0, "normal_attack", false);
                        StartCoroutine(DellayBoxAt());
                        // The duration is read right after SetAnimation, so GetCurrent(0) is the
                        // attack just set. DellayAnimEne3 returns to idle when that animation
                        // ends.
                        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne3(timer));
                        break;
                    case 2:
                    case 3:
                        allAnimEne.state.SetAnimation(0, "special_attack2", false);
                        StartCoroutine(DellayBoxAt());
                        timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne3(timer));
                        break;
                    case 4:
                        // walk_lui loops. RayCastingE3 moves the enemy back each frame until
                        // DellayWalk ends the backstep 0.3 to 0.6 s later.
                        allAnimEne.state.SetAnimation(0, "walk_lui", true);
                        StartCoroutine(DellayWalk());
                        break;
                }

            }
        }
        // Each pass starts the next one, so one loop runs for each activation until the object is
        // disabled.
        StartCoroutine(DellayAtEne3());
    }
    /// <summary>
    /// Ends an attack or fall after the given time. Also used by AnimationFall with 1 s.
    /// </summary>
    IEnumerator DellayAnimEne3(float time)
    {
        yield return new WaitForSeconds(time);
        // If the enemy died in the meantime, nothing is touched, so the die animation and the
        // state used by the death sequence are left alone.
        if (healthEne3.value > 0)
        {
            // A frozen enemy keeps the pose set by DameIce. checkAt is still cleared so that it
            // can act once it thaws.
            if (checkIce == false)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
            checkAt = false;
            boxAttack.enabled = false;
        }

    }
    IEnumerator DellayWalk()
    {
        // This is the length of the backstep. The reset below matches DellayAnimEne3.
        yield return new WaitForSeconds(Random.Range(0.3f, 0.6f));
        if (healthEne3.value > 0)
        {
            if (checkIce == false)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
            checkAt = false;
            boxAttack.enabled = false;
        }
    }
    IEnumerator DellayBoxAt()
    {
        // Opens the hitbox partway into the attack animation instead of at its first frame.
        yield return new WaitForSeconds(0.6f);
        boxAttack.enabled = true;
    }
    /// <summary>
    /// Sets idle after a random 0.5 to 0.8 s, without checking health or freeze state.
    /// </summary>
    IEnumerator DellaySpineIdle()
    {
        yield return new WaitForSeconds(Random.Range(0.5f, 0.8f));
        allAnimEne.state.SetAnimation(0, idleAnimation, true);
    }
    void MoveEnemy3()
    {
        // A frozen, dying or falling enemy is never moved here.
        if(checkIce == false && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            
                // The exact x comparison stops movement only when the enemy and player positions
                // are exactly equal. Moving left sets FlipX false, the facing that RayCastingE3
                // also uses for a player on the left.
                if (transform.position.x != CharControl._char.transform.position.x && stoppedLeft == true)
                {
                    allAnimEne.Skeleton.FlipX = false;

                    // Translate uses speed in units per second scaled by frame time, so the
                    // movement does not depend on frame rate.
                    transform.Translate(Vector2.left * Time.deltaTime * speed);

                }
                if (transform.position.x != CharControl._char.transform.position.x && stoppedRight == true)
                {
                    allAnimEne.Skeleton.FlipX = true;
                    transform.Translate(Vector2.right * Time.deltaTime * speed);
                }
           
        }
    }
    public void InEffDie()
    {
        // Takes the death effect from the pool and places it where the enemy stands before showing
        // it.
        GameObject bangNo = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy3Die");
        bangNo.transform.position = this.transform.position;
        bangNo.SetActive(true);
    }
    public void AnimationFall()
    {
        // The check stops repeated skill hits from restarting the fall and adding more reset
        // coroutines while the enemy is already falling.
        if (allAnimEne.AnimationName != "fall")
        {
            allAnimEne.state.SetAnimation(0, "fall", true);
            // After 1 s the enemy returns to idle, unless it is dead or frozen, and its attack
            // state is cleared.
            StartCoroutine(DellayAnimEne3(1.0f));
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne3.value <= 0) return;
        // The collider's tag selects the damage multipliers and the hit effect. Plain character
        // attacks use 1 × 1; skills use a fixed multiplier times GameControler's skill passive
        // bonus and also knock the enemy into the fall animation.
        switch (collision.gameObject.tag)
        {
            case "Char1":
                AddDame(1.0f, 1.0f);
                Effect();
                if (healthEne3.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        // The knockback is a single translate scaled by frame time, not a movement
                        // over time; at 60 fps, 22 × 1/60 moves about 0.37 units. The enemy is
                        // pushed away from whichever side the player is within reach on.
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight == true)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {
                    // Kill handling: EndRoutine runs first, then exp goes to the current character
                    // and the remaining-enemy count drops before the death sequence starts.
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    // The counter reads remaining/total for the current wave of the current
                    // mission; for example, 8 left out of 20 shows "8/20".
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill ;
                    RanDomDie();
                }
                break;
            case "Char2":
                AddDame(1.0f, 1.0f);
                EffectChar2();
                if (healthEne3.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight == true)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();    
                }
                break;
                case "Char3":
                AddDame(1.0f, 1.0f);
                EffectChar2();
                if (healthEne3.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight == true)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();    
                }
                break;
            case "boxSkill1Char2":
                // This tag deals no damage on contact. It freezes the enemy, and DameIce applies
                // the damage 1 s later.
                checkIce = true;
                StartCoroutine(DameIce());

                break;
            case "FireBall":
                // FireBall carries the largest fixed multiplier in this switch, 5.
                AddDame(5.0f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne3.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 30);
                    }
                    if (chkAtRight == true)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 30);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    // The count is lowered only while dieOne is still 1, so in this branch a
                    // single activation lowers it at most once.
                    if(dieOne == 1)
                    {
                        dieOne = 2;
                     SpawnEnemyCtrl.sec.currentNumberEnemy  -= 1;
                    }
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2":
                AddDame(4.0f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne3.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        // Skill knockback uses 45 per second of frame time, twice the normal-hit
                        // distance; at 60 fps that is 0.75 units.
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight == true)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                   SpawnEnemyCtrl.sec.currentNumberEnemy  -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2Char2":
                // This skill uses a multiplier of 2 and the Char2 hit effect.
                AddDame(2.0f, GameControler._gc.addDameSkillPassive);
                EffectChar2();
                if (healthEne3.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight == true)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                   SpawnEnemyCtrl.sec.currentNumberEnemy  -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Left":
                AddDame(4.0f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne3.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight == true)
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
                if (healthEne3.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight == true)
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
                // The Char3 skill tags use a multiplier of 4 with the Char3 hit effect.
                AddDame(4.0f, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne3.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight == true)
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
                if (healthEne3.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight == true)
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
                if (healthEne3.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight == true)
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
    public void RanDomDie()
    {
        // The integer range gives 0 or 1, so each death sequence has an even chance.
        switch (Random.Range(0, 2))
        {
            case 0:
                // Zeroing velocity and gravity holds the body in place during the die animation.
                // With boxEne and boxAttack disabled, it neither deals nor takes contact while
                // dying.
                rid2d.velocity = Vector2.zero;
                rid2d.gravityScale = 0;
                boxEne.enabled = false;
                boxAttack.enabled = false;
                allAnimEne.state.SetAnimation(0, "die", false);
                StartCoroutine(FalseObject());
                break;
            case 1:
                InEffDie();
                // The other sequence shows the pooled death effect and hides the enemy at once,
                // with no die animation.
                gameObject.SetActive(false);
                break;

        }
    }
    IEnumerator FalseObject()
    {
        // The health bar is hidden at once, and the object stays active only as long as the die
        // animation lasts.
        healthEnemy3.SetActive(false);
        // The duration is read from the die animation that RanDomDie set just before starting this
        // coroutine.
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        this.gameObject.SetActive(false);
    }
    IEnumerator DameIce()
    {
        // The idle animation is set non-looping so the enemy holds still while frozen. The ice
        // effect is placed at the enemy's position.
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = this.transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        // The enemy can be killed by another hit during the 1 s freeze. Returning here avoids
        // counting that kill and granting exp a second time.
        if (healthEne3.value <= 0) yield break;
        // The freeze damage uses multiplier 4, the same as the Char3 skills.
        AddDame(4.0f, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthEne3.value > 0)
        {
            AnimationFall();
            StartCoroutine(FlashRoutine());
            if (chkAtLeft == true)
            {
                transform.Translate(Vector2.right * Time.deltaTime * 45);
            }
            if (chkAtRight == true)
            {
                transform.Translate(Vector2.left * Time.deltaTime * 45);
            }
            // The freeze ends only on this path. On a kill, checkIce stays true until OnDisable
            // resets it.
            checkIce = false;
        }
        else
        {
            EndRoutine();
            WaveController.charinfos[DataString.currentChar].exp += exp;
           SpawnEnemyCtrl.sec.currentNumberEnemy  -= 1;
            SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
            RanDomDie();
        }
    }
    void AppearText()
    {
        // AddDame calls this before subtracting the damage, so the check uses health from before
        // the current hit.
        if (healthEne3.value > 0)
        {

            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // The integer Random.Range(-1, 1) gives -1 or 0, and Random.Range(0, 2) gives 0 or 1.
            // The popup is therefore offset from spawnHit by whole units only, while keeping its
            // own z.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }
    void AppearTextCrit()
    {
        if (healthEne3.value > 0)
        {
            // Same placement as AppearText, but it uses the pooled critical-hit popup.
            GameObject txtCrit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            txtCrit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), txtCrit.transform.position.z);
            txtCrit.SetActive(true);
        }
    }
    /// <summary>
    /// Damage is (character base damage + 80% of the equipped item's damage) times the hit's
    /// dameSpecial and dameSkillPassive and the global and character multipliers. For example, base
    /// 100 and item 57 give 57 × 80 / 100 = 45 with integer division, so 145; with dameSpecial 4
    /// and every other multiplier 1, the hit deals 580.
    /// </summary>
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        // Random.Range with ints excludes the upper bound, so ranCrit is 0 to 99. Because the
        // test below uses <=, a character critRate of 10 crits on 11 of 100 rolls, and a critRate
        // of 99 or more always crits.
        int ranCrit = Random.Range(0, 100);
        // The combo counter goes up on every hit, critical or not.
        MutilKill._mtk.Combo();
        if (ranCrit <= CharControl._char.critRate)
        {
          CharControl._char.dameChar = ((WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp);
            // A critical hit adds critHit percent on top; with 580 and critHit 50, 580 + 5.8 × 50
            // = 870.
            CharControl._char.dameChar = CharControl._char.dameChar + (CharControl._char.dameChar / 100) * CharControl._char.critHit;
            AppearTextCrit();
            // Slider.value is clamped to the slider's range, so health stops at minValue instead
            // of going further below it.
            healthEne3.value = healthEne3.value - CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                // When the passive is active, the character heals by addHpPssive times the damage
                // dealt, including on the hit that kills.
                CharControl._char.currentHealth = CharControl._char.currentHealth + (CharControl._char.dameChar * GameControler._gc.addHpPssive);
            }

        }
        else
        {
             // The non-critical formula is the same as the critical one, without the critHit
             // bonus.
             CharControl._char.dameChar =((WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100))* dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible*CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp);
            AppearText();
            healthEne3.value = healthEne3.value - CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                CharControl._char.currentHealth = CharControl._char.currentHealth + (CharControl._char.dameChar * GameControler._gc.addHpPssive);

            }
        }
    }
}
