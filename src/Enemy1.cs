/*
 * Runs one melee enemy that watches for the player character with four linecasts, walks toward it
 * when it is seen, and attacks once it is in range. The same object also takes hits from the
 * character's attacks and skills, and handles its own death. Update reads the sensor flags each
 * frame to drive walking and turning. A coroutine started in OnEnable repeats every second and
 * chooses an attack, and a hit or kill path runs when a tagged collider enters the trigger. The
 * flags shared by these parts are checkAt (attacking) and checkIce (frozen). The health slider's
 * value is the enemy's hit points, and every alive-or-dead decision reads it.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using DG.Tweening;
using UnityEngine.UI;

public class Enemy1 : EnemyController
{

    /// <summary>
    /// Assigned in Start, so when several instances exist it holds whichever started last.
    /// </summary>
    public static Enemy1 _ene1;

    /// <summary>
    /// Origin of all four linecasts: the sightEnd points give the long detection range and the
    /// sightAtk points give the short attack range.
    /// </summary>
    public Transform sightStart;
    public Transform sightEndLeft;
    public Transform sightEndRight;

    // Check Attack
    public Transform sightAtkLeft;
    public Transform sightAtkRight;


    /// <summary>
    /// Set when the long left linecast hits the Character layer. Update then walks the enemy left
    /// toward the character.
    /// </summary>
    public bool stoppedLeft;

    public bool stoppedRight;

    /// <summary>
    /// Set when the short left linecast hits the Character layer. It turns the enemy, stops its
    /// walk, and lets the attack loop fire.
    /// </summary>
    public bool chkAtLeft;

    public bool chkAtRight;

    /// <summary>
    /// Replaced with a fresh pooled object on each non-critical hit that leaves the enemy alive.
    /// </summary>
    public GameObject nbHit;
    /// <summary>
    /// Enabled only while an attack clip plays. DellayAnimEne1 and RanDomDie switch it off again.
    /// </summary>
    public PolygonCollider2D boxAttack;
    public Transform spawnHit;

    /// <summary>
    /// The slider's value is the enemy's current hit points. AddDame subtracts from it, and a value
    /// of 0 or less means dead.
    /// </summary>
    public Slider healthEne1;
    public GameObject healthEnemy1;

    /// <summary>
    /// True from the moment an attack is chosen until DellayAnimEne1 clears it. While it is set,
    /// walking and turning toward the character are blocked.
    /// </summary>
    public bool checkAt;
    /// <summary>
    /// Freeze flag set by the ice skill. It blocks sensing, walking, attacking and the return to
    /// idle until DameIce clears it.
    /// </summary>
    public bool checkIce;

    [SpineEvent]
    public string eventAttack;

    private Skeleton skeleton;
    /// <summary>
    /// Launch velocity computed by Throw and applied by Shoot.
    /// </summary>
    private float xVelo;
    private float yVelo;

    /// <summary>
    /// Stays 1 until a FireBall kill counts this enemy, and is reset to 1 in OnDisable.
    /// </summary>
    public int dieOne = 1;

    public void OnEnable()
    {
        // Max HP scales with level: for example, HP 100 in the first enemy table entry at lv 3
        // gives 300.
        healthEne1.maxValue = WaveController.enemys[0].HP*SpawnController._spCtrl.lv;
        healthEne1.value = healthEne1.maxValue;

        // Starts the self-repeating attack-choice loop and the delayed reveal of the health bar.
        // Unity stops coroutines when the object is deactivated, so each enable starts them again.
        StartCoroutine(DellayAtEne1());
        StartCoroutine(DellayHeatl());
        boxAttack.enabled = false;
    }

    public void OnDisable()
    {
        // Resets every flag, so the next OnEnable starts from neutral sensing, no attack, no
        // freeze and an uncounted death.
        allAnimEne.ClearState();
        healthEnemy1.SetActive(false);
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
        base.Start();
        _ene1 = this;
        // Reward and walk speed are fixed once here, not in OnEnable, so re-enabling keeps them.
        exp = WaveController.enemys[0].exp;
        speed = 2.5f;
    }

    IEnumerator DellayHeatl()
    {
        // The bar stays hidden for the first 2.5 s after enabling, then appears.
        yield return new WaitForSeconds(2.5f);
        healthEnemy1.SetActive(true);
    }

    public override void Update()
    {
        base.Update();
        // Sensors run after the base update, and the movement decisions inside RayCastingE1 read
        // the flags they just set.
        RayCastingE1();
    }

    void RayCastingE1()
    {
        // Refreshes the four sensor flags before they are read below.
        DellayRaycasE1();
        if (stoppedLeft || stoppedRight)
        {
            // Walks only when the character is seen at long range but not in attack range, no
            // attack is running, and the enemy is not falling or dying.
            if (chkAtLeft == false && chkAtRight == false && checkAt == false && allAnimEne.AnimationName != "fall" && allAnimEne.AnimationName != "die")
            {
                // Switches from idle to the walk loop only. Any other clip, such as a hit
                // reaction, is left alone, although MoveEnemy1 still moves the body.
                if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && !checkIce)
                    allAnimEne.state.SetAnimation(0, "walk_tien", true);
                MoveEnemy1();
            }


        }
        // While retreating, the enemy moves opposite to the approach direction for its facing:
        // FlipX false means MoveEnemy1 went left, so here it goes right.
        if(allAnimEne.AnimationName == "walk_lui")
        {
            if (allAnimEne.Skeleton.FlipX == false)
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            if (allAnimEne.Skeleton.FlipX == true)
                transform.Translate(Vector2.left * Time.deltaTime * speed);
        }
        // Faces the character once it is in attack range. This is skipped mid-attack, so a swing
        // is not turned around.
        if (chkAtLeft == true && checkAt == false && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            allAnimEne.Skeleton.FlipX = false;
        }
        if (chkAtRight == true && checkAt == false && allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall")
        {
            allAnimEne.Skeleton.FlipX = true;
        }

        // && binds tighter than ||: the walk stops when nothing is seen, or when the character is
        // in attack range and the enemy is neither attacking nor frozen.
        if (stoppedLeft == false && stoppedRight == false || (chkAtLeft == true || chkAtRight == true) && (checkAt == false && checkIce == false))
        {
            if (allAnimEne.AnimationName == "walk_tien")
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
        }
    }

    public void Shoot()
    {
        // A falling or dying enemy keeps its current velocity instead of being launched.
        if ((allAnimEne.AnimationName != "die" && allAnimEne.AnimationName != "fall"))
        {
            rid2d.velocity = new Vector2(xVelo, yVelo);
        }
    }

    void Throw()
    {
        // The velocity reduces to the displacement itself. For x=4, y=2 the angle is atan(0.5),
        // velocity is 4/cos, so xVelo=4 and yVelo=2. For x=-4, y=2 it gives xVelo=-4, yVelo=2, so
        // the leap covers the gap in about one second, ignoring gravity.
        float x = CharControl._char.transform.position.x - transform.position.x;
        float y = CharControl._char.transform.position.y - transform.position.y;
        float angle = Mathf.Atan(y / x);
        float velocity = x / Mathf.Cos(angle);
        xVelo = velocity * Mathf.Cos(angle);
        yVelo = velocity * Mathf.Sin(angle);
        Shoot();
    }

    IEnumerator MoveJump()
    {
        // The 0.3 s wait lets the jump_attack clip wind up before the body is launched.
        yield return new WaitForSeconds(0.3f);
         Throw();
    }

    IEnumerator DellayJumAt()
    {
        yield return new WaitForSeconds(0.6f);
        // After 0.6 s of retreating, the enemy leaps at the character, unless it died or was
        // frozen in the meantime.
        if (healthEne1.value > 0 && !checkIce)
        {
            allAnimEne.state.SetAnimation(0, "jump_attack", false);
            boxAttack.enabled = true;
            StartCoroutine(MoveJump());
        }

        // Reads the duration of whatever clip is current, so if the jump was skipped,
        // DellayAnimEne1 waits out the retreat loop's length instead.
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        StartCoroutine(DellayAnimEne1(timer));

    }

    void DellayRaycasE1()
    {
        // Sensing pauses during the entry clip, the va_cham hit reaction and a freeze, so the
        // flags keep their last values then.
        if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName != "va_cham" && !checkIce)
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);

            // The long lines are only re-cast when nothing is in attack range and the enemy is not
            // retreating. Otherwise stoppedLeft and stoppedRight keep their previous values.
            if (chkAtLeft == false && chkAtRight == false && allAnimEne.AnimationName != "walk_lui")
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                // The bit shift builds a mask containing only the Character layer, so other
                // colliders on the line are ignored.
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));

            }
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));

        }
    }

    IEnumerator DellayAtEne1()
    {
        // Runs once per second: it acts only when the character is in range, the enemy is idle,
        // and the enemy is not frozen.
        yield return new WaitForSeconds(1f);

        if ((chkAtLeft == true || chkAtRight == true) && !checkIce)
        {
            if (allAnimEne.AnimationName == idleAnimation)
            {
                // Set before the switch, so all three choices block walking and turning until
                // DellayAnimEne1 clears it.
                checkAt = true;
                // The integer overload returns 0, 1 or 2, so each option has a one in three
                // chance.
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        allAnimEne.state.SetAnimation(0, "attack_1", false);
                        boxAttack.enabled = true;
                        // The hitbox stays on for the whole clip and is turned off when
                        // DellayAnimEne1 fires after exactly that duration.
                        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne1(timer));
                        break;
                    case 1:
                        allAnimEne.state.SetAnimation(0, "attack_2", false);
                        boxAttack.enabled = true;
                        timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;

                        StartCoroutine(DellayAnimEne1(timer));
                        break;
                    case 2:
                        // The third choice has two stages: retreat in a loop now, then jump_attack
                        // after 0.6 s through DellayJumAt.
                        allAnimEne.state.SetAnimation(0, "walk_lui", true);
                        StartCoroutine(DellayJumAt());
                        break;
                }

            }
        }
        // Restarts itself after every pass, whether or not it acted. The loop only ends when the
        // object is deactivated.
        StartCoroutine(DellayAtEne1());
    }

    IEnumerator DellayAnimEne1(float time)
    {
        yield return new WaitForSeconds(time);

        // A dead enemy is left alone so the die clip is not replaced. A frozen one keeps its
        // freeze pose but still has its attack state and hitbox cleared.
        if (healthEne1.value > 0)
        {
            if (!checkIce)
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
            boxAttack.enabled = false;
        }
    }

    IEnumerator DellayBoxAt()
    {
        yield return new WaitForSeconds(0.01f);
        boxAttack.enabled = false;
    }

    void MoveEnemy1()
    {
        // Both guards stop a dead or frozen enemy from sliding. If stoppedLeft and stoppedRight
        // are both true, the two moves cancel and the right-facing flip wins.
        if (healthEne1.value > 0 && !checkIce)
        {
            // Moving is skipped only when the x positions are exactly equal.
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

    public void InEffDie()
    {
        GameObject effPari = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy1Die");
        // The death burst spawns 1 unit above the enemy's pivot.
        effPari.transform.position = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
        effPari.SetActive(true);
    }

    public void AnimationFall()
    {
        // A hit during a fall does not restart the clip or queue a second return to idle.
        if (allAnimEne.AnimationName != "fall")
        {
            allAnimEne.state.SetAnimation(0, "fall", false);

            float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            // DellayAnimEne1 brings the enemy back to idle when the fall ends, provided it is
            // still alive.
            StartCoroutine(DellayAnimEne1(timer));
        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne1.value <= 0) return;
        switch (collision.gameObject.tag)
        {
            case "Char1":
                // Basic attacks deal 1× damage with no passive skill multiplier. The character's
                // skills below use larger factors and GameControler's passive bonus.
                AddDame(1f, 1f);
                Effect();

                if (healthEne1.value > 0)
                {
                    // Hit reaction on overlay track 1, so the base-track state on track 0 is not
                    // replaced.
                    SetAnimEnemy1("va_cham", 0.333f, 0);
                    StartCoroutine(FlashRoutine());

                    // Knockback pushes away from whichever side the character stood on, as a
                    // one-off shift of 22 × Time.deltaTime units; for example, a 0.02 s step gives
                    // 0.44 units.
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                }

                else
                {
                    // The death sequence is exp gain, then the kill counter, then the HUD text,
                    // then the death style.
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;

                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;

                    RanDomDie();
                }

                break;
            case "Char2":
                AddDame(1f, 1f);
                EffectChar2();

                if (healthEne1.value > 0)
                {
                    SetAnimEnemy1("va_cham", 0.333f, 0);
                    StartCoroutine(FlashRoutine());

                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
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
                AddDame(1f, 1f);
                EffectChar2();

                if (healthEne1.value > 0)
                {
                    SetAnimEnemy1("va_cham", 0.333f, 0);
                    StartCoroutine(FlashRoutine());

                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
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
            case "boxSkill1Char2":
                // The ice skill deals no damage on contact. It freezes the enemy at once and
                // defers the damage to DameIce after 1 s.
                checkIce = true;
               
                StartCoroutine(DameIce());
                break;
            case "FireBall":
                // Fireball damage uses factor 5, the largest here, and knocks the enemy into the
                // fall clip instead of the short hit reaction.
                AddDame(5f, GameControler._gc.addDameSkillPassive);
                Effect();

                if (healthEne1.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());

                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 30);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 30);
                }

                else
                {
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    // The kill is subtracted from the remaining-enemy count only once for this
                    // enemy, even if FireBall reaches this branch again.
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
                // Skill hits use factor 4 with a 45-unit knockback. The boxKill2Char2 case below
                // uses factor 2 and 22.
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne1.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());

                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
                AddDame(2f, GameControler._gc.addDameSkillPassive);
                EffectChar2();
                if (healthEne1.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());

                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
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
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne1.value > 0)
                {
                    AnimationFall();

                    StartCoroutine(FlashRoutine());


                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne1.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());

                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
            // Skill Char3
            case "EfSkill1_Char3":
                // The character 3 skills share the same numbers: factor 4, EffectChar3, fall and a
                // 45-unit knockback.
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                EffectChar3();

                if (healthEne1.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());

                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                EffectChar3();

                if (healthEne1.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());

                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                EffectChar3();

                if (healthEne1.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());

                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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

    public void RanDomDie()
    {
        // The 50/50 choice picks between a die clip followed by a delayed removal, or an instant
        // burst effect and removal.
        switch (Random.Range(0, 2))
        {
            case 0:
                // Zeroing velocity and gravity and turning off both colliders leaves the body
                // still and untouchable while the die clip plays.
                rid2d.velocity = Vector2.zero;
                rid2d.gravityScale = 0;
                boxEne.enabled = false;
                boxAttack.enabled = false;
                allAnimEne.state.SetAnimation(0, "die", false);
                StartCoroutine(FalseObject());
                break;
            case 1:
                InEffDie();
                // Deactivating runs OnDisable, which resets all the flags.
                gameObject.SetActive(false);
                break;
        }
    }

    IEnumerator FalseObject()
    {
        // The bar is hidden at once, and the object is removed once the die clip has finished.
        healthEnemy1.SetActive(false);
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }

    IEnumerator DameIce()
    {
        // The idle pose is set without looping, which is the frozen look. checkIce keeps
        // RayCastingE1 and the attack loop from changing it.
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject  effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = this.transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1f);
        // If other hits killed the enemy during the 1 s freeze, the kill was already counted, so
        // the ice damage is dropped.
        if (healthEne1.value <= 0) yield break;
        AddDame(4f, GameControler._gc.addDameSkillPassive);
        EffectChar2();

        if (healthEne1.value > 0)
        {
            AnimationFall();

            StartCoroutine(FlashRoutine());


            if (chkAtLeft)
                transform.Translate(Vector2.right * Time.deltaTime * 45);
            if (chkAtRight)
                transform.Translate(Vector2.left * Time.deltaTime * 45);
            // Only a survivor is unfrozen. A dead enemy keeps checkIce until OnDisable resets it.
            checkIce = false;
        }

        else
        {
            EndRoutine();
            // This death always spawns the burst effect, even when RanDomDie then picks the die
            // clip.
            InEffDie();
            WaveController.charinfos[DataString.currentChar].exp += exp;
            SpawnEnemyCtrl.sec.currentNumberEnemy -=1;

            SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;


            RanDomDie();
        }
        

    }

    void AddDame(float dameSpecial,float dameSkillPassive)
    {
        AddSound();
        // Values run 0 to 99 and a hit is critical when the roll is at most critRate, so critRate
        // 20 gives 21 critical values out of 100.
        int ranCrit = Random.Range(0, 100);
        // Every hit counts toward the combo, whether or not it kills.
        MutilKill._mtk.Combo();
        if (ranCrit <= CharControl._char.critRate)
        {

            // Item damage adds 80%, in integer math: item damage 37 gives 37*80/100 = 29. The sum
            // is then scaled by the hit factor and every passive, buff and item multiplier.
            CharControl._char.dameChar = ((WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp);
            // critHit is a percentage bonus: 200 damage with critHit 50 becomes 200 + 2*50 = 300.
            CharControl._char.dameChar += (CharControl._char.dameChar / 100f) * CharControl._char.critHit;

            // The number pops up before HP is reduced, so it shows even on the killing hit.
            AppearTextCrit();
            healthEne1.value -= CharControl._char.dameChar;
            // Life steal heals the character by a fraction of the damage dealt, when the passive
            // is on.
            if(GameControler._gc.chkAddHpPssive==true)
                CharControl._char.currentHealth += (CharControl._char.dameChar * GameControler._gc.addHpPssive);
            
        }

        else
        {
            CharControl._char.dameChar = ((WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp);
            
            AppearText();
            healthEne1.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
                CharControl._char.currentHealth += (CharControl._char.dameChar * GameControler._gc.addHpPssive);
        }
    }

    void AppearText()
    {
        if (healthEne1.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // The integer overloads give an x offset of -1 or 0 and a y offset of 0 or 1, which
            // scatters repeated numbers a little.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + UnityEngine.Random.Range(-1, 1), spawnHit.transform.position.y + UnityEngine.Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);

        }
    }

    void AppearTextCrit()
    {
        if (healthEne1.value > 0)
        {
            GameObject nbHitCrit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            nbHitCrit.transform.position = new Vector3(spawnHit.transform.position.x + UnityEngine.Random.Range(-1, 1), spawnHit.transform.position.y + UnityEngine.Random.Range(0, 2), nbHitCrit.transform.position.z);
            nbHitCrit.SetActive(true);
        }
    }

    public void SetAnimEnemy1(string _name,float timeMix,float timeDellay)
    {
        // Track 1 plays above the base track 0, so the reaction overlays the current clip and then
        // clears without cutting it.
        TrackEntry animLoop = allAnimEne.AnimationState.SetAnimation(1, _name, true);
        animLoop.AttachmentThreshold = 0.8f; // Set the alpha threshold to 0.8
        // Zero mix makes the hit reaction snap in at once.
        animLoop.MixDuration = 0;
        // Queue the animation to mix back to skeleton setup pose (empty animation).
        TrackEntry animEmpty = allAnimEne.AnimationState.AddEmptyAnimation(1, timeMix, timeDellay);
        animEmpty.AttachmentThreshold = 1f;

    }
}
