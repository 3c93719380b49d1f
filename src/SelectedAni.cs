/*
 * Spins its object about the z axis every frame. PlayAni activates the object and restarts a scale
 * tween from scaleform up to full size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectedAni : MonoBehaviour {

    public float scaleSpeed;
    public float scaleform;
    public float speedRotate;
    private void Update()
    {
        transform.Rotate(Vector3.forward*Time.deltaTime* speedRotate);
    }
    public void PlayAni()
    {
        gameObject.SetActive(true);
        StopCoroutine("Ani");
        StartCoroutine("Ani");
    }
    IEnumerator Ani()
    {
        float timer = 1;
        Vector3 form = new Vector3(scaleform, scaleform, scaleform);
        while (timer > 0)
        {
            yield return 1;
            // The timer falls from 1, so the lerp runs from 0 to 1 in 1 / scaleSpeed seconds; at a
            // speed of 2 that is half a second.
            timer -= Time.deltaTime * scaleSpeed;
            transform.localScale = Vector3.Lerp(form,Vector3.one,1-timer);
        }
    }
}
