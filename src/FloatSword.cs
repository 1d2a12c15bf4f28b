/*
 * Bobs the object 0.001 local units up over 2 seconds and back again, forever, at a linear pace.
 */
using DG.Tweening;
using UnityEngine;

public class FloatSword : MonoBehaviour {
    void Start()
    {
        float pos = transform.localPosition.y;
        transform.DOLocalMoveY(pos + 0.001f, 2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);


        
    }
}
