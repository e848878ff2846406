/*
 * Drives one ranged enemy type. Each frame it casts three pairs of sight lines from sightStart
 * against the Character layer, and the first band that hits decides whether the enemy backs away,
 * stops to shoot or walks toward the player. A self-restarting coroutine checks every 1.5 seconds
 * whether to start an attack; half a second into an attack it places and activates the single
 * bullet object, which BulletMove then pushes each frame. Trigger hits from player attacks and
 * skills compute damage from shared character and wave data and push the enemy back, and on a kill
 * they award experience, update the wave's enemy counter and play the death animation before the
 * object is deactivated. The sight flags, checkAt and checkIce are shared by all these paths, and
 * OnDisable resets them so a reactivated instance starts clean.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Enemy13 : EnemyController
{
    /// <summary>
    /// Static reference assigned in Start; with several instances alive it points at whichever one
    /// ran Start last.
    /// </summary>
    public static Enemy13 _ene13;
    /// <summary>
    /// Set false when an attack cycle sees the player on the left and true when it sees the player
    /// on the right.
    /// </summary>
    public bool chkBullet;
    /// <summary>
    /// The slider doubles as the hit-point store: its value is current health, and every alive/dead
    /// check in this class reads it.
    /// </summary>
    public Slider healthEne13;
    /// <summary>
    /// sightStart is the origin of every linecast; the Run, Atk and End endpoint pairs are tested
    /// in that order of priority in DellayRaycasE13.
    /// </summary>
    public Transform sightStart;
    public Transform sightEndLeft;
    public Transform sightEndRight;
    public Transform sightAtkLeft;
    public Transform sightAtkRight;
    public Transform sightRunLeft;
    public Transform sightRunRight;
    /// <summary>
    /// Set when an End line hits the player; either one makes the enemy walk toward that side.
    /// </summary>
    public bool stoppedLeft;
    public bool stoppedRight;
    /// <summary>
    /// Set when an Atk line hits; the attack coroutine shoots toward whichever side is true.
    /// </summary>
    public bool chkAtLeft;
    public bool chkAtRight;
    /// <summary>
    /// Set when a Run line hits; these take priority and make the enemy play walk_back and move
    /// away.
    /// </summary>
    public bool chkRunLeft;
    public bool chkRunRight;
    public Transform spawnLeft;
    public Transform spawnRight;
    /// <summary>
    /// Bullet speed in units per second, assigned in Start.
    /// </summary>
    float speedBullet;
    public GameObject nbHit;
    public GameObject healthEnemy13;
    public Transform spawnHit;
    /// <summary>
    /// True while an attack animation runs; it blocks walking and facing changes until
    /// DellayAnimEne13 or the idle fallback clears it.
    /// </summary>
    public bool checkAt;
    /// <summary>
    /// True while frozen by the ice skill; it suppresses sight casting, walking and attacks until
    /// DameIce finishes or the object is disabled.
    /// </summary>
    public bool checkIce;
    /// <summary>
    /// Spine animation names chosen in the inspector; comparisons against allAnimEne.AnimationName
    /// drive all the state logic below.
    /// </summary>
    [SpineAnimation("", "", true, false)]
    public string attack;
    [SpineAnimation("", "", true, false)]
    public string fall;
    [SpineAnimation("", "", true, false)]
    public string skill_1;
    [SpineAnimation("", "", true, false)]
    public string walk;
    [SpineAnimation("", "", true, false)]
    public string walk_back;
    [SpineAnimation("", "", true, false)]
    public string die;
    /// <summary>
    /// One bullet object is reused for every shot, so a new shot repositions the bullet that may
    /// still be in flight.
    /// </summary>
    public GameObject bulletEne2;
    /// <summary>
    /// Runs on every activation, including reuse after deactivation. Max health scales with spawn
    /// level, e.g. HP 200 at lv 3 gives 600. Both coroutines are started here because Unity stops
    /// coroutines when the object is deactivated.
    /// </summary>
    public void OnEnable()
    {
        healthEne13.maxValue = WaveController.enemys[12].HP * SpawnController._spCtrl.lv;
        healthEne13.value = healthEne13.maxValue;
        StartCoroutine(DellayAtEne13());
        StartCoroutine(DellayHeatl());
    }
    /// <summary>
    /// Clears the animation state and every behaviour flag so the next activation does not inherit
    /// a chase, attack, freeze or spent dieOne guard.
    /// </summary>
    public void OnDisable()
    {
        allAnimEne.ClearState();
        healthEnemy13.SetActive(false);
        checkAt = false;
        stoppedLeft = false;
        stoppedRight = false;
        chkAtLeft = false;
        chkAtRight = false;
        checkIce = false;
        dieOne = 1;
    }
    /// <summary>
    /// Start runs once per object, not once per activation, so these values persist across reuse;
    /// exp comes from the same enemy table entry as the health set in OnEnable.
    /// </summary>
    public override void Start()
    {
        base.Start();
        _ene13 = this;
        exp = WaveController.enemys[12].exp;
        speed = 2.5f;
        speedBullet = 12f;
    }
    /// <summary>
    /// Keeps the health bar hidden for the first 2.5 seconds after activation.
    /// </summary>
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(2.5f);
        healthEnemy13.SetActive(true);
    }
    public override void Update()
    {
        base.Update();
        RayCastingE13();
    }
    /// <summary>
    /// Per-frame movement and facing: refresh the sight flags, walk toward a player seen on the End
    /// lines, back away from one on the Run lines, turn to face the triggering side, fall back to
    /// idle, then move the bullet.
    /// </summary>
    void RayCastingE13()
    {

        DellayRaycasE13();

        // Walking requires the player in the outer band only, no attack running, and neither fall
        // nor die playing. The walk animation starts only from idle and not while frozen, and
        // MoveEnemy13 checks checkIce again before moving.
        if (stoppedLeft == true || stoppedRight == true)
        {
            if (chkAtLeft == false && chkAtRight == false && checkAt == false
                && allAnimEne.AnimationName != fall && allAnimEne.AnimationName != die)
            {
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation)
                {
                    if (checkIce == false)
                    {
                        allAnimEne.state.SetAnimation(0, walk, true);
                    }
                }
                MoveEnemy13();
            }

        }
        // Retreat starts only from idle or walk, so an attack, fall or death already playing is
        // not interrupted.
        if (chkRunLeft == true || chkRunRight == true)
        {
            if (allAnimEne.AnimationName == idleAnimation || allAnimEne.AnimationName == walk)
            {
                allAnimEne.state.SetAnimation(0, walk_back, true);
            }
        }

        // While walk_back plays the enemy moves one unit per second faster than its walk. FlipX
        // false, which is set when the player is on the left, moves it right; FlipX true moves it
        // left, so it always moves away from the side it faces.
        if (allAnimEne.AnimationName == walk_back && allAnimEne.AnimationName != die)
        {
            if (allAnimEne.Skeleton.FlipX == false)
            {
                transform.Translate(Vector2.right*Time.deltaTime * (speed+1));
            }
            if (allAnimEne.Skeleton.FlipX == true)
            {
                transform.Translate(Vector2.left * Time.deltaTime * (speed+1));
            }
        }
        // Facing follows the side that triggered an attack or retreat and clears the opposite
        // side's flags. Facing stays fixed while an attack plays or fall is showing.
        if (chkAtLeft == true || chkRunLeft == true)
        {
            if (checkAt == false && allAnimEne.AnimationName != fall)
            {
                chkAtRight = false;
                stoppedRight = false;
                allAnimEne.Skeleton.FlipX = false;

            }
        }
        if (chkAtRight == true || chkRunRight == true)
        {
            if (checkAt == false && allAnimEne.AnimationName != fall)
            {
                chkAtLeft = false;
                stoppedLeft = false;
                allAnimEne.Skeleton.FlipX = true;

            }

        }



        // Drop to idle when nothing is in the outer band, or when the player is in attack range
        // and the enemy is free to shoot, because DellayAtEne13 starts an attack only from idle. A
        // retreat in progress or a death keeps its current animation.
        if ((stoppedLeft == false && stoppedRight == false) || ((chkAtLeft == true || chkAtRight == true) && (checkAt == false && checkIce == false)))
        {
            if (allAnimEne.AnimationName == walk || allAnimEne.AnimationName == walk_back)
            {
                if (chkRunRight != true && chkRunLeft != true && allAnimEne.AnimationName != die)
                    allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
        }

        BulletMove();
    }
    /// <summary>
    /// The bullet always moves along its local right axis. The left spawn rotates it 180° about Y,
    /// so local right points to world left, and -Vector2.left equals Vector2.right, so both FlipX
    /// branches give the same motion. At speed 12 and 60 fps it moves 0.2 units per frame.
    /// </summary>
    public void BulletMove()
    {
        if (bulletEne2.activeSelf == true)
        {
            if (allAnimEne.Skeleton.FlipX == false)
            {
                bulletEne2.transform.Translate(Vector2.right * speedBullet * Time.deltaTime);
            }
            if (allAnimEne.Skeleton.FlipX == true)
            {
                bulletEne2.transform.Translate(-Vector2.left * speedBullet * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// Casting runs only when the enemy is not appearing, frozen or dying; in those states the
    /// flags keep their last values. Atk lines are cast only when no Run line hits, and End lines
    /// only when no Run or Atk line hits, so the lower bands keep stale values while a higher band
    /// is active. The mask limits hits to the Character layer.
    /// </summary>
    void DellayRaycasE13()
    {
        if (allAnimEne.AnimationName != adventAnimation && checkIce == false && allAnimEne.AnimationName != die)
        {
            Debug.DrawLine(sightStart.position, sightRunLeft.position, Color.blue);
            Debug.DrawLine(sightStart.position, sightRunRight.position, Color.blue);
            chkRunLeft = Physics2D.Linecast(sightStart.position, sightRunLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkRunRight = Physics2D.Linecast(sightStart.position, sightRunRight.position, 1 << LayerMask.NameToLayer("Character"));
            if (chkRunRight == false && chkRunLeft == false)
            {
                Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
                Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
                chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
                chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
            }

            if (chkAtLeft == false && chkAtRight == false && chkRunRight == false && chkRunLeft == false)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
        }
    }

    /// <summary>
    /// Attack loop: it waits 1.5 s, acts, then starts a new copy of itself, so it repeats until the
    /// object is deactivated. An attack starts only from idle; the bullet appears 0.5 s in, and
    /// DellayAnimEne13 restores idle after the current track-0 animation's duration.
    /// </summary>
    IEnumerator DellayAtEne13()
    {
        yield return new WaitForSeconds(1.5f);


        if (chkAtLeft == true && checkIce == false && allAnimEne.AnimationName != fall)
        {
            chkBullet = false;
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                allAnimEne.state.SetAnimation(0, attack, false);
                StartCoroutine(InBulletEne13Left());
                // Integer Random.Range excludes the maximum, so the target x is offset by -1 or 0.
                // MoveTowards then moves at most 0.25 units, which means either no move or a
                // quarter-unit step left.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + Random.Range(-1, 1), transform.position.y, transform.position.z), 0.25f);

            }
            // This reads whatever is on track 0 now: the attack if one just started, otherwise the
            // walk, fall or other animation playing, so the idle reset timing depends on it.
            float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne13(timer));

        }
        // Same steps for the right side, using spawnRight and an unrotated bullet.
        if (chkAtRight == true && checkIce == false && allAnimEne.AnimationName != fall)
        {
            chkBullet = true;
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                allAnimEne.state.SetAnimation(0, attack, false);
                StartCoroutine(InBulletEne13Right());
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + Random.Range(-1, 1), transform.position.y, transform.position.z), 0.25f);

            }
            float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne13(timer));

        }


        // With no player in attack range and health above zero, this forces idle and clears
        // checkAt every cycle. If the outer band still sees the player, RayCastingE13 restarts
        // walking from idle on the next frame.
        if (chkAtLeft == false && chkAtRight == false && healthEne13.value > 0)
        {
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
        }
        StartCoroutine(DellayAtEne13());


    }
    /// <summary>
    /// Restores idle after the given time unless the enemy has died meanwhile, which leaves die
    /// playing; both the attack path and the fall path use it.
    /// </summary>
    IEnumerator DellayAnimEne13(float time)
    {
        yield return new WaitForSeconds(time);
        if (healthEne13.value > 0)
        {
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
        }
    }
    /// <summary>
    /// The delay times the shot to the attack animation. The Y rotation points the bullet's local
    /// right at world left, and BulletMove relies on that.
    /// </summary>
    IEnumerator InBulletEne13Left()
    {
        yield return new WaitForSeconds(0.5f);
        bulletEne2.transform.position = spawnLeft.transform.position;
        bulletEne2.transform.rotation = Quaternion.Euler(0, 180, 0);
        bulletEne2.SetActive(true);
    }
    IEnumerator InBulletEne13Right()
    {
        yield return new WaitForSeconds(0.5f);
        bulletEne2.transform.position = spawnRight.transform.position;
        bulletEne2.transform.rotation = Quaternion.Euler(0, 0, 0);
        bulletEne2.SetActive(true);
    }
    /// <summary>
    /// Walks toward the side whose End line sees the player, turning to face it. It does not move
    /// when dead, when frozen, or when exactly level on x with the player.
    /// </summary>
    void MoveEnemy13()
    {
        if (healthEne13.value > 0 && checkIce == false)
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
    /// Plays an overlay on track 1 at full weight at once (MixDuration 0), then queues an empty
    /// animation that fades track 1 out over timeMix after timeDellay seconds. Track 0 is
    /// untouched, and nothing happens once die is playing.
    /// </summary>
    public void SetAnimEnemy13(string _name, float timeMix, float timeDellay)
    {
        if (allAnimEne.AnimationName != die)
        {
            TrackEntry track = allAnimEne.AnimationState.SetAnimation(1, _name, true);
            track.AttachmentThreshold = 0.8f;
            track.MixDuration = 0;
            TrackEntry e = allAnimEne.AnimationState.AddEmptyAnimation(1, timeMix, timeDellay);
            e.AttachmentThreshold = 1;
        }

    }
    /// <summary>
    /// Spawns the pooled death effect one unit above the enemy.
    /// </summary>
    public void InEffDie()
    {
        GameObject dieEne2 = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy2Die");
        dieEne2.transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        dieEne2.SetActive(true);
    }

    /// <summary>
    /// Plays fall once on track 0 and returns to idle after its duration through DellayAnimEne13;
    /// it does nothing after death.
    /// </summary>
    public void AnimationFall()
    {
        if (allAnimEne.AnimationName != die)
        {
            allAnimEne.state.SetAnimation(0, fall, false);
            float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEne13(timer));

        }
    }
    /// <summary>
    /// Each tag sets a damage multiplier: 1 for basic character hits, and 2 to 5 times the passive
    /// skill bonus for skills. A surviving enemy flashes and is pushed away from the side in attack
    /// range, and skill hits also play fall. A kill awards exp, decrements the wave counter,
    /// refreshes the counter text and starts the death sequence.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne13.value <= 0) return;
        switch (collision.gameObject.tag)
        {
            case "Char1":
                AddDame(1f, 1f);
                Effect();
                if (healthEne13.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        // Knockback is a single-frame translation scaled by deltaTime: 20 × 1/60 ≈
                        // 0.33 units at 60 fps, pushing the enemy away from a player on the left.
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    }
                    if (chkAtRight == true)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 20);
                    }
                }
                else
                {
                    // Kill path: after EndRoutine, the counter text shows remaining over the
                    // current mission wave's total, e.g. 4/10.
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "Char2":
                AddDame(1f, 1f);
                EffectChar2();
                if (healthEne13.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    }
                    if (chkAtRight == true)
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
                AddDame(1f, 1f);
                EffectChar2();
                if (healthEne13.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    }
                    if (chkAtRight == true)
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
            // A freeze hit deals no damage here; DameIce applies it one second later while
            // checkIce holds the enemy still.
            case "boxSkill1Char2":
                checkIce = true;
                StartCoroutine(DameIce());
                break;
            case "FireBall":
                {
                    // This is the largest multiplier in the switch: 5 times the passive skill
                    // bonus.
                    AddDame(5f, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne13.value > 0)
                    {

                        StartCoroutine(FlashRoutine());
                        if (chkAtLeft == true)
                        {
                            transform.Translate(Vector2.right * Time.deltaTime * 30);
                        }
                        if (chkAtRight == true)
                        {
                            transform.Translate(Vector2.left * Time.deltaTime * 30);
                        }
                        // Fall plays after the knockback, and DellayAnimEne13 restores idle when
                        // it ends unless the enemy dies first.
                        AnimationFall();
                    }
                    else
                    {
                        EndRoutine();
                        WaveController.charinfos[DataString.currentChar].exp += exp;

                        // This path also uses dieOne to keep the counter from being decremented
                        // twice while the die animation is still playing.
                        if (dieOne == 1)
                        {
                            dieOne = 2;
                            SpawnEnemyCtrl.sec.currentNumberEnemy--;
                        }
                        SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                        RanDomDie();
                    }
                    break;

                }
            case "boxKill2":
                {
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne13.value > 0)
                    {
                        StartCoroutine(FlashRoutine());
                        if (chkAtLeft == true)
                        {
                            transform.Translate(Vector2.right * Time.deltaTime * 60);
                        }
                        if (chkAtRight == true)
                        {
                            transform.Translate(Vector2.left * Time.deltaTime * 60);
                        }
                        AnimationFall();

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
            case "boxKill2Char2":
                {
                    AddDame(2f, GameControler._gc.addDameSkillPassive);
                    EffectChar2();
                    if (healthEne13.value > 0)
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
                        AnimationFall();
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
            case "EfSkill3Left":
                {
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne13.value > 0)
                    {
                        StartCoroutine(FlashRoutine());
                        if (chkAtLeft == true)
                        {
                            transform.Translate(Vector2.right * Time.deltaTime * 45);
                        }
                        if (chkAtRight == true)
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
                        RanDomDie();
                    }
                    break;
                }
            case "EfSkill3Right":
                {
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    Effect();
                    if (healthEne13.value > 0)
                    {
                        StartCoroutine(FlashRoutine());
                        if (chkAtLeft == true)
                        {
                            transform.Translate(Vector2.right * Time.deltaTime * 45);
                        }
                        if (chkAtRight == true)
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
                        RanDomDie();
                    }
                    break;
                }
            case "EfSkill1_Char3":
                {
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    EffectChar3();
                    if (healthEne13.value > 0)
                    {
                        StartCoroutine(FlashRoutine());
                        if (chkAtLeft == true)
                        {
                            transform.Translate(Vector2.right * Time.deltaTime * 60);
                        }
                        if (chkAtRight == true)
                        {
                            transform.Translate(Vector2.left * Time.deltaTime * 60);
                        }
                        AnimationFall();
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
            case "boxKill2Char3":
                {
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    EffectChar3();
                    if (healthEne13.value > 0)
                    {
                        StartCoroutine(FlashRoutine());
                        if (chkAtLeft == true)
                        {
                            transform.Translate(Vector2.right * Time.deltaTime * 60);
                        }
                        if (chkAtRight == true)
                        {
                            transform.Translate(Vector2.left * Time.deltaTime * 60);
                        }
                        AnimationFall();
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
            case "boxKill3_char3":
                {
                    AddDame(4f, GameControler._gc.addDameSkillPassive);
                    EffectChar3();
                    if (healthEne13.value > 0)
                    {
                        StartCoroutine(FlashRoutine());
                        if (chkAtLeft == true)
                        {
                            transform.Translate(Vector2.right * Time.deltaTime * 60);
                        }
                        if (chkAtRight == true)
                        {
                            transform.Translate(Vector2.left * Time.deltaTime * 60);
                        }
                        AnimationFall();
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

    }
    /// <summary>
    /// Forces a non-looping idle, spawns the pooled ice effect at the enemy, waits one second, then
    /// deals a 4x skill hit. If another hit killed the enemy during the wait, it exits before
    /// dealing damage, so the kill is not counted a second time.
    /// </summary>
    IEnumerator DameIce()
    {
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1f);
        if (healthEne13.value <= 0) yield break;
        AddDame(4f, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthEne13.value > 0)
        {
            StartCoroutine(FlashRoutine());
            if (chkAtLeft == true)
            {
                transform.Translate(Vector2.right * Time.deltaTime * 45);
            }
            if (chkAtRight == true)
            {
                transform.Translate(Vector2.left * Time.deltaTime * 45);
            }
            AnimationFall();
            // The freeze ends only if the enemy survives; on death checkIce stays set until
            // OnDisable clears it.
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

    /// <summary>
    /// Stops the rigidbody, removes gravity and disables boxEne so the body stays where it died. It
    /// then plays die once and schedules deactivation.
    /// </summary>
    public void RanDomDie()
    {
        rid2d.velocity = Vector2.zero;
        rid2d.gravityScale = 0;
        boxEne.enabled = false;
        allAnimEne.state.SetAnimation(0, die, false);
        StartCoroutine(FalseObject());
    }
    /// <summary>
    /// Deactivates the object after the die animation's duration; deactivation runs OnDisable,
    /// which resets the flags for the next activation.
    /// </summary>
    IEnumerator FalseObject()
    {
        healthEnemy13.SetActive(false);
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;

        yield return new WaitForSeconds(timer);
        this.gameObject.SetActive(false);

    }
    /// <summary>
    /// Health is checked before AddDame subtracts this hit, so the killing hit still shows a
    /// number. Integer Random.Range gives an x offset of -1 or 0 and a y offset of 0 or 1.
    /// </summary>
    void AppearText()
    {
        if (healthEne13.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }
    void AppearTextCrit()
    {
        if (healthEne13.value > 0)
        {
            GameObject text = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            text.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), text.transform.position.z);
            text.SetActive(true);
        }
    }

    /// <summary>
    /// Rolls a crit, computes the hit into the shared CharControl._char.dameChar, subtracts it from
    /// health and, when the passive is on, heals the player. critC runs from 0 to 99 and crits when
    /// it is at most critRate, so critRate 20 crits on 21 of 100 values.
    /// </summary>
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        int critC = Random.Range(0, 100);
        MutilKill._mtk.Combo();
        if (critC <= CharControl._char.critRate)
        {
            // The base is character damage plus 80% of the first selected item's damage, in
            // integer math. Damage 100 and item damage 50 give 100 + 4000/100 = 140; with
            // dameSpecial 4 and every other factor 1, the hit is 560.
            CharControl._char.dameChar =
                ((int)WaveController.charinfos[DataString.currentChar].damage
                + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80) / 100)
                * dameSpecial * dameSkillPassive *
                GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // A crit adds critHit percent: with critHit 50, 560 + 5.6 × 50 = 840.
            CharControl._char.dameChar += CharControl._char.dameChar / 100f * CharControl._char.critHit;
            AppearTextCrit();
            healthEne13.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                // Heals the player by a fraction addHpPssive of the damage just dealt.
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
        else
        {
            CharControl._char.dameChar =
                ((int)WaveController.charinfos[DataString.currentChar].damage
                + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80) / 100)
                * dameSpecial * dameSkillPassive *
                GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            AppearText();
            healthEne13.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
    }

    /// <summary>
    /// Guard read by the FireBall kill path: 1 allows one counter decrement, 2 blocks any further
    /// one, and OnDisable resets it to 1.
    /// </summary>
    public int dieOne = 1;
}
