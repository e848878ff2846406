/*
 * Drives one enemy type's behaviour and its damage intake. On enable it sizes the health slider
 * from wave data, starts a self-restarting attack-decision coroutine and shows the health bar
 * after a delay. Each frame it linecasts against the "Character" layer to fill the sight flags
 * (stoppedLeft/Right) and the attack-range flags (chkAtLeft/Right), then walks toward, faces or
 * retreats from the target. Attack choices set checkAt, and follow-up coroutines clear it when the
 * move ends. Trigger hits deal damage through AddDame and knock the enemy back; a lethal hit
 * grants exp, updates the wave counter and plays the death sequence, and OnDisable resets the
 * flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;

public class Enemy10 : EnemyController
{
	/// <summary>
	/// Static handle set in Start, so it points at whichever instance started last.
	/// </summary>
	public static Enemy10 _ene10;
	[SpineAnimation]
	public string attack1, attack2, def, walk, walk_back, die;
	/// <summary>
	/// Shared origin of all four linecasts. The sightEnd points bound detection, and the sightAtk
	/// points bound attack range.
	/// </summary>
	public Transform sightStart;
	public Transform sightEndLeft;
	public Transform sightEndRight;
	public Transform sightAtkLeft;
	public Transform sightAtkRight;
	/// <summary>
	/// Set by sight linecasts: a character lies on that side within detection range. MoveEnemy10
	/// walks toward it.
	/// </summary>
	public bool stoppedLeft;
	public bool stoppedRight;
	/// <summary>
	/// Set by attack-range linecasts. While either is true, the sight flags stop updating and
	/// walking gives way to idle.
	/// </summary>
	public bool chkAtLeft;
	public bool chkAtRight;
	public GameObject nbHit;
	public GameObject healthEnemy10;
	public BoxCollider2D boxAttack;
	public Transform spawnHit;
	public Slider healthEne10;
	/// <summary>
	/// True while an attack or retreat chosen by DellayAtEne10 is in progress. It blocks walking
	/// and turning until a follow-up coroutine clears it.
	/// </summary>
	public bool checkAt;
	/// <summary>
	/// True while frozen by the ice skill. It suppresses raycasts, walking and new attacks until
	/// DameIce clears it.
	/// </summary>
	public bool checkIce;
	public GameObject skillLeft;
	public GameObject skillRight;
	/// <summary>
	/// Becomes 2 once a FireBall kill has decremented the wave counter, so repeat FireBall kills in
	/// the same life skip that decrement. OnDisable resets it.
	/// </summary>
	public int dieOne = 1;
	public void OnEnable()
	{
		// Max health is the table HP times the spawn level, for example HP 50 at level 3 gives
		// 150.
		healthEne10.maxValue = WaveController.enemys [9].HP * SpawnController._spCtrl.lv;
		healthEne10.value = healthEne10.maxValue;
		// Deactivating a GameObject stops its coroutines, so each enable starts exactly one fresh
		// attack loop.
		StartCoroutine (DellayAtEne10 ());
		StartCoroutine(DellayHeatl ());
		boxAttack.enabled = false;
	}
	public void OnDisable()
	{
		// Clears the pooled object's state so its next activation starts from scratch instead of
		// mid-attack or mid-death.
		allAnimEne.ClearState ();
		healthEnemy10.SetActive (false);
		skillLeft.SetActive (false);
		skillRight.SetActive (false);
		checkAt = false;
		stoppedLeft = false;
		stoppedRight = false;
		chkAtLeft = false;
		chkAtRight = false;
		checkIce = false;
		dieOne = 1;
	}
	public override void Start () {
		base.Start ();
		exp = WaveController.enemys [9].exp;
		_ene10 = this;
		speed = 2;
	}
	IEnumerator DellayHeatl(){
		yield return new WaitForSeconds (2.5f);
		healthEnemy10.SetActive (true);
	}
	/// <summary>
	/// The base update runs first, then this enemy's sensing and movement for the frame.
	/// </summary>
	public override void Update () {
		base.Update ();
		RayCastingE10 ();
	}
	void RayCastingE10(){
		// Refreshes the sight and attack flags before they are read below.
		DellayRaycasE10 ();
		if (stoppedLeft || stoppedRight) {
			if (!chkAtLeft && !chkAtRight && !checkAt) {
				if (allAnimEne.AnimationName != die && allAnimEne.AnimationName != def) {
					// Switches from idle to the walk loop only when not frozen. Other animations,
					// such as attacks, are left alone while the enemy still moves.
					if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName == idleAnimation && !checkIce) {
						allAnimEne.state.SetAnimation (0, walk, true);
					}
					MoveEnemy10 ();
				}
			}
		}
		// Retreat moves opposite to the facing direction. FlipX false faces left, so the enemy
		// moves right, at speed + 1 (3 with speed 2).
		if (allAnimEne.AnimationName == walk_back) {
			if (!allAnimEne.Skeleton.FlipX) {
				transform.Translate (Vector2.right * Time.deltaTime * (speed + 1));
			}
			if (allAnimEne.Skeleton.FlipX) {
				transform.Translate (Vector2.left * Time.deltaTime * (speed + 1));
			}
		}
		if (chkAtLeft && !checkAt) {
			if (allAnimEne.AnimationName != die && allAnimEne.AnimationName != walk_back) {
				allAnimEne.Skeleton.FlipX = false;
			}
		}
		if (chkAtRight && !checkAt) {
			if (allAnimEne.AnimationName != die && allAnimEne.AnimationName != def) {
				allAnimEne.Skeleton.FlipX = true;
			}
		}
		// && binds tighter than ||. The walk loop becomes idle when nothing is in sight, or when a
		// target is in attack range and no attack or freeze is active.
		if (!stoppedLeft && !stoppedRight || (chkAtLeft || chkAtRight) && !checkAt && !checkIce) {
			if (allAnimEne.AnimationName == walk) {
				allAnimEne.state.SetAnimation (0, idleAnimation, true);
			}
		}
	}
	void DellayRaycasE10(){
		// Skipped during the entry animation, retreat and freeze, so the flags keep their last
		// values then.
		if (allAnimEne.AnimationName != adventAnimation && allAnimEne.AnimationName != walk_back&&!checkIce) {
			Debug.DrawLine (sightStart.position, sightAtkLeft.position, Color.red);
			Debug.DrawLine (sightStart.position, sightAtkRight.position, Color.red);
			// Sight lines only refresh while nothing is in attack range, so stoppedLeft/Right stay
			// as they were when the target came close.
			if (!chkAtLeft && !chkAtRight) {
				Debug.DrawLine (sightStart.position, sightEndLeft.position, Color.green);
				Debug.DrawLine (sightStart.position, sightEndRight.position, Color.green);
				// The mask 1 << layer selects only the "Character" layer, so other colliders never
				// trip the casts.
				stoppedLeft = Physics2D.Linecast (sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer ("Character"));
				stoppedRight = Physics2D.Linecast (sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer ("Character"));
			}
			chkAtLeft = Physics2D.Linecast (sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer ("Character"));
			chkAtRight = Physics2D.Linecast (sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer ("Character"));
		}
	}
	IEnumerator DellayAtEne10(){
		// The integer overload of Random.Range excludes the maximum, so the wait is 1 or 2
		// seconds.
		yield return new WaitForSeconds (Random.Range (1, 3));
		if ((chkAtLeft || chkAtRight)&&!checkIce) {
			// An attack is only chosen from idle, so walking, defending, attacking or dying
			// enemies skip this round and retry on the next loop.
			if (allAnimEne.AnimationName == idleAnimation) {
				checkAt = true;
				// Picks from 0–4: attack2 with 40% odds, attack1 with 40% and retreat with 20%.
				switch (Random.Range(0,5)){
				case 0:
				case 1:
					allAnimEne.state.SetAnimation (0, attack2, false); 
					SoundManager._sound.PlayAttack2_Enemy10 ();
					StartCoroutine (DellayBoxAt());
					// Read right after SetAnimation, so this is attack2's length. DellayAnimEne10
					// returns to idle when it ends.
					var time = allAnimEne.AnimationState.GetCurrent (0).Animation.Duration;
					StartCoroutine (DellayAnimEne10 (time));
					break;
				case 2:
				case 3:
					allAnimEne.state.SetAnimation (0, attack1, false); 
					SoundManager._sound.PlayAttack1_Enemy10 ();
					StartCoroutine (SkillAttack1 ());
					break;
				case 4:
					allAnimEne.state.SetAnimation (0, walk_back, true); 
					StartCoroutine (DellayWalk ());
					break;
				}
			}
		}
		// Restarts itself, so decisions repeat every 1–2 seconds for as long as the object stays
		// active.
		StartCoroutine (DellayAtEne10 ());
	}
	IEnumerator DellayAnimEne10(float time){
		yield return new WaitForSeconds (time);
		// Skipped once health is gone, so the die animation and state are not overwritten by idle.
		if (healthEne10.value > 0) {
			if (!checkIce) {
				allAnimEne.state.SetAnimation (0, idleAnimation, true);
			}
			checkAt = false;
			boxAttack.enabled = false;
		}
	}
	IEnumerator SkillAttack1(){
		// The projectile appears 0.53 s into attack1, on the side the enemy faces, stays 1 s, then
		// the enemy returns to idle.
		yield return new WaitForSeconds (0.53f);
		if (!allAnimEne.Skeleton.FlipX) {
			skillLeft.SetActive (true);
		}
		if (allAnimEne.Skeleton.FlipX) {
			skillRight.SetActive (true);
		}
		yield return new WaitForSeconds (1f);
		if (!checkIce) {
			allAnimEne.state.SetAnimation (0, idleAnimation, true);
		}
		checkAt = false;
		boxAttack.enabled = false;
		if (skillLeft.activeSelf) {
			skillLeft.SetActive (false);
		}
		if (skillRight.activeSelf) {
			skillRight.SetActive (false);
		}
	}
	IEnumerator DellayWalk(){
		// Retreat lasts 0.3–0.6 s; the float Range is inclusive at both ends.
		yield return new WaitForSeconds (Random.Range (0.3f, 0.6f));
		if (healthEne10.value > 0) {
			if (!checkIce) {
				allAnimEne.state.SetAnimation (0, idleAnimation, true);
			}
			checkAt = false;
			boxAttack.enabled = false;
		}
	}
	IEnumerator DellayBoxAt(){
		// The melee hitbox turns on 0.6 seconds into attack2. DellayAnimEne10 turns it off when the
		// animation ends.
		yield return new WaitForSeconds (0.6f);
		boxAttack.enabled = true;
	}
	IEnumerator DellaySpineIdle(){
		yield return new WaitForSeconds (Random.Range (0.5f, 0.8f));
		allAnimEne.state.SetAnimation (0, idleAnimation, true);
	}
	void MoveEnemy10(){
		if (!checkIce) {
			if (allAnimEne.AnimationName != die && allAnimEne.AnimationName != def) {
				// Moves only when not level with the player on x. Sight direction sets both facing
				// and travel.
				if (transform.position.x != CharControl._char.transform.position.x) {
					if (stoppedLeft) {
						allAnimEne.Skeleton.FlipX = false;
						transform.Translate (Vector2.left * Time.deltaTime * speed);
					}
				}
				if (transform.position.x != CharControl._char.transform.position.x) {
					if (stoppedRight) {
						allAnimEne.Skeleton.FlipX = true;
						transform.Translate (Vector2.right * Time.deltaTime * speed);
					}
				}
			}
		}
	}
	/// <summary>
	/// Stagger reaction to skill hits. It runs only if not already defending, so repeated hits
	/// don't restart it, and returns to idle after 1 s if still alive.
	/// </summary>
	public void AnimationFall(){
		if (allAnimEne.AnimationName != def) {
			allAnimEne.state.SetAnimation (0, def, true); 
			SoundManager._sound.PlayDef_Enemy10 ();
			StartCoroutine (DellayAnimEne10 (1));
		}
	}
	void OnTriggerEnter2D(Collider2D collision){
		// A dead enemy takes no more hits, so a kill is counted and rewarded once.
		if (healthEne10.value <= 0) return;
		// Contact tags Char1–3 deal base damage with multipliers 1 and 1. Skill tags scale by 2–5
		// times the skill passive, also stagger the enemy, and knock harder. The ice tag freezes
		// instead of dealing damage at once.
		switch (collision.gameObject.tag) {
		case "Char1":
			AddDame (1, 1);
			Effect ();
			if (healthEne10.value > 0) {
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					// Knockback pushes away from the target's side. The step scales with frame
					// time, for example 22 × 0.0167 ≈ 0.37 units at 60 fps.
					transform.Translate (Vector2.right * Time.deltaTime * 22);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 22);
				}
			} else {
				// On a kill, the character gets this enemy's exp, the remaining count drops by one
				// and the counter text is redrawn as remaining/total for the current wave.
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "Char2":
			AddDame (1, 1);
			EffectChar2();
			if (healthEne10.value > 0) {
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 22);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 22);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "Char3":
			AddDame (1, 1);
			EffectChar2();
			if (healthEne10.value > 0) {
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 22);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 22);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "boxSkill1Char2":
			// The freeze starts at once, and its damage lands after DameIce's one-second wait.
			checkIce = true;
			StartCoroutine (DameIce ());
			break;
		case "FireBall":
			AddDame (5, GameControler._gc.addDameSkillPassive);
			Effect();
			if (healthEne10.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 30);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 30);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos[DataString.currentChar].exp += exp;
				if(dieOne==1){
					dieOne = 2;
					SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				}
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "boxKill2":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			Effect();
			if (healthEne10.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 45);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 45);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "boxKill2Char2":
			AddDame (2, GameControler._gc.addDameSkillPassive);
			EffectChar2();
			if (healthEne10.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 22);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 22);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "EfSkill3Left":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			Effect();
			if (healthEne10.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 45);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 45);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "EfSkill3Right":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			Effect();
			if (healthEne10.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 45);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 45);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "EfSkill1_Char3":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			EffectChar3 ();
			if (healthEne10.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 45);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 45);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "boxKill2Char3":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			EffectChar3();
			if (healthEne10.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 45);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 45);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		case "boxKill3_char3":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			EffectChar3();
			if (healthEne10.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 45);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 45);
				}
			} else {
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
			break;
		}
	}
	public void RanDomDie(){
		// Zero velocity and gravity keep the body still once its collider is off, so it doesn't
		// fall during the death animation.
		rid2d.velocity = Vector2.zero;
		rid2d.gravityScale = 0;
		boxEne.enabled = false;
		boxAttack.enabled=false;
		allAnimEne.state.SetAnimation (0, die, false);
		SoundManager._sound.PlayDie_Enemy10 ();
		StartCoroutine (FalseObject());
	}
	IEnumerator FalseObject(){
		healthEnemy10.SetActive (false);
		// Waits for the die animation's length, which was set just before, then deactivates the
		// object, and that runs OnDisable.
		var timer = allAnimEne.AnimationState.GetCurrent (0).Animation.Duration;
		yield return new WaitForSeconds (timer);
		gameObject.SetActive (false);
	}
	IEnumerator DameIce(){
		// A non-looping idle freezes the pose while the pooled ice effect plays at the enemy's
		// position.
		allAnimEne.state.SetAnimation (0, idleAnimation, false);
		var effIce = ObjectPooler.sharedInstance.GetPooledObject ("ice_skill_area");
		effIce.transform.position = transform.position;
		effIce.SetActive (true);
		yield return new WaitForSeconds (1);
		// Stops if another hit killed the enemy during the wait, so the kill is not rewarded
		// twice.
		if (healthEne10.value <= 0) yield break;
		AddDame (4, GameControler._gc.addDameSkillPassive);
		EffectChar2 ();
		if (healthEne10.value > 0) {
			AnimationFall ();
			StartCoroutine (FlashRoutine ());
			if (chkAtLeft) {
				transform.Translate (Vector2.right * Time.deltaTime * 45);
			}
			if (chkAtRight) {
				transform.Translate (Vector2.left * Time.deltaTime * 45);
			}
			// Only a surviving enemy thaws here. A kill leaves the flag set until OnDisable.
			checkIce = false;
		} else {
			EndRoutine ();
			WaveController.charinfos [DataString.currentChar].exp += exp;
			SpawnEnemyCtrl.sec.currentNumberEnemy -= 1;
			SpawnEnemyCtrl.sec.txtNumberEnemy.text = "" + SpawnEnemyCtrl.sec.currentNumberEnemy + "/" + WaveController.missions [SpawnEnemyCtrl.sec.mission].waves [SpawnEnemyCtrl.sec.currentWave].totalkill;
			RanDomDie ();
		}
	}
	void AppearText(){
		// Checked before AddDame subtracts this hit, so the killing blow still shows a number.
		if(healthEne10.value>0){
			nbHit = ObjectPooler.sharedInstance.GetPooledObject ("NumBerHit");
			// The integer ranges give an x offset of -1 or 0 and a y offset of 0 or 1.
			nbHit.transform.position = new Vector3 (spawnHit.transform.position.x + Random.Range (-1, 1), spawnHit.transform.position.y + Random.Range (0, 2), nbHit.transform.position.z);
			nbHit.SetActive(true);
		}
	}
	void AppearTextCrit(){
		if(healthEne10.value>0){
			var nbCrHitObj = ObjectPooler.sharedInstance.GetPooledObject ("NumBerCritHit");
			nbCrHitObj.transform.position = new Vector3 (spawnHit.transform.position.x + Random.Range (-1, 1), spawnHit.transform.position.y + Random.Range (0, 2), nbCrHitObj.transform.position.z);
			nbCrHitObj.SetActive(true);
		}
	}
	/// <summary>
	/// Damage is (character damage + 80% of the first selected item's damage, truncated) times the
	/// two arguments and the global buffs. It is stored in the shared dameChar before being
	/// applied.
	/// </summary>
	void AddDame(float dameSpecial,float dameSkillPassive){
		AddSound ();
		// Values 0–99, with a crit when ≤ critRate, so a critRate of 10 gives 11 of 100 outcomes.
		var ranCrit = Random.Range (0, 100);
		MutilKill._mtk.Combo ();
		if (ranCrit <= CharControl._char.critRate) {
			CharControl._char.dameChar = (WaveController.charinfos [DataString.currentChar].damage + (int)WaveController.liecs [DataString.currentChar].itemSelectedChar [0].damage * 80 / 100) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
			// A crit adds critHit percent, for example 100 damage with critHit 50 becomes 150.
			CharControl._char.dameChar = CharControl._char.dameChar + ((CharControl._char.dameChar * CharControl._char.critHit) / 100);
			AppearTextCrit ();
			healthEne10.value -= CharControl._char.dameChar;
			if (GameControler._gc.chkAddHpPssive) {
				// With the lifesteal passive on, the player heals by damage times addHpPssive.
				CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
			}
		} else {
			CharControl._char.dameChar = (WaveController.charinfos [DataString.currentChar].damage + (int)WaveController.liecs [DataString.currentChar].itemSelectedChar [0].damage * 80 / 100) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
			AppearText ();
			healthEne10.value -= CharControl._char.dameChar;
			if (GameControler._gc.chkAddHpPssive) {
				CharControl._char.currentHealth += CharControl._char.dameChar * GameControler._gc.addHpPssive;
			}
		}
	}
}
