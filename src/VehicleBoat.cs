using UnityEngine;

/// <summary>
/// The boat: while the player is in it, the input that Vehicle reads drives it forward and turns it.
/// </summary>
public class VehicleBoat : Vehicle
{
    void FixedUpdate()
    {
        if (inVehicle)
        {
            transform.position = transform.position + transform.forward * (movement.y * speed * Time.fixedDeltaTime);
            transform.Rotate(0f, movement.x * speedRot * Time.fixedDeltaTime, 0f, Space.Self);
        }
    }
}
