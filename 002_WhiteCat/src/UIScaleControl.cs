/*
 * Plays a one-shot pop-in on its GameObject. It first shrinks the object to half size, then tweens
 * it up to Maxscale, down to Minscale and back to Initscale over 0.17 seconds in total. Afterwards
 * it removes this component so the effect runs only once.
 */
using UnityEngine;
using System.Collections;

public class UIScaleControl : MonoBehaviour
{
    Transform tweenTarget;
    //缩放比列
    public Vector3 Minscale = new Vector3(0.95f, 0.95f, 0.95f);
    public Vector3 Maxscale = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 Initscale = new Vector3(1, 1, 1);

    void Start()
    {
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        tweenTarget = gameObject.transform;
        StartCoroutine("Changescale");
    }


    IEnumerator Changescale()
    {
        //放大
        TweenScale.Begin(gameObject, 0.07f, Maxscale);
        yield return new WaitForSeconds(0.07f);
        //缩小
        TweenScale.Begin(gameObject, 0.06f, Minscale);
        yield return new WaitForSeconds(0.06f);
        //恢复
        TweenScale.Begin(gameObject, 0.04f, Initscale);
        yield return new WaitForSeconds(0.04f);

        Destroy(this);
    }
}
