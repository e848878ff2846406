/*
 * Controls one pooled enemy that patrols by line casts, attacks or dodges on a timer, and takes
 * damage from the player's attacks and skills. Each frame, far line casts toward the Character
 * layer start a walk toward a seen target, and near casts make it face the target and stop. A
 * coroutine that restarts itself every two seconds chooses an attack or a short dodge. The flags
 * checkAt, checkIce and chkAI block walking, ray updates and animation swaps while the enemy
 * attacks, is frozen or dodges. Trigger hits go through AddDame, push the enemy away from the
 * attack side, and at zero health award exp, update the wave counter and play the death clip
 * before the object is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class Enemy8 : EnemyController
{
	
	/// <summary>
	/// Assigned in Start. With several Enemy8 objects, it refers to whichever ran Start last.
	/// </summary>
	public static Enemy8 _ene8;
	/// <summary>
	/// sightStart is the origin of every cast. The sightEnd points feed stoppedLeft and
	/// stoppedRight, which start walking. The closer sightAtk points feed chkAtLeft and chkAtRight,
	/// which mean the target is in attack range.
	/// </summary>
	public Transform sightStart,sightEndLeft,sightEndRight,sightAtkLeft,sightAtkRight;
	public bool stoppedLeft,stoppedRight,chkAtLeft,chkAtRight;
	public GameObject nbHit,healthEnemy8,boxAttack;
	public Transform spawnHit;
	public Slider healthEne8;
	/// <summary>
	/// checkAt is true from the start of an attack or dodge until it ends. checkIce is true while
	/// frozen. chkAI is true for the 0.6-second dodge.
	/// </summary>
	public bool checkAt,checkIce,chkAI;
	/// <summary>
	/// Set to 1 for a dodge to the right and 2 for a dodge to the left, by CheckVector2.
	/// </summary>
	public int numberAI;
	[SpineAnimation]
	public string attack,fly,die;
	Spine.Skeleton skeleton;
	/// <summary>
	/// Read only in the FireBall kill branch, and reset to 1 in OnDisable so a reused object counts
	/// again.
	/// </summary>
	public int dieOne=1;
	public void OnEnable()
	{
		SoundManager._sound.PlayEnemy6_appear();
		// Max health is the HP of enemys[5] times the spawn level. For example, HP 100 at level 3
		// gives a 300-point bar.
		healthEne8.maxValue=WaveController.enemys[5].HP * SpawnController._spCtrl.lv;
		healthEne8.value=healthEne8.maxValue;
		// Unity stops coroutines when the object is deactivated, so each activation starts one
		// attack loop and one delayed bar reveal.
		StartCoroutine(DellayAtEne8());
		StartCoroutine(DellayHeatl());
		boxAttack.SetActive(false);
	}
	public void OnDisable()
	{
		// Flags and animation state are cleared here so an object taken again from the pool does
		// not resume a stale attack, freeze or dodge.
		allAnimEne.ClearState();
		checkAt=false;
		stoppedLeft=false;
		stoppedRight=false;
		chkAtLeft=false;
		chkAtRight=false;
		checkIce=false;
		chkAI=false;
		dieOne=1;
	}
	public override void Start()
	{
		// Exp is read before base.Start runs. The speed below is assigned after it.
		exp=WaveController.enemys[5].exp;
		base.Start();
		_ene8=this;
		speed=3.5f;
	}
	IEnumerator DellayHeatl()
	{
		yield return new WaitForSeconds(2);
		healthEnemy8.SetActive(true);
	}
	public override void Update()
	{
		base.Update();
		// Runs after the base update every frame, so ray flags and movement refresh once per
		// frame.
		RayCastingE8();
	}
	void RayCastingE8()
	{
		// Rays are refreshed first so every check below uses this frame's results.
		DellayRaycasE8();
		// The enemy walks only when a far ray hits, no near ray hits, it is not attacking and not
		// dying. Idle is swapped to fly only when the current clip is idle.
		if((stoppedLeft ||stoppedRight))
		{
			if(!chkAtLeft && !chkAtRight && !checkAt && allAnimEne.AnimationName!= die)
			{
				if(allAnimEne.AnimationName!= adventAnimation && allAnimEne.AnimationName== idleAnimation && !checkIce)
				{
					allAnimEne.state.SetAnimation(0,fly,true);
				}
				MoveEnemy8();
			}
		}
		// Dodge movement runs on its own here, whatever the rays report, until FalseAI clears
		// chkAI.
		if(chkAI && allAnimEne.AnimationName!= die)
		{
			if(allAnimEne.AnimationName== idleAnimation)
			{
				allAnimEne.state.SetAnimation(0,fly,true);

			}
			MoveEnemy8();

		}
		 // FlipX false means facing left, matching MoveEnemy8, so a target in the left attack ray
		 // turns the enemy left.
		 if(chkAtLeft && !checkAt && !chkAI && allAnimEne.AnimationName!= die)
		{
			allAnimEne.Skeleton.FlipX=false;
		}
		if(chkAtRight && !checkAt && !chkAI&& allAnimEne.AnimationName!= die)
		{
			allAnimEne.Skeleton.FlipX=true;
		}
		// Fly falls back to idle when nothing is in sight, or when the target is in attack range
		// and the enemy is free. Only the fly clip is replaced, so attack and die clips are left
		// alone.
		if((!stoppedLeft && !stoppedRight )|| ((chkAtLeft || chkAtRight)&& (!checkAt && !checkIce && !chkAI)))
		{
			if(allAnimEne.AnimationName== fly)
			{
				allAnimEne.state.SetAnimation(0,idleAnimation,true);
			}
			
		}
	}
	/// <summary>
	/// No rays are cast during the advent clip, a freeze, a dodge or death, so the flags keep their
	/// last values. The far rays update only while no near ray hits, so stoppedLeft and
	/// stoppedRight keep their values once the target is in range.
	/// </summary>
	void DellayRaycasE8()
	{
		if(allAnimEne.AnimationName!= adventAnimation && !checkIce && !chkAI  && allAnimEne.AnimationName!= die)
		{
			Debug.DrawLine(sightStart.position,sightAtkLeft.position,Color.red);
			Debug.DrawLine(sightStart.position,sightAtkRight.position,Color.red);
			if(!chkAtLeft && !chkAtRight)
			{
				Debug.DrawLine(sightStart.position,sightEndLeft.position,Color.green);
				Debug.DrawLine(sightStart.position,sightEndRight.position,Color.green);
				stoppedLeft=Physics2D.Linecast(sightStart.position,sightEndLeft.position,1<<LayerMask.NameToLayer("Character"));
				stoppedRight=Physics2D.Linecast(sightStart.position,sightEndRight.position,1<<LayerMask.NameToLayer("Character"));
			}
			chkAtLeft=Physics2D.Linecast(sightStart.position,sightAtkLeft.position,1<<LayerMask.NameToLayer("Character"));
			chkAtRight=Physics2D.Linecast(sightStart.position,sightAtkRight.position,1<<LayerMask.NameToLayer("Character"));
		}
	}
	IEnumerator DellayAtEne8()
	{
		// Decisions are made only at these two-second ticks, and only from the idle clip, so an
		// enemy that is flying or mid-attack waits for a later tick.
		yield return new WaitForSeconds(2);
		// A target in either attack ray starts an attack or dodge, but not while frozen or
		// dodging.
		if((chkAtLeft || chkAtRight) && !checkIce && !chkAI)
		{
			if(allAnimEne.AnimationName== idleAnimation)
			{
				checkAt=true;
					// The integer Random.Range excludes its maximum, so it gives 0, 1 or 2. That
					// makes two chances in three to attack and one in three to dodge.
					switch(Random.Range(0,3))
					{
							case 0:
							case 1:
								allAnimEne.state.SetAnimation(0,attack,false);
								boxAttack.SetActive(true);
								
								// The integer Random.Range(-1,1) gives only -1 or 0, and the step
								// is capped at 0.25. The enemy therefore shifts 0.25 units left or
								// stays in place.
								transform.position=Vector3.MoveTowards(transform.position,new Vector3(transform.position.x+Random.Range(-1,1),transform.position.y,transform.position.z),0.25f);
								// Reads the duration of the attack clip just set, so
								// DellayAnimEne8 ends the attack as that clip finishes.
								float timerAt=allAnimEne.AnimationState.GetCurrent(0).Animation.Duration;
								StartCoroutine(DellayAnimEne8(timerAt));
							break;
							case 2:
								// The direction is picked from the current facing before chkAI
								// turns on. checkAt stays true until FalseAI clears it.
								CheckVector2();
								chkAI=true;
							break;
					}


		}
		}
		StartCoroutine(DellayAtEne8());
	}
	/// <summary>
	/// After the attack clip, idle is restored only if the enemy is alive and not frozen or
	/// dodging. Leaving a dead enemy in its die clip keeps the death sequence intact.
	/// </summary>
	IEnumerator DellayAnimEne8(float time)
	{
		yield return new WaitForSeconds(time);
		if(healthEne8.value >0)
		{
			if(!checkIce && !chkAI)
			{
				allAnimEne.state.SetAnimation(0,idleAnimation,true);
			}
			checkAt=false;
			boxAttack.SetActive(false);
		}
	}
	/// <summary>
	/// If both far rays hit, both translations run with equal size and cancel out, leaving FlipX
	/// true.
	/// </summary>
	void MoveEnemy8()
	{
		if(!checkIce && !chkAI && allAnimEne.AnimationName!= die)
		{
			if( transform.position.x != CharControl._char.transform.position.x && stoppedLeft)
			{
				allAnimEne.Skeleton.FlipX=false;
				transform.Translate(Vector2.left* Time.deltaTime* speed);

			}
			if( transform.position.x != CharControl._char.transform.position.x && stoppedRight)
			{
				allAnimEne.Skeleton.FlipX=true;
				transform.Translate(Vector2.right* Time.deltaTime* speed);

			}
		}
		// Dodge movement ignores the rays. At speed 3.5 over 0.6 seconds it covers about 2.1
		// units.
		if(chkAI && allAnimEne.AnimationName!= die)
		{
			if(numberAI==1)
			{
				allAnimEne.skeleton.FlipX=true;
				transform.Translate(Vector2.right * Time.deltaTime * speed);
			}
			if(numberAI==2)
			{
				allAnimEne.skeleton.FlipX=false;
				transform.Translate(Vector2.left * Time.deltaTime * speed);
			}

		}
	}
	/// <summary>
	/// The dodge goes away from the side the enemy faces. Facing left (FlipX false) gives numberAI
	/// 1, a move to the right.
	/// </summary>
	public void CheckVector2()
	{
		if(!allAnimEne.skeleton.FlipX)
		{
			numberAI=1;
		}
		if(allAnimEne.skeleton.FlipX)
		{
			numberAI=2;
		}
		StartCoroutine(FalseAI());
		
	}
	/// <summary>
	/// Clears both flags, which ends the dodge and lets the next two-second tick attack again.
	/// </summary>
	IEnumerator FalseAI()
	{
		yield return new WaitForSeconds(0.6f);
		chkAI=false;
		checkAt=false;
	}
	public void InEffDie()
    {
        
        // Places a pooled death effect at the enemy's position and shows it.
        GameObject effdie = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy5Die");
        effdie.transform.position = transform.position;
        effdie.SetActive(true);
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
		// Hits are ignored once the die clip plays, so a dying enemy is not counted twice by later
		// triggers.
		if(allAnimEne.AnimationName!= die)
		{
			switch(collision.gameObject.tag)
			{
			case "Char1":
				// Basic attacks use multipliers 1 and 1. Skill tags further down use larger first
				// multipliers plus the passive skill bonus.
				AddDame(1,1);
				Effect();
				if(healthEne8.value >0)
				{
					
					StartCoroutine(FlashRoutine());

					if(chkAtLeft)
					{
						// Knockback is scaled by frame time. At 60 fps, a factor of 22 moves about
						// 0.37 units away from the attacking side.
						transform.Translate(Vector2.right*Time.deltaTime*22);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*22);
					}
				}
				else 
				{
					// The kill order is: stop routines, add exp to the current character, drop the
					// remaining-enemy count, redraw the count over the wave's total kills, then
					// start the death sequence.
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}
			break;
			case "Char2":
				AddDame(1,1);
				EffectChar2();
				if(healthEne8.value >0)
				{
					StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*22);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*22);
					}
					
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}
			break;
			case "Char3":
				AddDame(1,1);
				EffectChar2();
				if(healthEne8.value >0)
				{
					StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*22);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*22);
					}
					
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}
			break;
			case "boxSkill1Char2":
				// Freezing sets checkIce, which stops walking and ray updates. DameIce then deals
				// the delayed damage.
				checkIce=true;
				StartCoroutine(DameIce());
			break;
			case "FireBall":
				AddDame(5,GameControler._gc.addDameSkillPassive);
				Effect();
				if(healthEne8.value >0)
				{
				StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*30);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*30);
					}
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
						// In this branch the counter drops only while dieOne is 1. It becomes 2
						// until OnDisable resets it.
						if(dieOne == 1)
						{	
							dieOne = 2;
							SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
						}
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}

			break;
			case "boxKill2":
				AddDame(4,GameControler._gc.addDameSkillPassive);
				Effect();
				if(healthEne8.value >0)
				{
					StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*45);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*45);
					}
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}
			break;
			case "boxKill2Char2":
				AddDame(2,GameControler._gc.addDameSkillPassive);
				EffectChar2();
				if(healthEne8.value >0)
				{
					StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*22);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*22);
					}
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}
			break;
			case "EfSkill3Left":
				AddDame(4,GameControler._gc.addDameSkillPassive);
				Effect();
				if(healthEne8.value >0)
				{
				StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*45);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*45);
					}
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}

			break;
			case "EfSkill3Right":
				AddDame(4,GameControler._gc.addDameSkillPassive);
				Effect();
				if(healthEne8.value >0)
				{
					StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*45);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*45);
					}
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}
			break;
			case "EfSkill1_Char3":
				AddDame(4,GameControler._gc.addDameSkillPassive);
				EffectChar3();
								if(healthEne8.value >0)
				{
					StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*45);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*45);
					}
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}
			break;
			case "boxKill2Char3":
				AddDame(4,GameControler._gc.addDameSkillPassive);
				EffectChar3();
				if(healthEne8.value >0)
				{
					StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*45);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*45);
					}
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}
			break;
			case "boxKill3_char3":
				AddDame(4,GameControler._gc.addDameSkillPassive);
				EffectChar3();
				if(healthEne8.value >0)
				{
				StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*45);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*45);
					}
				}
				else
				{
					EndRoutine();
					WaveController.charinfos[DataString.currentChar].exp+=exp;
					SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
					SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
					RanDomDie();
				}
			break;
			}
			

		
		}
	}

	/// <summary>
	/// Zeroing velocity and setting gravity to 1 lets the body fall while the non-looping die clip
	/// plays. The attack box is turned off so a dying enemy cannot hit.
	/// </summary>
	public void RanDomDie()
	{
		rid2d.velocity = Vector2.zero;
		rid2d.gravityScale=1;
		boxAttack.SetActive(false);
		allAnimEne.state.SetAnimation(0,die,false);
		StartCoroutine(FalseObject());
	}
	/// <summary>
	/// The health bar hides at once. The object is deactivated after the die clip's duration, which
	/// runs OnDisable and readies it for reuse.
	/// </summary>
	IEnumerator FalseObject()
	{
		healthEnemy8.SetActive(false);
		float timer=allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
		yield return new WaitForSeconds(timer);
		gameObject.SetActive(false);
	}
	IEnumerator DameIce()
	{
		// A dead enemy is not frozen. One that dies during the one-second wait was counted by the
		// hit that killed it, so the frozen damage is skipped after the wait.
		if(allAnimEne.AnimationName!= die)
		{
		// Switches to non-looping idle and shows a pooled ice effect at the enemy for the
		// one-second freeze.
		allAnimEne.state.SetAnimation(0,idleAnimation,false);
		GameObject effIce=ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
		effIce.transform.position = transform.position;
		effIce.SetActive(true);
		yield return new WaitForSeconds(1);
		if (healthEne8.value <= 0) yield break;
		AddDame(4,GameControler._gc.addDameSkillPassive);
		EffectChar2();
			if(healthEne8.value >0)
			{
					StartCoroutine(FlashRoutine());
					if(chkAtLeft)
					{
						transform.Translate(Vector2.right*Time.deltaTime*45);
					}
					if(chkAtRight)
					{
						transform.Translate(Vector2.left*Time.deltaTime*45);
					}
				// checkIce is cleared only when the enemy survives, which lets it move and cast
				// rays again.
				checkIce=false;
			}
			else
			{
				EndRoutine();
				WaveController.charinfos[DataString.currentChar].exp+=exp;
				SpawnEnemyCtrl.sec.currentNumberEnemy-=1;
				SpawnEnemyCtrl.sec.txtNumberEnemy.text=""+SpawnEnemyCtrl.sec.currentNumberEnemy +"/"+ WaveController.missions[SpawnEnemyCtrl.sec.mission].waves[SpawnEnemyCtrl.sec.currentWave].totalkill;
				RanDomDie();
			}
		}
	}
	void AppearText()
	{
		// Called before health is reduced, so this checks health from before the current hit.
		// Integer ranges give an x offset of -1 or 0 and a y offset of 0 or 1.
		if(healthEne8.value >0)
		{
			nbHit=ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
			nbHit.transform.position=new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1),spawnHit.transform.position.y+ Random.Range(0, 2),nbHit.transform.position.z);
			nbHit.SetActive(true);
		}
	}
	void AppearTextCrit()
	{
		if(healthEne8.value >0)
		{
			GameObject nbHitCrit=ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
			nbHitCrit.transform.position=new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1),spawnHit.transform.position.y+ Random.Range(0, 2),nbHitCrit.transform.position.z);
			nbHitCrit.SetActive(true);
		}
	}
	/// <summary>
	/// Damage is the character's base damage plus 80 percent of item damage, using integer math.
	/// For example, item damage 5 gives 400/100 = 4, so base 10 becomes 14. That sum is multiplied
	/// by dameSpecial, dameSkillPassive and the character's buff factors.
	/// </summary>
	void AddDame(float dameSpecial,float dameSkillPassive)
	{
		AddSound();
		int ranCrit=Random.Range(0,100);
		MutilKill._mtk.Combo();
				// ranCrit runs from 0 to 99, so a crit happens on critRate + 1 of 100 rolls. A
				// critRate of 10 crits 11 times in 100.
				if(ranCrit <= CharControl._char.critRate)
				{
					CharControl._char.dameChar=(WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage*80/100)*dameSpecial*dameSkillPassive*GameControler._gc.addDamePassive*CharControl._char.dameinvisible * CharControl._char.damebuff_Char*CharControl._char.creaseDameItemSp;
					// A crit adds critHit percent of the damage. With critHit 50, 14 becomes 21.
					CharControl._char.dameChar+= CharControl._char.dameChar/100 * CharControl._char.critHit;
					AppearTextCrit();
					healthEne8.value-=CharControl._char.dameChar;
					if(GameControler._gc.chkAddHpPssive)
					{
						// When the passive is active, the character heals by the damage dealt
						// times addHpPssive.
						CharControl._char.currentHealth+= CharControl._char.dameChar *GameControler._gc.addHpPssive;
					}
				
				}
				else 
				{
					CharControl._char.dameChar=(WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage*80/100)*dameSpecial*dameSkillPassive*GameControler._gc.addDamePassive * CharControl._char.dameinvisible *  CharControl._char.damebuff_Char*CharControl._char.creaseDameItemSp;
					AppearText();
					healthEne8.value-=CharControl._char.dameChar;
					if(GameControler._gc.chkAddHpPssive)
					{
						CharControl._char.currentHealth+= CharControl._char.dameChar*GameControler._gc.addHpPssive;
					}
				}

	}


}
