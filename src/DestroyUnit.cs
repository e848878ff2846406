/*
 * When enabled, waits for the length of the Animator's current layer-0 state and then deactivates
 * the object; without an Animator it stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyUnit : MonoBehaviour {
    public Animator anim;
    void OnEnable()
    {
        StartCoroutine(destroy());
    }
    IEnumerator destroy()
    {
        if (anim != null)
        {
            yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
            this.gameObject.SetActive(false);
        }
    }
}
