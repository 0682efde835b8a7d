/*
 * Destroys its own GameObject destroyDelay seconds after Start, using a coroutine that waits and
 * then calls Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayedDestroyController : MonoBehaviour
{
    public float destroyDelay=2.5f;

	void Start()
    {
        StartCoroutine(DelayedDestroy());
    }

    protected IEnumerator DelayedDestroy()
    {
        yield return new WaitForSeconds(destroyDelay);
        Destroy(gameObject);
    }
}
