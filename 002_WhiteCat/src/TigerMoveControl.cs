/*
 * Plays one scripted tiger walk chosen by SaveDataManager.TigerMoveType. Type 0 runs 1.05 units
 * toward lower z over 2 seconds, then stands and removes this component. Type 1 resets to identity
 * rotation, runs 1.05 units toward higher z, then destroys the whole object. Each walk records a
 * finish flag when it ends; other type values start nothing and leave the component in place.
 */
using UnityEngine;
using System.Collections;

public class TigerMoveControl : MonoBehaviour 
{

	void Start() 
	{
        if (SaveDataManager.TigerMoveType == 0)
        {
            // run animation
            gameObject.GetComponent<PlayerAnimationController>().RunAnimation();

            // run
            Hashtable moveArgs = new Hashtable();
            moveArgs.Add("time", 2.0f);
            moveArgs.Add("easeType", iTween.EaseType.linear);
            // iTween calls the oncomplete method by name on oncompletetarget, so this string must
            // match OnMoveForwardEnd.
            moveArgs.Add("oncomplete", "OnMoveForwardEnd");
            moveArgs.Add("oncompletetarget", gameObject);
            moveArgs.Add("z", transform.position.z - 1.05f);
            iTween.MoveTo(gameObject, moveArgs);
        }
        else if (SaveDataManager.TigerMoveType == 1)
        {
            // Resets rotation to identity before the backward walk starts.
            transform.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);

            // run animation
            gameObject.GetComponent<PlayerAnimationController>().RunAnimation();

            // run
            Hashtable moveArgs = new Hashtable();
            moveArgs.Add("time", 2.0f);
            moveArgs.Add("easeType", iTween.EaseType.linear);
            moveArgs.Add("oncomplete", "OnMoveBackEnd");
            moveArgs.Add("oncompletetarget", gameObject);
            moveArgs.Add("z", transform.position.z + 1.05f);
            iTween.MoveTo(gameObject, moveArgs);
        }
	}

    void OnMoveForwardEnd()
    {
        SaveDataManager.TigerMoveForwardFinish = 1;

        gameObject.GetComponent<PlayerAnimationController>().StandAnimation();
        Destroy(this);
    }

    void OnMoveBackEnd()
    {
        SaveDataManager.TigerMoveBackFinish = 1;
        // Destroys the whole tiger object, not just this component, so nothing on it runs
        // afterwards.
        Destroy(gameObject);        
    }
}
