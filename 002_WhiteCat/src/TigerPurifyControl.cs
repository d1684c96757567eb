/*
 * Plays the tiger's purify sequence. It tilts to x -90 while rising 0.5 over 2 seconds, spawns an
 * effect every 2 seconds three times, then tilts back and sinks 0.5. Finally it stands, sets
 * TigerPurifyFinish and removes itself. Only the rotation tweens carry completion callbacks, so
 * they drive each step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TigerPurifyControl : MonoBehaviour 
{

    List<GameObject> EffectList;
    int EffectRepeatTimes;

	void Start()
	{

        EffectList = new List<GameObject>();
        EffectRepeatTimes = 0;


        // run animation
        gameObject.GetComponent<PlayerAnimationController>().JumpFlyAnimation();


        // Rotate
        Hashtable rotateArgs = new Hashtable();
        rotateArgs.Add("time", 2.0f);
        rotateArgs.Add("easeType", iTween.EaseType.linear);
        rotateArgs.Add("oncomplete", "OnRotateEnd");
        rotateArgs.Add("oncompletetarget", gameObject);
        rotateArgs.Add("x", -90);
        iTween.RotateTo(gameObject, rotateArgs);


        // Move
        Hashtable moveArgs = new Hashtable();
        moveArgs.Add("time", 2.0f);
        moveArgs.Add("easeType", iTween.EaseType.linear);
        // The rise and the later sink are both taken from the position when each tween starts, so
        // with no other movement they cancel out.
        moveArgs.Add("y", transform.position.y + 0.5f);
        iTween.MoveTo(gameObject, moveArgs);

        
	}

    void OnRotateEnd()
    {
        // The first tick runs at once: with Start at t 0, effects spawn at t 2, 4 and 6, and the
        // sequence ends near t 8.
        InvokeRepeating("OnUpdate", 0.0f, 2.0f);
    }

    void OnPurifyEnd()
    {
        gameObject.GetComponent<PlayerAnimationController>().StandAnimation();
        SaveDataManager.TigerPurifyFinish = 1;
        Destroy(this);
    }

    void OnUpdate()
    {
        // Each effect is placed at the object's current world position and destroyed 2 seconds
        // after it is created.
        EffectAssetManager.CreateEffect("effect_citie_all", transform.TransformPoint(Vector3.zero),(GameObject o) =>
        {
            Destroy(o, 2.0f);
        });

        EffectRepeatTimes++;

        Debuger.Log("OnUpdate RepeatTimes : "+EffectRepeatTimes);

        // On the third tick the return tween starts and the repeat is cancelled, so OnUpdate never
        // runs a fourth time.
        if (EffectRepeatTimes == 3)
        {

            // Rotate
            Hashtable rotateArgs = new Hashtable();
            rotateArgs.Add("time", 2.0f);
            rotateArgs.Add("easeType", iTween.EaseType.linear);
            rotateArgs.Add("oncomplete", "OnPurifyEnd");
            rotateArgs.Add("oncompletetarget", gameObject);
            rotateArgs.Add("x", 0);
            iTween.RotateTo(gameObject, rotateArgs);


            // Move
            Hashtable moveArgs = new Hashtable();
            moveArgs.Add("time", 2.0f);
            moveArgs.Add("easeType", iTween.EaseType.linear);
            moveArgs.Add("y", transform.position.y - 0.5f);
            iTween.MoveTo(gameObject, moveArgs);

            CancelInvoke("OnUpdate");
        }

    }
   
}
