/*
 * Flies a star toward a target: Shoot stores the target and the starting distance, then Update
 * moves the star each frame until it is within about 7 units (squared distance 50) and destroys
 * it.
 */
using UnityEngine;

public class FlyingStar : MonoBehaviour
{
    public Transform target;
    public float speedMultiplier;
    public AnimationCurve speed;

    private float length;

    public void Shoot(Transform target)
    {
        this.target = target;
        Vector3 dif = target.position - transform.position;
        length = dif.magnitude;
    }

    void Update()
    {
        if (target)
        {
            Vector3 dif = target.position - transform.position;
            if (dif.sqrMagnitude > 50)
            {
                // The curve input is one minus the squared distance ratio, so at half the starting
                // distance it is 1 - 0.25 = 0.75.
                transform.position += dif.normalized * speed.Evaluate(1 - (dif.sqrMagnitude / length / length)) * speedMultiplier;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
