/*
 * Provides the behaviour shared by enemies: appear sequences, a clamp keeping x within -15 and 15,
 * a white hit flash, a death counter, pooled hit effects and hit sounds. During an appear sequence
 * the collider and gravity stay off until the advent animation ends. Start must run before
 * FlashRoutine or EndRoutine, because it caches the renderer and creates the property block they
 * write to. In menu mode 3, the appear sequences run only while the boss health slider is above
 * zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class EnemyController : MonoBehaviour {
    /// <summary>
    /// Set in Start to the most recently started enemy.
    /// </summary>
    public static EnemyController _enemy;
    public SkeletonAnimation allAnimEne;
    public Rigidbody2D rid2d;
    public BoxCollider2D boxEne;
    /// <summary>
    /// Duration of the advent animation, passed to the delay coroutines.
    /// </summary>
    float time;
    public float speed;
    public bool chkText=false;
    public float exp;
    public int levelEnemy;
    public Spine.TrackEntry t;
    [SpineAnimation]
    public string adventAnimation;
    [SpineAnimation]
    public string idleAnimation;
    private MeshRenderer meshRenderer;
    private MaterialPropertyBlock block;
    int fillAlpha;
    int fillColor;
    int flipAngle;
    /// <summary>
    /// Appear sequence with a pooled appear effect. The body has no gravity and cannot be hit while
    /// the advent animation plays once, and then DellayAnim restores idle, the collider and
    /// gravity. The two conditions exclude each other by mode, so at most one block runs. In mode 3
    /// with the boss health at zero, nothing happens.
    /// </summary>
    public void BeginUp()
    {
        if(MenuController.mode!=3&&allAnimEne!=null)
        {
            AppearEnemy();
            rid2d.gravityScale =0;
            boxEne.enabled=false;           
            allAnimEne.state.SetAnimation(0,adventAnimation,false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnim(time));
        }
        if(GameControler._gc.healthBoss.value>0&&MenuController.mode==3&&allAnimEne!=null)
        {
            AppearEnemy();
            rid2d.gravityScale =0;
            boxEne.enabled=false;           
            allAnimEne.state.SetAnimation(0,adventAnimation,false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnim(time));
        }
    }
    /// <summary>
    /// Same sequence as BeginUp, but without the appear effect.
    /// </summary>
    public void BeginDown()
    {
        if(MenuController.mode!=3&&allAnimEne!=null)
        {
            rid2d.gravityScale =0;
            boxEne.enabled=false;           
            allAnimEne.state.SetAnimation(0,adventAnimation,false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnim(time));
        }
        if(GameControler._gc.healthBoss.value>0&&MenuController.mode==3&&allAnimEne!=null)
        {
            rid2d.gravityScale =0;
            boxEne.enabled=false;           
            allAnimEne.state.SetAnimation(0,adventAnimation,false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnim(time));
        }
    }
    /// <summary>
    /// Like BeginDown, except that DellayAnimEnemyFly leaves gravity at zero, so the enemy stays
    /// airborne after appearing.
    /// </summary>
    public void BeginEnemyFly()
    {
        if(MenuController.mode!=3&&allAnimEne!=null)
        {
            rid2d.gravityScale =0;
            boxEne.enabled=false;           
            allAnimEne.state.SetAnimation(0,adventAnimation,false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEnemyFly(time));
        }
        if(GameControler._gc.healthBoss.value>0&&MenuController.mode==3&&allAnimEne!=null)
        {
            rid2d.gravityScale =0;
            boxEne.enabled=false;           
            allAnimEne.state.SetAnimation(0,adventAnimation,false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.duration;
            StartCoroutine(DellayAnimEnemyFly(time));
        }
    }

    public void AppearEnemy()
    {
        GameObject nb = ObjectPooler.sharedInstance.GetPooledObject("EfAppearEnemy");
        // The effect is placed 0.3 units above the enemy.
        nb.transform.position = new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z);
        nb.SetActive(true);
    }
    public virtual void Start () {
        _enemy = this;
        meshRenderer = allAnimEne.GetComponent<MeshRenderer>();
        // FlashRoutine and EndRoutine set per-renderer shader values through this block instead of
        // changing the material.
        block = new MaterialPropertyBlock();
	}
	
    public virtual void Update () {
        // Clamps x into -15 to 15 each frame. For example, x 17.2 becomes 15, while y and z are
        // kept.
        if(transform.position.x>15)
        {
            transform.position = new Vector3(15,transform.position.y,transform.position.z);
        }
        if(transform.position.x<-15)
        {
           transform.position = new Vector3(-15,transform.position.y,transform.position.z); 
        }
	}
    IEnumerator DellayAnim(float timer)
    {
        // Boss health is checked before the wait. If it is already zero in mode 3, the enemy keeps
        // gravity 0 and a disabled collider.
        if(GameControler._gc.healthBoss.value>0&&MenuController.mode==3)
        {
            yield return new WaitForSeconds(timer);
            allAnimEne.state.SetAnimation(0,idleAnimation,true);
            boxEne.enabled=true;
            rid2d.gravityScale =1;
        }
        if(MenuController.mode!=3)
        {
            yield return new WaitForSeconds(timer);
            allAnimEne.state.SetAnimation(0,idleAnimation,true);
            boxEne.enabled=true;
            rid2d.gravityScale =1;
        }
        
    }
    IEnumerator DellayAnimEnemyFly(float timer)
    {
        if(GameControler._gc.healthBoss.value>0&&MenuController.mode==3)
        {
            yield return new WaitForSeconds(timer);
            allAnimEne.state.SetAnimation(0,idleAnimation,true);
            boxEne.enabled=true;
        }
        if(MenuController.mode!=3)
        {
            yield return new WaitForSeconds(timer);
            allAnimEne.state.SetAnimation(0,idleAnimation,true);
            boxEne.enabled=true;
        }
    }
    public IEnumerator FlashRoutine()
    {
        // The property IDs are looked up on each call and stored, and EndRoutine reuses the stored
        // fillAlpha.
        fillAlpha = Shader.PropertyToID("_FillAlpha");
        fillColor = Shader.PropertyToID("_FillColor");
        // Two flashes, each with a full white fill for 0.06 seconds, then one frame, then the fill
        // off for one frame. That comes to about 0.12 seconds plus four frames in all.
        for (int i = 0; i < 2; i++)
        {
            block.SetFloat(fillAlpha, 1f);
            block.SetColor(fillColor, Color.white);
            meshRenderer.SetPropertyBlock(block);
            yield return new WaitForSeconds(0.06f);
            block.SetColor(fillColor,Color.white);
            meshRenderer.SetPropertyBlock(block);
            yield return null;
            block.SetFloat(fillAlpha, 0f);
            meshRenderer.SetPropertyBlock(block);
            yield return null;
        }
    }
    public void EndRoutine()
    {    
        // Turns the fill off in case death interrupts a flash, then adds one to the game's enemy
        // counter. Enemy9 calls this once per death.
        block.SetFloat(fillAlpha, 0f);
        meshRenderer.SetPropertyBlock(block);
        GameControler._gc.currentEnemy ++;
    }
    public void Effect()
    {
        // The explosion is offset 1 to 1.5 units to the side chosen by chkFace, with its rotation
        // mirrored to match. It is raised 1.2 to 2 units, and z is fixed at -6.
        if(CharAnimCtrl.ca.chkFace==false)
        {
            GameObject mt = ObjectPooler.sharedInstance.GetPooledObject("EffectExplosive");
            mt.transform.position = new Vector3(transform.position.x + UnityEngine.Random.Range(1f,1.5f), transform.position.y + UnityEngine.Random.Range(1.2f,2f), -6);
            mt.transform.rotation = Quaternion.Euler(0, 180, 0);
            mt.SetActive(true);
        }
        if(CharAnimCtrl.ca.chkFace==true)
        {
            GameObject mtA = ObjectPooler.sharedInstance.GetPooledObject("EffectExplosive");
            mtA.transform.position = new Vector3(transform.position.x - UnityEngine.Random.Range(1f,1.5f), transform.position.y + UnityEngine.Random.Range(1.2f,2f), -6);
            mtA.transform.rotation = Quaternion.Euler(0, 0, 0);
            mtA.SetActive(true);
        }       
    }
    public void EffectChar2()
    {
        // The integer Random.Range(0,2) returns 0 or 1, so the effect is randomly mirrored by 0 or
        // 180 degrees about Y.
        switch(UnityEngine.Random.Range(0,2))
        {
            case 0:
                flipAngle = 0;
            break;
            case 1:
                flipAngle = 180;
            break;
        }
        // The effect is offset 0 to 1 unit to the side chosen by chkFace and 1 to 1.6 units up.
        if(CharAnimCtrl.ca.chkFace==false)
        {
            GameObject mt = ObjectPooler.sharedInstance.GetPooledObject("ExplosionChar2");
            mt.transform.position = new Vector3(transform.position.x + UnityEngine.Random.Range(0f,1f), transform.position.y + UnityEngine.Random.Range(1f,1.6f), -6);
            mt.transform.rotation = Quaternion.Euler(0, flipAngle, 0);
            mt.SetActive(true);
        }
        if(CharAnimCtrl.ca.chkFace==true)
        {
            GameObject mtA = ObjectPooler.sharedInstance.GetPooledObject("ExplosionChar2");
            mtA.transform.position = new Vector3(transform.position.x - UnityEngine.Random.Range(0f,1f), transform.position.y + UnityEngine.Random.Range(1f,1.6f), -6);
            mtA.transform.rotation = Quaternion.Euler(0, flipAngle, 0);
            mtA.SetActive(true);
        }
    }
    /// <summary>
    /// Same placement and random mirroring as EffectChar2, using the ExplosionChar3 pool entry.
    /// </summary>
    public void EffectChar3()
    {
        switch(UnityEngine.Random.Range(0,2))
        {
            case 0:
                flipAngle = 0;
            break;
            case 1:
                flipAngle = 180;
            break;
        }
        if(CharAnimCtrl.ca.chkFace==false)
        {
            GameObject mt = ObjectPooler.sharedInstance.GetPooledObject("ExplosionChar3");
            mt.transform.position = new Vector3(transform.position.x + UnityEngine.Random.Range(0f,1f), transform.position.y + UnityEngine.Random.Range(1f,1.6f), -6);
            mt.transform.rotation = Quaternion.Euler(0, flipAngle, 0);
            mt.SetActive(true);
        }
        if(CharAnimCtrl.ca.chkFace==true)
        {
            GameObject mtA = ObjectPooler.sharedInstance.GetPooledObject("ExplosionChar3");
            mtA.transform.position = new Vector3(transform.position.x - UnityEngine.Random.Range(0f,1f), transform.position.y + UnityEngine.Random.Range(1f,1.6f), -6);
            mtA.transform.rotation = Quaternion.Euler(0, flipAngle, 0);
            mtA.SetActive(true);
        } 
    }
    //add up sound 
    public void AddSound()
    {
        // typeChar values other than 1, 2 and 3 play no sound.
        if (CharControl._char.typeChar == 1)
        {
            SoundManager._sound.PlayHit_Character1();
        }
        if (CharControl._char.typeChar == 2)
        {
            SoundManager._sound.PlayHit_Character2();
        }
        if (CharControl._char.typeChar == 3)
        {
            SoundManager._sound.PlayHit_Character3();
        }
    }
}
