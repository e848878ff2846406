/*
 * Drives an enemy that senses the player with left and right linecasts from a sight point, walks
 * toward the player when they are within the longer detection range, and stops to idle once they
 * are within the shorter attack range. A coroutine started on enable and restarted every 3 seconds
 * picks a melee swing or a retreat-and-shoot attack when the enemy idles in attack range. Trigger
 * contacts tagged by attack type subtract scaled player damage from a health slider, knock the
 * enemy back, and on zero health award exp, update the wave's enemy counter and play death before
 * deactivating. The checkAt, checkIce and range flags are shared by Update, the coroutines and the
 * trigger handler, and OnDisable resets them so re-enabling starts clean.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
public class Enemy7 : EnemyController
{

    /// <summary>
    /// Assigned in Start, so with several instances alive it refers to whichever ran Start last.
    /// </summary>
    public static Enemy7 _ene7;
    /// <summary>
    /// Set false when a shot is fired from the left spawn point and true when fired from the right.
    /// </summary>
    public bool chkBullet;
    /// <summary>
    /// The slider's value is this enemy's health; damage subtracts from it and every death check
    /// compares it with zero.
    /// </summary>
    public Slider healthEne7;
    /// <summary>
    /// Origin of all four linecasts; the End points mark the detection range and the Atk points the
    /// shorter attack range.
    /// </summary>
    public Transform sightStart;
    public Transform sightEndLeft;
    public Transform sightEndRight;
    public Transform sightAtkLeft;
    public Transform sightAtkRight;
    /// <summary>
    /// True when a Character-layer collider lies on the detection line on that side; only resampled
    /// while neither attack-range flag is set.
    /// </summary>
    public bool stoppedLeft;
    public bool stoppedRight;
    /// <summary>
    /// True when a Character-layer collider lies on the attack line on that side; resampled every
    /// frame unless frozen or in the advent animation.
    /// </summary>
    public bool chkAtLeft;
    public bool chkAtRight;
    /// <summary>
    /// When set, forces facing toward that side and keeps a walk from being swapped to idle.
    /// </summary>
    public bool chkRunLeft;
    public bool chkRunRight;
    /// <summary>
    /// Start positions for the single bullet object, chosen by which detection side is set.
    /// </summary>
    public Transform spawnLeft;
    public Transform spawnRight;
    /// <summary>
    /// Overwritten with a pooled hit-number object on every non-critical hit while alive.
    /// </summary>
    public GameObject nbHit;
    /// <summary>
    /// Health bar object, shown 3.5 seconds after enabling and hidden on disable and on death.
    /// </summary>
    public GameObject healthEnemy7;
    public Transform spawnHit;
    /// <summary>
    /// True while an attack is running; blocks chasing, turning and new attacks until
    /// DellayAnimEne7 or ChkBullet clears it.
    /// </summary>
    public bool checkAt;
    /// <summary>
    /// True while frozen by the ice skill; blocks sensing, chasing, walking and attacking until
    /// DameIce clears it.
    /// </summary>
    public bool checkIce;
    /// <summary>
    /// Melee hit box, active only from the start of attack1 until the attack is cleared.
    /// </summary>
    public GameObject boxAt1;
    [SpineAnimation]
    public string walk;
    [SpineAnimation]
    public string walk_back;
    [SpineAnimation]
    public string attack1;
    [SpineAnimation]
    public string attack2;
    [SpineAnimation]
    public string Skill_start;
    [SpineAnimation]
    public string Skill_End;
    [SpineAnimation]
    public string die;
    /// <summary>
    /// One shared bullet object that every ranged attack repositions and activates.
    /// </summary>
    public GameObject bulletEne7;
    public void OnEnable()
    {
        // Max health is the HP of the entry at index 4 of WaveController.enemys scaled by the
        // spawn level, e.g. HP 100 at level 3 gives 300; value is then refilled so a re-enabled
        // enemy starts full.
        healthEne7.maxValue = WaveController.enemys[4].HP * SpawnController._spCtrl.lv;
        healthEne7.value = healthEne7.maxValue;
        // Unity stops an object's coroutines when it is deactivated, so both loops are started
        // again on every enable.
        StartCoroutine(DellayAtEne7());
        StartCoroutine(DellayHeatl());
        boxAt1.SetActive(false);
    }
    public void OnDisable()
    {
        // Clears the Spine animation state so a re-enabled enemy does not resume its death
        // animation.
        allAnimEne.ClearState();
        healthEnemy7.SetActive(false);
        checkAt = false;
        stoppedLeft = false;
        stoppedRight = false;
        chkAtLeft = false;
        chkAtRight = false;
        checkIce = false;
        // Re-arms the once-only counter guard used by the FireBall kill branch.
        dieOne = 1;
    }
    // Use this for initialization
    public override void Start()
    {
        // base.Start runs first so the inherited setup is done before the exp reward and speed are
        // set; speed is in units per second for every Translate call below.
        base.Start();
        _ene7 = this;
        exp = WaveController.enemys[4].exp;
        speed = 2.5f;
    }
    IEnumerator DellayHeatl()
    {
        // Keeps the health bar hidden for the first 3.5 seconds after enabling.
        yield return new WaitForSeconds(3.5f);
        healthEnemy7.SetActive(true);
    }
    // Update is called once per frame
    public override void Update()
    {
        // The inherited update runs before sensing and movement for this enemy.
        base.Update();
        RayCastingE7();
    }
    /// <summary>
    /// Samples the linecasts, then chases, turns and idles based on the range flags; order matters
    /// because turning clears the opposite side's flags after the chase step has used them.
    /// </summary>
    void RayCastingE7()
    {
        DellayRaycasE7();
        if (stoppedLeft || stoppedRight)
        {
            // Chases only while the player is detected but not yet in attack range, no attack is
            // running and the enemy is not dying or falling.
            if (!chkAtLeft && !chkAtRight && !checkAt && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
            {
                // Switches idle to walk so the chase is animated; skipped during the advent
                // animation or while frozen.
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && !checkIce)
                {
                    allAnimEne.state.SetAnimation(0, walk, true);
                }
                // check state không phải là đi tới hoặc đi lui thì cho chạy tới hoặc chạy lui
                MoveEnemy7();
            }
        }

        // walk_back moves away from the facing direction: FlipX false faces left, so the enemy
        // moves right, at speed 2.5 for about 0.04 units per frame at 60 fps.
        if (allAnimEne.AnimationName == walk_back)
        {
            if (!allAnimEne.Skeleton.FlipX)
            {
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            }
            if (allAnimEne.Skeleton.FlipX)
            {
                transform.Translate(Vector2.left * Time.deltaTime * speed);
            }
        }
        // A left-side hit faces the enemy left and clears the right-side flags so only one side
        // stays active; skipped during an attack, death or fall.
        if (chkAtLeft || chkRunLeft)
        {
            if (!checkAt)
            {
                if (allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
                {
                    chkAtRight = false;
                    stoppedRight = false;
                    allAnimEne.Skeleton.FlipX = false;
                }

            }
        }
        // Mirror of the left case: faces right and clears the left-side flags.
        if (chkAtRight || chkRunRight)
        {
            if (!checkAt)
            {
                if (allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
                {
                    chkAtLeft = false;
                    stoppedLeft = false;
                    allAnimEne.Skeleton.FlipX = true;
                }

            }
        }

        // With the player in both detection and attack range the enemy halts; only a plain walk
        // becomes idle, so a walk_back retreat or attack2 is never cut short here.
        if (stoppedLeft || stoppedRight)
        {
            if (chkAtLeft || chkAtRight)
            {
                // check xem mục tiêu có vào tầm đánh chưa ngược lại thì cứ đứng nguyên
                if (!checkAt && !checkIce)
                {//khi nó chuẩn bị đánh
                    // Once idle, the attack loop in DellayAtEne7 can start an attack on its next
                    // tick.
                    if (allAnimEne.AnimationName == walk || allAnimEne.AnimationName == walk_back)
                    {
                        if (!chkRunRight && !chkRunLeft && allAnimEne.AnimationName != walk_back && allAnimEne.AnimationName != attack2)
                        {
                            allAnimEne.state.SetAnimation(0, idleAnimation, true);
                        }
                    }
                }
            }
        }
        else
        {
            // Nothing detected on either side: a plain walk drops back to idle.
            if (allAnimEne.AnimationName == walk || allAnimEne.AnimationName == walk_back)
            {
                if (!chkRunRight && !chkRunLeft && allAnimEne.AnimationName != walk_back && allAnimEne.AnimationName != attack2)
                {
                    allAnimEne.state.SetAnimation(0, idleAnimation, true);

                }
            }
        }
    }
    // raycasting Enemy 7
    void DellayRaycasE7()
    {
        // Skipped during the advent animation or while frozen, so the flags keep their last values
        // until sensing resumes.
        if (allAnimEne.AnimationName != adventAnimation && !checkIce)
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);

            // Detection flags are frozen while the player is in attack range, so they stay set
            // during an attack even if the detection line would miss.
            if (!chkAtLeft && !chkAtRight)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                // The mask selects only the Character layer; the returned hit converts to true
                // when any collider lies on the line.
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
            // Attack-range flags are resampled every sensing frame, regardless of the detection
            // flags.
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
        }
    }
    IEnumerator DellayAtEne7()
    {// đợi 3 giây sau gọi hàm ChkBullet();
        // Loop tick: every 3 seconds an attack is considered, but only while in attack range, not
        // frozen and currently idle.
        yield return new WaitForSeconds(3f);
        if ((chkAtLeft || chkAtRight) && !checkIce)
        {
            if (allAnimEne.AnimationName == idleAnimation)
            {
                // Set before the attack starts so chasing, turning and new attacks are blocked
                // until it is cleared.
                checkAt = true;
                // The int overload excludes 2, so 0 (melee) and 1 (ranged) are equally likely.
                switch (Random.Range(0, 2))
                {
                    // đánh cận chiến
                    case 0:
                        allAnimEne.state.SetAnimation(0, attack1, false);
                        boxAt1.SetActive(true);
                        // Random.Range(-1, 1) returns -1 or 0, so the enemy lunges up to 0.25
                        // units left or stays put.
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + Random.Range(-1, 1), transform.position.y, transform.position.z), 0.25f);
                        // Reads the duration of attack1, which was just set on track 0, so idle is
                        // restored exactly when the swing ends.
                        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne7(timer));
                        break;
                    // đánh bắn
                    case 1:
                        // Ranged attack begins with a looping walk_back retreat; ChkBullet fires
                        // after a short random delay.
                        allAnimEne.state.SetAnimation(0, walk_back, true);
                        StartCoroutine(ChkBullet());
                        break;
                }
            }
        }
        // The coroutine restarts itself unconditionally, so the loop runs until the object is
        // deactivated.
        StartCoroutine(DellayAtEne7());
    }
    // hàm đợi noti =========================================================
    IEnumerator ChkBullet()
    {
        // Float overload, so the retreat lasts anywhere from 1.3 to 1.6 seconds.
        yield return new WaitForSeconds(Random.Range(1.3f, 1.6f));
        // Fires toward the detected side; if both sides are set, the left shot switches the
        // animation to attack2, so the right branch's walk_back check fails and only one shot is
        // fired.
        if (stoppedLeft)
        {
            // đợi anim chuẩn bị đánh hâế thúc thì đánh
            chkBullet = false;
            if (allAnimEne.AnimationName == walk_back)
            {
                allAnimEne.state.SetAnimation(0, attack2, false);
                SoundManager._sound.PlayAttack_Enemy5();
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + Random.Range(-1, 1), transform.position.y, transform.position.z), 0.25f);
                // Idle and checkAt are restored after attack2's duration by DellayAnimEne7.
                float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                StartCoroutine(DellayAnimEne7(timer));
                // The bullet is placed at the spawn point first and activated half a second later,
                // timing it with the attack2 animation.
                bulletEne7.transform.position = spawnLeft.transform.position;
                yield return new WaitForSeconds(0.5f);
                // sinh ra phi tiêu
                bulletEne7.SetActive(true);
            }
        }
        // Right-side mirror of the left shot.
        if (stoppedRight)
        {

            // đợi anim chuẩn bị đánh hâế thúc thì đánh
            chkBullet = true;
            if (allAnimEne.AnimationName == walk_back)
            {
                allAnimEne.state.SetAnimation(0, attack2, false);
                SoundManager._sound.PlayAttack_Enemy5();
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + Random.Range(-1, 1), transform.position.y, transform.position.z), 0.25f);
                float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                StartCoroutine(DellayAnimEne7(timer));
                bulletEne7.transform.position = spawnRight.transform.position;
                yield return new WaitForSeconds(0.5f);
                // sinh ra phi tiêu
                bulletEne7.SetActive(true);
            }
        }
        // Player no longer detected on either side: the retreat is abandoned and the attack state
        // cleared so the loop can attack again.
        if (!stoppedLeft && !stoppedRight)
        {
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
            boxAt1.SetActive(false);
        }
    }
    // hàm delay noti=====================================
    IEnumerator DellayAnimEne7(float time)
    {
        // Waits out the given animation, then returns to idle and clears the attack state; the
        // health check keeps this from overriding the death animation.
        yield return new WaitForSeconds(time);
        if (healthEne7.value > 0)
        {
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
            boxAt1.SetActive(false);

        }
    }
    void MoveEnemy7()
    {
        // No chasing while frozen, retreating, shooting, dying or falling.
        if (!checkIce && allAnimEne.AnimationName != walk_back && allAnimEne.AnimationName != attack2 && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            // Moves toward the detected side; it stops only on exact x equality with the player.
            // If both sides are set, the two steps cancel out and the enemy ends facing right.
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
    /// Plays a looping animation on track 1 over the base track with no mix-in.
    /// </summary>
    public void SetAnimEnemy7(string _name, float timeMix, float timeDellay)
    {
        Spine.TrackEntry trackEntry = allAnimEne.AnimationState.SetAnimation(1, _name, true);
        // first track
        trackEntry.AttachmentThreshold = 0.8f;
        trackEntry.MixDuration = 0;
        // Queues an empty animation on track 1 after timeDellay, fading over timeMix, so control
        // returns to the base track.
        Spine.TrackEntry emptyAnimation1 = allAnimEne.AnimationState.AddEmptyAnimation(1, timeMix, timeDellay);
        emptyAnimation1.AttachmentThreshold = 1;
    }
    public void InEffDie()
    {
        // sinh ra effect chết cho enemy7
        GameObject Ef = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy2Die");
        // Places the pooled death effect one unit above the enemy.
        Ef.transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        Ef.SetActive(true);
    }
    // hàm rơi xuống khi bị đánh
    public int dieOne = 1;
    public void AnimationFall()
    {
        // A fall already playing is not restarted, so repeated hits do not extend the stagger.
        if (allAnimEne.AnimationName != "fall")
        {
            allAnimEne.state.SetAnimation(0, "fall", false);
            // After the fall's duration, DellayAnimEne7 returns to idle, which also clears checkAt
            // and hides the melee box.
            float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne7(timer));
        }
    }
    public void Enemy7Die()
    {
        // Stops motion and gravity and disables the body collider so the corpse neither moves nor
        // takes further trigger hits.
        rid2d.velocity = Vector2.zero;
        rid2d.gravityScale = 0;
        boxEne.enabled = false;
        boxAt1.SetActive(false);
        allAnimEne.state.SetAnimation(0, die, false);
        // FalseObject deactivates the object once the die animation just set on track 0 has
        // finished.
        StartCoroutine(FalseObject());
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne7.value <= 0) return;
        // The tag selects the damage multiplier, hit effect and knockback strength; every damaging
        // case follows the same hit-or-kill pattern.
        switch (collision.gameObject.tag)
        {
            case "Char1":
                // Basic hit: multiplier 1 and no skill passive bonus.
                AddDame(1, 1);
                Effect();
                // Health is checked after damage is applied, so this branch decides survival.
                if (healthEne7.value > 0)
                {
                    // The enemy is pushed away from the side the player is on, scaled by frame
                    // time: at 60 fps, 20 × 1/60 moves it about 0.33 units.
                    StartCoroutine(FlashRoutine());
                    // hất lùi
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 20);

                }
                else
                {
                    // Kill path: awards exp, decrements the remaining-enemy count, then starts
                    // death; the guard at the top of the handler keeps this from running twice.
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    // Counter text reads remaining/total for the current wave, e.g. 4 left of 10
                    // shows "4/10".
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }

                break;
            case "Char2":
                // Uses the second character's hit effect; damage and knockback match the Char1
                // case.
                AddDame(1, 1);
                EffectChar2();
                if (healthEne7.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 20f);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 20f);

                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
            case "Char3":
                AddDame(1, 1);
                EffectChar2();
                if (healthEne7.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 20f);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 20f);

                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
            case "boxSkill1Char2":
                // Freezing hit: no immediate damage; DameIce applies it after one second.
                checkIce = true;
                StartCoroutine(DameIce());
                break;
            case "FireBall":
                // FireBall deals a 5× multiplier plus the skill passive bonus and also knocks the
                // enemy into the fall animation.
                AddDame(5, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne7.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 30);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 30);
                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    // Only this branch guards the count decrement with dieOne.
                    if (dieOne == 1)
                    {
                        dieOne = 2;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    }
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
            case "boxKill2":
                // Skill hit at a 4× multiplier with strong knockback (60).
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne7.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
            case "boxKill2Char2":
                // Weaker skill hit at a 2× multiplier and light knockback (22).
                AddDame(2, GameControler._gc.addDameSkillPassive);
                EffectChar2();
                if (healthEne7.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
            case "EfSkill3Left":
                // Left and right variants of this skill deal identical damage and knockback (45).
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne7.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    // hất lùi
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
            case "EfSkill3Right":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne7.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    // hất lùi
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
            case "EfSkill1_Char3":
                // Skill hits from the third character use its own effect, a 4× multiplier and
                // knockback 60.
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne7.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    // hất lùi
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
            case "boxKill2Char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne7.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 60f);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 60f);
                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
            case "boxKill3_char3":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne7.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 60f);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 60f);
                }
                else if (healthEne7.value <= 0)
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    Enemy7Die();
                }
                break;
        }

    }
    IEnumerator DameIce()
    {
        // Holds a non-looping idle while frozen; checkIce has already stopped sensing, chasing and
        // attacks.
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        // The frozen enemy takes the ice damage one second later; if it died in the meantime the
        // coroutine stops so the kill is not counted twice.
        yield return new WaitForSeconds(1);
        if (healthEne7.value <= 0) yield break;
        // Ice damage uses a 4× multiplier with the skill passive bonus.
        AddDame(4, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthEne7.value > 0)
        {
            AnimationFall();
            StartCoroutine(FlashRoutine());
            if (chkAtLeft)
                transform.Translate(Vector2.right * Time.deltaTime * 45f);
            if (chkAtRight)
                transform.Translate(Vector2.left * Time.deltaTime * 45f);
            // The freeze is lifted only on survival; on death, checkIce stays set until OnDisable
            // resets it.
            checkIce = false;
        }
        else
        {
            EndRoutine();
            WaveController.charinfos[DataString.currentChar].exp += exp;
            SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
            SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
            Enemy7Die();
        }
    }
    IEnumerator FalseObject()
    {
        // Hides the health bar at once, then waits for the current track 0 animation to finish.
        healthEnemy7.SetActive(false);
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        // set false cho enemy 
        gameObject.SetActive(false);
    }
    void AppearText()
    {
        // Checked before the damage is subtracted in AddDame, so the killing blow still shows a
        // number.
        if (healthEne7.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // The int overloads give an x offset of -1 or 0 and a y offset of 0 or 1; z keeps the
            // pooled object's own depth.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }
    void AppearTextCrit()
    {
        if (healthEne7.value > 0)
        {
            // Same placement rule as AppearText, using the critical-hit number prefab.
            GameObject objCrit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            objCrit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), objCrit.transform.position.z);
            objCrit.SetActive(true);
        }
    }
    // hàm cộng damge
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        // Plays the hit sound and counts a combo for every hit, critical or not.
        AddSound();
        // rd runs 0–99 and the test is inclusive, so a critRate of 20 crits on 21 of 100 values.
        int rd = Random.Range(0, 100);
        MutilKill._mtk.Combo();
        // Base damage is the character's damage plus 80% of the equipped item's damage (integer
        // math: item 15 gives 12), then multiplied by the skill multiplier and every passive, buff
        // and item factor; with character damage 10, multiplier 4 and all other factors 1, the
        // result is 88.
        if (rd <= CharControl._char.critRate)
        {

            // cộng damge
            CharControl._char.dameChar = ((WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) * dameSpecial) * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // cộng damge khi có critHit
            CharControl._char.dameChar = CharControl._char.dameChar + (CharControl._char.dameChar * CharControl._char.critHit / 100);
            AppearTextCrit();
            // Unity's Slider clamps value at its minValue, so overkill damage never pushes health
            // below it.
            healthEne7.value -= CharControl._char.dameChar;
            // Lifesteal passive: the player heals by the damage dealt times the passive rate.
            if (GameControler._gc.chkAddHpPssive)
            {
                CharControl._char.currentHealth += (CharControl._char.dameChar * GameControler._gc.addHpPssive);
            }
        }
        else
        {
            // Non-critical hit: same formula without the crit bonus, and the plain hit number is
            // shown.
            CharControl._char.dameChar = ((WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) * dameSpecial) * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            AppearText();
            healthEne7.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                CharControl._char.currentHealth += (CharControl._char.dameChar * GameControler._gc.addHpPssive);
            }
        }


    }
}
