/*
 * Drives one flying enemy. It scans left and right for objects on the Character layer and flies
 * toward them, then either fires a single pooled projectile or backs away. Each frame, Update runs
 * the base logic and then RayCastingE14, which refreshes the sight flags, moves or turns the
 * enemy, switches between idle and fly animations and advances the projectile. A self-restarting
 * coroutine started in OnEnable picks attack or retreat every 1.8 seconds, and checkAt acts as a
 * lock that its follow-up coroutines release. Trigger hits go through AddDame, which lowers the
 * health slider; at zero the kill is rewarded and RanDomDie plays the death animation before
 * deactivating the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;

public class Enemy14 : EnemyController
{
	/// <summary>
	/// Points at the most recently started instance; Start runs once per object, so reactivating an
	/// object does not reassign it.
	/// </summary>
	public static Enemy14 _ene14;

	/// <summary>
	/// Set false before a leftward attack and true before a rightward one.
	/// </summary>
	public bool chkBullet;

	/// <summary>
	/// Health lives in this slider's value; every alive or dead check in the class reads it, with
	/// zero or less meaning dead.
	/// </summary>
	public Slider healthEne14;

	/// <summary>
	/// Origin of all four linecasts; the End points mark the longer chase range and the Atk points
	/// the attack range.
	/// </summary>
	public Transform sightStart;

	public Transform sightEndLeft;

	public Transform sightEndRight;

	public Transform sightAtkLeft;

	public Transform sightAtkRight;

	/// <summary>
	/// Set by the chase linecasts: true when a Character-layer collider lies between sightStart and
	/// the matching end point.
	/// </summary>
	public bool stoppedLeft;

	public bool stoppedRight;

	/// <summary>
	/// Set by the attack linecasts; while either is true the enemy stops chasing and the attack
	/// coroutine may act.
	/// </summary>
	public bool chkAtLeft;

	public bool chkAtRight;

	public Transform spawnLeft;

	public Transform spawnRight;

	/// <summary>
	/// Projectile speed in units per second, assigned in Start.
	/// </summary>
	private float speedBullet;

	public GameObject nbHit;

	public GameObject healthEnemy14;

	public Transform spawnHit;

	/// <summary>
	/// Lock held while an attack or retreat plays; it blocks chasing, turning and new attack
	/// choices until DellayAnimEne14 or DellayWalk clears it.
	/// </summary>
	public bool checkAt;

	/// <summary>
	/// True while frozen by the ice skill; scanning, movement and attack choices pause until
	/// DameIce clears it on survival.
	/// </summary>
	public bool checkIce;

	[SpineAnimation("", "", true, false)]
	public string attack;

	[SpineAnimation("", "", true, false)]
	public string fly;

	[SpineAnimation("", "", true, false)]
	public string fly_back;

	[SpineAnimation("", "", true, false)]
	public string die;

	/// <summary>
	/// The one projectile this enemy reuses; each new shot moves it to a spawn point, so only one
	/// can be in flight.
	/// </summary>
	public GameObject bulletEne2;

	/// <summary>
	/// Guards the FireBall kill branch so it lowers the remaining-enemy counter once per
	/// activation; OnDisable sets it back to 1.
	/// </summary>
	public int dieOne = 1;

	public void OnEnable()
	{
		// Max health scales with the spawn level, e.g. a table HP of 20 at level 3 gives 60. Both
		// coroutines are started again on each activation because Unity stops coroutines when the
		// object is deactivated.
		healthEne14.maxValue = WaveController.enemys[13].HP * SpawnController._spCtrl.lv;
		healthEne14.value = healthEne14.maxValue;
		StartCoroutine(DellayAtEne14());
		StartCoroutine(DellayHeatl());
	}

	public void OnDisable()
	{
		// Clears the Spine tracks so a reactivated object does not resume a death or attack
		// animation; the flags below return to their starting values.
		allAnimEne.ClearState();
		healthEnemy14.SetActive(false);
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
		_ene14 = this;
		// Table index 13 is the same entry OnEnable reads for health.
		exp = WaveController.enemys[13].exp;
		speed = 3f;
		speedBullet = 12f;
	}

	private IEnumerator DellayHeatl()
	{
		// The health bar stays hidden for the first 2.5 seconds after activation.
		yield return new WaitForSeconds(2.5f);
		healthEnemy14.SetActive(true);
	}

	public override void Update()
	{
		base.Update();
		RayCastingE14();
	}

	private void RayCastingE14()
	{
		// Sight flags must be refreshed before the movement and turning decisions below read them.
		DellayRaycasE14();
		// Chase only when a target is in sight range but not in attack range, no attack or retreat
		// is running and the death animation is not playing.
		if ((stoppedLeft || stoppedRight) && !chkAtLeft && !chkAtRight && !checkAt && allAnimEne.AnimationName != die)
		{
			// fly starts only from idle, so attack, retreat and freeze animations are not cut off.
			if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && !checkIce)
			{
				allAnimEne.state.SetAnimation(0, fly, true);
			}
			MoveEnemy14();
		}
		// Faces the attack side; clearing the opposite flags keeps both sides from being treated
		// as active in the same frame.
		if (chkAtLeft && !checkAt)
		{
			chkAtRight = false;
			stoppedRight = false;
			allAnimEne.Skeleton.FlipX = false;
		}
		if (chkAtRight && !checkAt)
		{
			chkAtLeft = false;
			stoppedLeft = false;
			allAnimEne.Skeleton.FlipX = true;
		}
		// During a retreat the enemy moves at speed + 1, i.e. 4 units per second with the speed
		// set in Start. With FlipX false, the state MoveEnemy14 sets for a target on the left, it
		// moves right, away from it.
		if (allAnimEne.AnimationName == fly_back)
		{
			if (!allAnimEne.Skeleton.FlipX)
			{
				base.transform.Translate(Vector2.right * Time.deltaTime * (speed + 1f));
			}
			if (allAnimEne.Skeleton.FlipX)
			{
				base.transform.Translate(Vector2.left * Time.deltaTime * (speed + 1f));
			}
		}
		// Drops back to idle from fly or fly_back when nothing is in sight, or when a target is in
		// attack range with no attack running and no freeze, so the attack coroutine's idle check
		// can pass.
		if (((!stoppedLeft && !stoppedRight) || ((chkAtLeft || chkAtRight) && !checkAt && !checkIce)) && (allAnimEne.AnimationName == fly || allAnimEne.AnimationName == fly_back) && allAnimEne.AnimationName != die)
		{
			allAnimEne.state.SetAnimation(0, idleAnimation, true);
		}
		BulletMove();
	}

	public void BulletMove()
	{
		// Translate uses the projectile's own axes by default, so its rotation decides the world
		// direction; at 12 units per second and 60 frames per second it moves 0.2 units per frame.
		if (bulletEne2.activeSelf)
		{
			if (!allAnimEne.Skeleton.FlipX)
			{
				bulletEne2.transform.Translate(Vector2.right * speedBullet * Time.deltaTime);
			}
			if (allAnimEne.Skeleton.FlipX)
			{
				bulletEne2.transform.Translate(-Vector2.left * speedBullet * Time.deltaTime);
			}
		}
	}

	private void DellayRaycasE14()
	{
		// No scanning during the intro, a retreat, a freeze or death, so the flags keep their last
		// values in those states.
		if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName != fly_back && !checkIce && allAnimEne.AnimationName != die)
		{
			// The chase range is rescanned only while nothing is in attack range; once a target is
			// close, the stopped flags keep their last values.
			if (!chkAtLeft && !chkAtRight)
			{
				Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
				Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
				// The mask is a single bit for the Character layer, so colliders on other layers
				// on the line are ignored.
				stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
				stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
			}
			Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
			Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
			// Attack range is rechecked on every scanning frame, so these flags fall back to false
			// as soon as the target leaves it.
			chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
			chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
		}
	}

	private IEnumerator DellayAtEne14()
	{
		yield return new WaitForSeconds(1.8f);
		// Acts only when a target is in attack range and the enemy is not frozen; otherwise this
		// pass just waits and restarts.
		if ((chkAtLeft || chkAtRight) && !checkIce)
		{
			// The integer range excludes 3, so 0 and 1 choose an attack and 2 a retreat: two
			// chances in three to attack.
			switch (Random.Range(0, 3))
			{
			case 0:
			case 1:
				if (chkAtLeft && !checkIce)
				{
					chkBullet = false;
					// A new attack starts only from idle. The random sideways target is capped by
					// MoveTowards at 0.25 units, so an offset of 0.4 moves only 0.25.
					if (allAnimEne.AnimationName == idleAnimation)
					{
						checkAt = true;
						allAnimEne.state.SetAnimation(0, attack, false);
						StartCoroutine(InBulletEne14Left());
						base.transform.position = Vector3.MoveTowards(base.transform.position, new Vector3(base.transform.position.x + Random.Range(-0.5f, 0.5f), base.transform.position.y, base.transform.position.z), 0.25f);
					}
					// Reads whatever plays on track 0 now, which is the attack if it just started,
					// and waits that long before returning to idle.
					float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
					StartCoroutine(DellayAnimEne14(timer));
				}
				if (chkAtRight && !checkIce)
				{
					chkBullet = true;
					if (allAnimEne.AnimationName == idleAnimation)
					{
						checkAt = true;
						allAnimEne.state.SetAnimation(0, attack, false);
						StartCoroutine(InBulletEne14Right());
						base.transform.position = Vector3.MoveTowards(base.transform.position, new Vector3(base.transform.position.x + Random.Range(-0.5f, 0.5f), base.transform.position.y, base.transform.position.z), 0.25f);
					}
					float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
					StartCoroutine(DellayAnimEne14(timer));
				}
				break;
			case 2:
				// Retreat: fly_back loops, and checkAt blocks chasing until DellayWalk releases
				// it.
				if (allAnimEne.AnimationName == idleAnimation)
				{
					checkAt = true;
					allAnimEne.state.SetAnimation(0, fly_back, true);
				}
				StartCoroutine(DellayWalk());
				break;
			}
		}
		// Restarting itself makes this an endless loop for as long as the object stays active.
		StartCoroutine(DellayAtEne14());
	}

	private IEnumerator DellayAnimEne14(float time)
	{
		yield return new WaitForSeconds(time);
		// A dead enemy keeps its death animation, but checkAt is released either way.
		if (healthEne14.value > 0f)
		{
			allAnimEne.state.SetAnimation(0, idleAnimation, true);
		}
		checkAt = false;
	}

	private IEnumerator DellayWalk()
	{
		// The retreat lasts a random 0.8 to 1.5 seconds.
		yield return new WaitForSeconds(Random.Range(0.8f, 1.5f));
		if (healthEne14.value > 0f)
		{
			// A frozen enemy keeps the animation DameIce set.
			if (!checkIce)
			{
				allAnimEne.state.SetAnimation(0, idleAnimation, true);
			}
			// Only a living enemy has its lock released.
			checkAt = false;
		}
	}

	private IEnumerator InBulletEne14Left()
	{
		// The shot appears half a second into the attack animation; a Y rotation of 180 turns the
		// projectile's local right toward world left.
		yield return new WaitForSeconds(0.5f);
		bulletEne2.transform.position = spawnLeft.transform.position;
		bulletEne2.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		bulletEne2.SetActive(true);
	}

	private IEnumerator InBulletEne14Right()
	{
		yield return new WaitForSeconds(0.5f);
		// Zero rotation keeps the projectile's local right pointing to world right.
		bulletEne2.transform.position = spawnRight.transform.position;
		bulletEne2.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		bulletEne2.SetActive(true);
	}

	private void MoveEnemy14()
	{
		// Chase movement is 3 units per second; FlipX false goes with a target on the left sight
		// line and moves the enemy left toward it.
		if (healthEne14.value > 0f && !checkIce)
		{
			// When the enemy's x exactly equals the player's, no step is taken that frame.
			if (base.transform.position.x != CharControl._char.transform.position.x && stoppedLeft)
			{
				allAnimEne.Skeleton.FlipX = false;
				base.transform.Translate(Vector2.left * Time.deltaTime * speed);
			}
			if (base.transform.position.x != CharControl._char.transform.position.x && stoppedRight)
			{
				allAnimEne.Skeleton.FlipX = true;
				base.transform.Translate(Vector2.right * Time.deltaTime * speed);
			}
		}
	}

	public void SetAnimEnemy13(string _name, float timeMix, float timeDellay)
	{
		if (allAnimEne.AnimationName != die)
		{
			// Plays the given animation looped on track 1, layered above the main track 0, with no
			// blend in.
			TrackEntry trackEntry = allAnimEne.AnimationState.SetAnimation(1, _name, true);
			trackEntry.AttachmentThreshold = 0.8f;
			trackEntry.MixDuration = 0f;
			// Then queues an empty animation on track 1 that starts after timeDellay seconds and
			// fades the layer out over timeMix seconds.
			TrackEntry trackEntry2 = allAnimEne.AnimationState.AddEmptyAnimation(1, timeMix, timeDellay);
			trackEntry2.AttachmentThreshold = 1f;
		}
	}

	public void InEffDie()
	{
		GameObject pooledObject = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy2Die", null);
		// The effect appears one unit above the enemy's position.
		pooledObject.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 1f, base.transform.position.z);
		pooledObject.SetActive(true);
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// A dead enemy takes no more hits, so a kill is counted and rewarded once.
		if (healthEne14.value <= 0) return;
		// Each damaging tag follows one pattern: AddDame with its own multiplier and a hit effect,
		// then either a flash and knockback away from the attack side or the kill branch. For
		// example, FireBall deals 5 times base damage with the skill bonus and pushes 30 units per
		// second of frame time, while Char1 to Char3 use multiplier 1 and no skill bonus.
		switch (collision.gameObject.tag)
		{
		case "Char1":
			AddDame(1f, 1f);
			Effect();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					// Knockback away from a target on the left; distance depends on frame time,
					// e.g. 20 × 1/60 ≈ 0.33 units at 60 frames per second.
					base.transform.Translate(Vector2.right * Time.deltaTime * 20f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 20f);
				}
			}
			else
			{
				// Runs once per life, because the early return above stops later hits from
				// reaching it.
				EndRoutine();
				// Kill rewards: exp goes to the current character, the remaining-enemy counter
				// goes down, and the label shows remaining/wave total.
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "Char2":
			AddDame(1f, 1f);
			EffectChar2();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 20f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 20f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "Char3":
			AddDame(1f, 1f);
			EffectChar2();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 20f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 20f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "boxSkill1Char2":
			// The freeze skill deals no damage on contact; DameIce applies it one second later.
			checkIce = true;
			StartCoroutine(DameIce());
			break;
		case "FireBall":
			AddDame(5f, GameControler._gc.addDameSkillPassive);
			Effect();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 30f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 30f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				// Only the first FireBall kill of an activation lowers the counter; the label is
				// still rewritten each time.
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
			AddDame(4f, GameControler._gc.addDameSkillPassive);
			Effect();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 60f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 60f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "boxKill2Char2":
			AddDame(2f, GameControler._gc.addDameSkillPassive);
			EffectChar2();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 22f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 22f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "EfSkill3Left":
			AddDame(4f, GameControler._gc.addDameSkillPassive);
			Effect();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 45f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 45f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "EfSkill3Right":
			AddDame(4f, GameControler._gc.addDameSkillPassive);
			Effect();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 45f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 45f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "EfSkill1_Char3":
			AddDame(4f, GameControler._gc.addDameSkillPassive);
			EffectChar3();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 60f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 60f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "boxKill2Char3":
			AddDame(4f, GameControler._gc.addDameSkillPassive);
			EffectChar3();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 60f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 60f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "boxKill3_char3":
			AddDame(4f, GameControler._gc.addDameSkillPassive);
			EffectChar3();
			if (healthEne14.value > 0f)
			{
				StartCoroutine(FlashRoutine());
				if (chkAtLeft)
				{
					base.transform.Translate(Vector2.right * Time.deltaTime * 60f);
				}
				if (chkAtRight)
				{
					base.transform.Translate(Vector2.left * Time.deltaTime * 60f);
				}
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy--;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		}
	}

	private IEnumerator DameIce()
	{
		// Sets idle without looping; checkIce blocks chasing and new attack choices while the ice
		// effect plays.
		allAnimEne.state.SetAnimation(0, idleAnimation, false);
		GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area", null);
		effIce.transform.position = base.transform.position;
		effIce.SetActive(true);
		yield return new WaitForSeconds(1f);
		// If another hit killed the enemy during the freeze, damage and kill reward are skipped so
		// the kill is not counted twice.
		if (healthEne14.value <= 0) yield break;
		AddDame(4f, GameControler._gc.addDameSkillPassive);
		EffectChar2();
		if (healthEne14.value > 0f)
		{
			StartCoroutine(FlashRoutine());
			if (chkAtLeft)
			{
				base.transform.Translate(Vector2.right * Time.deltaTime * 45f);
			}
			if (chkAtRight)
			{
				base.transform.Translate(Vector2.left * Time.deltaTime * 45f);
			}
			// Only a survivor is unfrozen; a dead enemy stays flagged until OnDisable resets it.
			checkIce = false;
		}
		else
		{
			EndRoutine();
			WaveController.charinfos[DataString.currentChar].exp += exp;
			SpawnEnemyCtrl.sec.currentNumberEnemy--;
			SpawnEnemyCtrl.sec.txtNumberEnemy.text = string.Empty + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
			RanDomDie();
		}
	}

	public void RanDomDie()
	{
		// Stops physics and disables the collider, so the body stays still and takes no further
		// triggers during the death animation.
		rid2d.velocity = Vector2.zero;
		rid2d.gravityScale = 0f;
		boxEne.enabled = false;
		allAnimEne.state.SetAnimation(0, die, false);
		StartCoroutine(FalseObject());
	}

	private IEnumerator FalseObject()
	{
		healthEnemy14.SetActive(false);
		// Read right after RanDomDie put die on track 0, so the wait equals the death animation's
		// length before the object is deactivated.
		float timer = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
		yield return new WaitForSeconds(timer);
		base.gameObject.SetActive(false);
	}

	private void AppearText()
	{
		// Checked before AddDame subtracts the hit, so even the killing blow shows a number.
		if (healthEne14.value > 0f)
		{
			nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit", null);
			// Integer Random.Range excludes its upper bound, so x shifts by -1 or 0 and y by 0 or
			// 1.
			nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
			nbHit.SetActive(true);
		}
	}

	private void AppearTextCrit()
	{
		if (healthEne14.value > 0f)
		{
			GameObject pooledObject = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit", null);
			pooledObject.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), pooledObject.transform.position.z);
			pooledObject.SetActive(true);
		}
	}

	private void AddDame(float dameSpecial, float dameSkillPassive)
	{
		AddSound();
		int ranCrit = Random.Range(0, 100);
		// Every hit, crit or not, counts toward the combo.
		MutilKill._mtk.Combo();
		// ranCrit is 0..99 and the test uses <=, so a critRate of 0 still crits 1% of the time, and
		// critRate 99 or higher always crits.
		if (ranCrit <= CharControl._char.critRate)
		{
			// Character damage plus 80% of the selected item's damage in integer math, then every
			// multiplier. Damage 10 and item damage 25 give 10 + 2000/100 = 30, and with
			// dameSpecial 4 and all other factors 1 that is 120. The cast binds only to the item
			// damage and the division truncates, so item damage 7 adds 5.
			CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
			// A crit adds critHit percent: 30 with critHit 50 becomes 30 + 30/100 × 50 = 45.
			CharControl._char.dameChar += CharControl._char.dameChar / 100f * CharControl._char.critHit;
			AppearTextCrit();
			healthEne14.value -= CharControl._char.dameChar;
			if (GameControler._gc.chkAddHpPssive)
			{
				// Lifesteal heals by a fraction of the dealt damage, e.g. 45 × 0.1 = 4.5 health.
				CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
			}
		}
		else
		{
			// Same formula without the crit bonus, shown with the plain number popup.
			CharControl._char.dameChar = (WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
			AppearText();
			healthEne14.value -= CharControl._char.dameChar;
			if (GameControler._gc.chkAddHpPssive)
			{
				CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
			}
		}
	}
}
