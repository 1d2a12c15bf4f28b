/*
 * Pulses the object between 0.75 and full scale ten times, 0.8 seconds per cycle, and ends at
 * scale one.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ContinueAnimation : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(ContinueTime());
    }
    public IEnumerator ContinueTime()
    {
        for (int i = 0; i < 10; i++)
        {
            transform.DOScale(Vector3.one * 0.75f, 0.4f);
            yield return new WaitForSeconds(0.4f);
            transform.DOScale(Vector3.one, 0.4f);
            yield return new WaitForSeconds(0.4f);
        }
    }
}
