/*
 * Turns its own GameObject off hideTime seconds after each enable, counted in scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectHide : MonoBehaviour
{
    public float hideTime;
    void OnEnable()
    {
        StartCoroutine("TextHide");
    }

    IEnumerator TextHide()
    {
        yield return new WaitForSeconds(hideTime);
        this.gameObject.SetActive(false);
    }
}
