/*
 * Drives one melee enemy type. It looks left and right with line casts against the Character
 * layer, walks toward the player when seen at range, stops and faces the player when close, and on
 * a random timer either attacks with a delayed hitbox or backs off briefly. Update calls
 * RayCastingE4 each frame, which refreshes the four sight flags through DellayRaycasE4 and then
 * chooses walking, backing or idle from them. The self-restarting DellayAtEne4 coroutine reads the
 * same flags to start attacks. Hits arrive through OnTriggerEnter2D, which routes each tag to
 * AddDame with its own multiplier, then either staggers the enemy or runs the shared kill path
 * that awards exp, lowers the wave's remaining count and calls RanDomDie.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
//Atk nguoi
public class Enemy4 : EnemyController
{
    /// <summary>
    /// Points at whichever instance ran Start most recently; with several of these enemies alive it
    /// refers to only one of them.
    /// </summary>
    public static Enemy4 _ene4;

    /// <summary>
    /// Origin of all four line casts. The two sightEnd points form the longer detection lines and
    /// the two sightAtk points the attack-range lines.
    /// </summary>
    public Transform sightStart;

    public Transform sightEndLeft;

    public Transform sightEndRight;

    public Transform sightAtkLeft;

    public Transform sightAtkRight;

    /// <summary>
    /// Set by the detection line casts: true while a Character-layer collider lies between
    /// sightStart and that side's end point. These are refreshed only while the player is outside
    /// attack range.
    /// </summary>
    public bool stoppedLeft;

    public bool stoppedRight;

    /// <summary>
    /// Set by the attack-range line casts. While either is true the enemy stops walking, faces that
    /// side, and DellayAtEne4 may attack.
    /// </summary>
    public bool chkAtLeft;

    public bool chkAtRight;

    /// <summary>
    /// Holds the last damage-number popup taken from the pool; overwritten on every normal hit.
    /// </summary>
    public GameObject nbHit;

    public GameObject healthEnemy4;

    /// <summary>
    /// Hitbox that damages the player. It is enabled 0.7 s into an attack and disabled when the
    /// attack or back-step ends, on the slow death and on enable.
    /// </summary>
    public BoxCollider2D boxAttack;

    public Transform spawnHit;

    /// <summary>
    /// Current health lives in this slider's value, so every alive or dead check in the class
    /// compares it against zero.
    /// </summary>
    public Slider healthEne4;

    /// <summary>
    /// True from the moment an attack or back-step starts until its timer coroutine finishes. It
    /// blocks movement, facing changes and new attacks.
    /// </summary>
    public bool checkAt;

    /// <summary>
    /// True while frozen by the ice skill. It stops line casts, walking, attacks and the return to
    /// idle after attacks, until DameIce clears it.
    /// </summary>
    public bool checkIce;

    [SpineEvent("", "", true)]
    public string eventAttack;

    private Spine.Skeleton skeleton;

    /// <summary>
    /// Guard read only by the FireBall kill branch so the remaining-enemy count is lowered once per
    /// life; OnDisable sets it back to 1.
    /// </summary>
    public int dieOne = 1;

    public void OnEnable()
    {

        // Max health scales with the spawner level: HP 100 at level 3 gives 300. Filling value to
        // max is what makes a re-enabled object alive again.
        healthEne4.maxValue = (WaveController.enemys[8].HP) * SpawnController._spCtrl.lv;
        healthEne4.value = healthEne4.maxValue;
        // Starts the attack loop. Unity stops coroutines when the object is deactivated, so each
        // enable starts one new loop.
        StartCoroutine(DellayAtEne4());
        // The health bar stays hidden for the first 1.6 s after spawning; FalseObject hides it
        // again on the slow death.
        StartCoroutine(DellayHeatl());
        SoundManager._sound.PlayEnemy9_appear();
        boxAttack.enabled = false;
    }
    public void OnDisable()
    {

        // Clears the Spine animation state and every behaviour flag, so the next enable starts
        // with no stale sight, attack or freeze state.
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
        // The exp reward is read before base.Start runs.
        exp = WaveController.enemys[8].exp;
        base.Start();
        _ene4 = this;
        // Walking speed in units per second. Backing away adds a random 0.6 to 1 on top of it each
        // frame.
        speed = 2;
    }
    IEnumerator DellayHeatl()
    {
        yield return new WaitForSeconds(1.6f);
        healthEnemy4.SetActive(true);

    }
    public override void Update()
    {
        base.Update();
        RayCastingE4();
    }
    void RayCastingE4()
    {
        // Refreshes the four sight flags before any decision below reads them.
        DellayRaycasE4();
        // Player seen at range but not close, and no attack in progress: an idle enemy switches to
        // the forward walk and moves toward the player, unless it is dying or falling.
        if (stoppedLeft || stoppedRight)
        {
            if (!chkAtLeft && !chkAtRight && !checkAt)
            {


                if ((allAnimEne.AnimationName != "die") && (allAnimEne.AnimationName != "fall"))
                {
                    if ((allAnimEne.AnimationName != adventAnimation) && (allAnimEne.AnimationName == idleAnimation) && (!checkIce))
                    {
                        allAnimEne.state.SetAnimation(0, "walk_tien", true);
                    }

                    MoveEnemy4();
                }
            }
        }
        // Back-step movement goes opposite to the facing, so an unflipped enemy (facing left)
        // slides right. With speed 2 this is 2.6 to 3 units per second, drawn again every frame.
        if ((allAnimEne.AnimationName == "walk_lui") && (allAnimEne.AnimationName != "die"))
        {
            if (!allAnimEne.Skeleton.FlipX)
            {
                transform.Translate(Vector2.right * Time.deltaTime * (speed + Random.Range(0.6f, 1)));
            }
            if (allAnimEne.Skeleton.FlipX)
            {
                transform.Translate(Vector2.left * Time.deltaTime * (speed + Random.Range(0.6f, 1)));
            }
        }

        // Inside attack range the enemy turns to face the player: unflipped for the left side and
        // flipped for the right, matching MoveEnemy4. Facing stays fixed during an attack, death
        // or fall.
        if (chkAtLeft)
        {
            if (!checkAt)
            {
                if ((allAnimEne.AnimationName != "die") && (allAnimEne.AnimationName != "fall"))
                {
                    allAnimEne.Skeleton.FlipX = false;
                }
            }
        }
        if (chkAtRight)
        {
            if (!checkAt)
            {
                if ((allAnimEne.AnimationName != "die") && (allAnimEne.AnimationName != "fall"))
                {
                    allAnimEne.Skeleton.FlipX = true;
                }
            }
        }
        // && binds tighter than ||, so this reads: player out of sight on both sides, or player in
        // attack range while not attacking and not frozen. In either case a forward walk is cut
        // back to idle, which is the state DellayAtEne4 needs before it attacks.
        if ((!stoppedLeft) && (!stoppedRight) || ((chkAtLeft) || (chkAtRight)) && ((!checkAt) && (!checkIce)))
        {
            if (allAnimEne.AnimationName == "walk_tien")
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
        }
    }

    void DellayRaycasE4()
    {
        // Line casts are skipped while appearing, backing off, frozen or dead, so the flags keep
        // their last values during those states.
        if ((allAnimEne.AnimationName != adventAnimation) && (allAnimEne.AnimationName != "walk_lui") && (!checkIce) && (allAnimEne.AnimationName != "die"))
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
            // The detection lines are recast only while the player is outside attack range; once
            // the player is close, stoppedLeft and stoppedRight hold their last values.
            if (!chkAtLeft && !chkAtRight)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                // 1 << layer builds a mask containing only the Character layer, so other colliders
                // are ignored. The Linecast hit converts to true when it struck something.
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
        }
    }
    IEnumerator DellayAtEne4()
    {
        // Random.Range with int arguments excludes the maximum, so this always waits 1 second
        // between checks.
        yield return new WaitForSeconds(Random.Range(1, 2));
        // A frozen enemy does not attack, whichever side the player is on.
        if (((chkAtLeft) || (chkAtRight)) && (!checkIce))
        {
            // Attacks start only from idle, which rules out starting while walking, backing off,
            // falling or already attacking.
            if (allAnimEne.AnimationName == idleAnimation)
            {
                checkAt = true;
                // Int Range(0, 4) returns 0 to 3, so three of four outcomes attack and one backs
                // away.
                switch (Random.Range(0, 4))
                {
                    case 0:
                    case 1:
                    case 2:
                        allAnimEne.state.SetAnimation(0, "attack", false);
                        // The hitbox comes on 0.7 s into the swing. DellayAnimEne4 ends the attack
                        // after the full duration of the animation just set on track 0.
                        StartCoroutine(DellayBoxAt());
                        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimEne4(timer));

                        break;
                    case 3:
                        allAnimEne.state.SetAnimation(0, "walk_lui", true);
                        // The back-step lasts 0.35 to 0.55 s. RayCastingE4 does the movement for
                        // as long as the animation is walk_lui.
                        StartCoroutine(DellayWalk());
                        break;
                }
            }
        }
        // Restarts itself after each check, forming a loop that runs until the object is disabled.
        StartCoroutine(DellayAtEne4());
    }


    IEnumerator DellayAnimEne4(float time)
    {
        yield return new WaitForSeconds(time);
        // Also ends the 1 s fall started by AnimationFall. Nothing happens once health reaches
        // zero, so the death animation is not replaced. While frozen, the idle animation is left
        // to DameIce, but the attack lock and hitbox are still cleared.
        if (healthEne4.value > 0)
        {
            if (!checkIce)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
            checkAt = false;
            boxAttack.enabled = false;
        }
    }
    IEnumerator DellayWalk()
    {
        // Same ending as DellayAnimEne4, but after a random 0.35 to 0.55 s, used to stop a
        // back-step.
        yield return new WaitForSeconds(Random.Range(0.35f, 0.55f));
        if (healthEne4.value > 0)
        {
            if (!checkIce)
            {
                allAnimEne.state.SetAnimation(0, idleAnimation, true);
            }
            checkAt = false;
            boxAttack.enabled = false;
        }
    }
    IEnumerator DellaySpineIdle()
    {
        // Returns to idle after 0.5 to 0.8 s, without any health or freeze check.
        yield return new WaitForSeconds(Random.Range(0.5f, 0.8f));
        allAnimEne.state.SetAnimation(0, idleAnimation, true);
    }

    IEnumerator DellayBoxAt()
    {
        yield return new WaitForSeconds(0.7f);
        boxAttack.enabled = true;
    }
    void MoveEnemy4()
    {
        if (!checkIce)
        {
            if ((allAnimEne.AnimationName != "die") && (allAnimEne.AnimationName != "fall"))
            {
                // There is no move when the enemy is exactly level with the player on x. A player
                // seen on the left turns the enemy left (unflipped) and moves it left at speed
                // units per second; the right side mirrors this. If both flags are set, the two
                // moves cancel and the flipped facing wins.
                if ((transform.position.x != CharControl._char.transform.position.x) && (stoppedLeft))
                {
                    allAnimEne.Skeleton.FlipX = false;
                    transform.Translate(Vector2.left * Time.deltaTime * speed);
                }
                if ((transform.position.x != CharControl._char.transform.position.x) && (stoppedRight))
                {
                    allAnimEne.Skeleton.FlipX = true;
                    transform.Translate(Vector2.right * Time.deltaTime * speed);
                }
            }
        }
    }

    public void InEffDie()
    {
        GameObject effectDie = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy4Die");
        // The effect is placed 1 unit above the enemy's position.
        effectDie.transform.position = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
        effectDie.SetActive(true);
    }

    public void AnimationFall()
    {
        // The guard stops repeated hits from restarting the fall and its timer, so the first hit's
        // 1 s timer returns the enemy to idle.
        if (allAnimEne.AnimationName != "fall")
        {
            allAnimEne.state.SetAnimation(0, "fall", true);
            StartCoroutine(DellayAnimEne4(1f));
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // A dead enemy takes no more hits, so a kill is counted and rewarded once.
        if (healthEne4.value <= 0) return;
        // Each tag picks a damage multiplier and a shove. The Char1 to Char3 tags use 1 with no
        // skill bonus and only stagger. The skill tags pass 2 to 5 with the skill bonus and also
        // put the enemy into the fall animation.
        switch (collision.gameObject.tag)
        {
            case "Char1":

                AddDame(1f, 1f);
                Effect();
                if (healthEne4.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        // One-frame shove away from the player: 22 × deltaTime is about 0.37 units
                        // at 60 fps. A player on the left pushes the enemy right.
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
                }
                else
                {
                    // Kill path repeated in every branch: call EndRoutine, award exp to the
                    // current character, lower the remaining count, redraw the label, then pick a
                    // death style.
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    // The label reads remaining/totalkill for the current wave, so 7 left of 20
                    // shows "7/20".
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }

                break;
            case "Char2":
                AddDame(1f, 1f);
                EffectChar2();
                if (healthEne4.value > 0)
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
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "Char3":
                AddDame(1f, 1f);
                EffectChar2();
                if (healthEne4.value > 0)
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
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            // The ice skill deals no damage on contact. It freezes the enemy, and DameIce applies
            // the hit one second later.
            case "boxSkill1Char2":
                checkIce = true;
                StartCoroutine(DameIce());
                break;
            case "FireBall":
                // Fireball hits hardest (5×) and shoves 30 × deltaTime.
                AddDame(5f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne4.value > 0)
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
                    // Only this branch guards the count with dieOne.
                    if (dieOne == 1)
                    {
                        dieOne = 2;
                        SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
                    }


                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2":
                // 4× with the skill bonus and a 45 × deltaTime shove. The Skill3, Char3 skill and
                // Char3 box branches below use the same numbers.
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne4.value > 0)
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
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2Char2":
                // 2× with the skill bonus and a 22 × deltaTime shove.
                AddDame(2f, GameControler._gc.addDameSkillPassive);
                EffectChar2();
                if (healthEne4.value > 0)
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
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }

                break;
            case "EfSkill3Left":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne4.value > 0)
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
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill3Right":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthEne4.value > 0)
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
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "EfSkill1_Char3":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne4.value > 0)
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
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill2Char3":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                EffectChar3();

                if (healthEne4.value > 0)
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
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
            case "boxKill3_char3":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthEne4.value > 0)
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
                    SpawnEnemyCtrl.sec.currentNumberEnemy--;
                    SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
                    RanDomDie();
                }
                break;
        }
    }
    public void RanDomDie()
    {


        // Int Range(0, 2) yields 0 or 1, an even split between the two deaths.
        switch (Random.Range(0, 2))
        {
            case 0:
                // Zeroing velocity and gravity and disabling both colliders keeps the body in
                // place and unhittable while the die animation plays.
                rid2d.velocity = Vector2.zero;
                rid2d.gravityScale = 0;
                boxEne.enabled = false;
                boxAttack.enabled = false;
                allAnimEne.state.SetAnimation(0, "die", false);
                StartCoroutine(FalseObject());
                break;
            case 1:
                // Instant death: spawn the pooled effect and deactivate at once, which also stops
                // this object's coroutines.
                InEffDie();
                this.gameObject.SetActive(false);
                break;

        }
    }
    IEnumerator FalseObject()
    {
        healthEnemy4.SetActive(false);
        // Reads the duration of the die animation just set on track 0, and deactivates once it has
        // played through.
        float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);
        this.gameObject.SetActive(false);
    }
    IEnumerator DameIce()
    {
        // A non-looping idle with checkIce set holds the enemy still, because RayCastingE4 and
        // DellayAtEne4 skip a frozen enemy.
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1f);
        // If another hit killed the enemy during the freeze, stop here so the kill path does not
        // run a second time.
        if (healthEne4.value <= 0) yield break;
        AddDame(4f, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthEne4.value > 0)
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
            // The freeze ends only when the enemy survives the ice hit.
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
    void AppearText()
    {
        // Checked before AddDame subtracts the damage, so the killing hit still shows a number.
        if (healthEne4.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // Int Range(-1, 1) gives -1 or 0 and Range(0, 2) gives 0 or 1, so the popup lands on
            // one of four spots around spawnHit. Its z keeps the pooled object's own value.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }

    void AppearTextCrit()
    {
        if (healthEne4.value > 0)
        {
            // Same placement as AppearText, using the critical-hit popup.
            GameObject nbHitCrit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            nbHitCrit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHitCrit.transform.position.z);
            nbHitCrit.SetActive(true);
        }
    }

    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        // Every hit plays the hit sound and advances the combo counter, crit or not.
        AddSound();
        // Rolls 0 to 99, and a crit happens when the roll is at most critRate, so critRate 20
        // crits on 21 of 100 rolls.
        int critRandom = Random.Range(0, 100);


        MutilKill._mtk.Combo();

        if (critRandom <= CharControl._char.critRate)
        {
            // Damage = (character damage + 80% of the selected item's damage, integer-truncated) ×
            // the hit's multiplier × skill bonus × the passive, invisibility, buff and item
            // multipliers. For example, item damage 7 adds 7*80/100 = 5.
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage) * 80 / 100)
                     * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // A crit adds critHit percent on top, so 50 damage with critHit 50 becomes 75.
            CharControl._char.dameChar += (CharControl._char.dameChar / 100) * CharControl._char.critHit;

            AppearTextCrit();
            // Damage lowers the slider value. A Unity Slider clamps its value to minValue, so
            // health stops there.
            healthEne4.value -= CharControl._char.dameChar;

            if (GameControler._gc.chkAddHpPssive == true)
            {
                // Lifesteal passive: heals the player by the damage dealt times addHpPssive.
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }
        else
        {
            // Same formula without the crit bonus.
            CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage) * 80 / 100)
                    * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            AppearText();
            healthEne4.value -= CharControl._char.dameChar;

            if (GameControler._gc.chkAddHpPssive == true)
            {
                CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
            }
        }

    }

}
