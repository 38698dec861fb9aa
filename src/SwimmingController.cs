using UnityEngine;

/// <summary>
/// On the player: inWater while it is below the water surface.
/// </summary>
public class SwimmingController : MonoBehaviour
{
    public GameObject JumpButton;
    public bool inWater;

    void Update()
    {
        inWater = transform.position.y < GameController.Instance.waterTransform.position.y;
    }
}
