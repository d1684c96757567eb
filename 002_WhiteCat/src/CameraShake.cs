/*
 * Shakes the object it is attached to around the pose recorded in Start, fading the jitter out
 * over about duration seconds, then restores that pose and removes itself. SetShake is the entry
 * point and also adds a MotionBlur that is destroyed after the same time.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
    public float duration = 1f;
    private Vector3 originPosition;
    private Quaternion originRotation;
    
    private float shake_decay;
    private float shake_intensity;
	
    void Start ()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = 0.1f;
        // The per-frame decay uses the first frame's deltaTime. At a steady 0.02 s per frame and
        // duration 1, it is 0.1 * 0.02 / 1 = 0.002, so the shake lasts about 50 frames.
        shake_decay = shake_intensity * Time.deltaTime / duration;
    }

    public static void SetShake(GameObject obj , float time)
    {
        CameraShake cs = obj.GetComponent<CameraShake>();
        if (cs != null)
        {
            // Any running shake is removed first. The duration set below is read by the new
            // instance's Start, which runs later.
            Destroy(cs);
        }
        CameraShake shake = obj.AddComponent<CameraShake>();
        shake.duration = time;
        MotionBlur mb = obj.AddComponent<MotionBlur>();
        Destroy(mb, time);
    }

    void LateUpdate ()
    {
        transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
        transform.rotation = new Quaternion(
            originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.y + Random.Range(-shake_intensity, shake_intensity) * 0.2f,
            originRotation.z + Random.Range(-shake_intensity, shake_intensity) * 0.2f,
            originRotation.w + Random.Range(-shake_intensity, shake_intensity) * 0.2f);
        shake_intensity -= shake_decay;
        if (shake_intensity < 0f)
        {
            transform.position = originPosition;
            transform.rotation = originRotation;
            Destroy(this);
        } 
    }
}
