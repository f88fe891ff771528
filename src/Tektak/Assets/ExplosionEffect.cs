/*
 * Destroys its own object 0.9 seconds after it starts, so each explosion shows once and is then
 * removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionEffect : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Explode());
    }

    private IEnumerator Explode()
    {
        yield return new WaitForSeconds(0.9f);
        Destroy(this.gameObject);
    }
}
