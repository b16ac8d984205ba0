/*
 * Hides its object two seconds after each activation, so the shared explosion effect can be
 * reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosiveParticles : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(DisablingWait());
    }

    IEnumerator DisablingWait()
    {
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
    
}
