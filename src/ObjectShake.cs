/*
 * Jitters the object after each knife hit. Shake records the current position and loads
 * shake_intensity, and Update then offsets the object from that point by a random vector whose
 * radius shrinks by shake_decay each frame.
 */
using UnityEngine;

public class ObjectShake : MonoBehaviour
{

    Vector3 originPosition;
    Quaternion originRotation;
    float temp_shake_intensity = 0;

    public float shake_decay = 0.002f;
    public float shake_intensity = .3f;

    private void OnEnable()
    {
        EventsManager.OnTheKnifeHit += knifehit;
    }

    private void OnDisable()
    {
        EventsManager.OnTheKnifeHit -= knifehit;
    }

    // Update is called once per frame
    void Update()
    {
        if (temp_shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * temp_shake_intensity;
            // Decay is per frame, not per second: with the defaults, 0.3 / 0.002 gives about 150
            // frames of shaking.
            temp_shake_intensity -= shake_decay;
        }
        else
        {
            // Once the intensity is used up, the local position is pinned to zero every frame.
            transform.localPosition = Vector2.zero;
        }



    }


    void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        temp_shake_intensity = shake_intensity;


    }

    void StopShake()
    {

    }

    void knifehit()
    {

        Shake();
        Invoke("StopShake", 0.3f);
    }



}
