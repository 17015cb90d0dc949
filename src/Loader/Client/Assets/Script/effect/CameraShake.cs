/*
 * A component that moves its object around a small circle until a set time, then restores the
 * saved position and removes itself. setCameraShake must be called in the same frame the component
 * is added. Otherwise the first Update finds useTime 0, moves the object to oldPos (still the zero
 * vector) and destroys the component.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

    Vector3 oldPos;
    float useTime = 0;
    float A = 0.1f;
    float W = 50f;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {

        if (useTime > Time.time)
        {
            // The offset circles with radius A (0.1 units) at W (50) radians per second, which is
            // about 8 turns a second.
            transform.position = oldPos + Vector3.up * A * Mathf.Cos(Time.time * W)
                + Vector3.right * A * Mathf.Sin(Time.time * W);

        }
        else
        {
            transform.position = oldPos;
            Destroy(this);
        }
	}

    public void setCameraShake(float t)
    {
        oldPos = transform.position;
        // When another shake component is already on the object, its saved rest position is taken,
        // so an overlapping shake does not treat a displaced position as its rest point.
        foreach (CameraShake c in GetComponents<CameraShake>())
            if (c != this) oldPos = c.oldPos;
        useTime = Time.time + t;
        this.enabled = true;

        Debug.Log("camera shake................");
    }
}
