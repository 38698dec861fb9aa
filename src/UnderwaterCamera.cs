using UnityEngine;

/// <summary>
/// On the player camera: isUnder while the camera is below the water surface.
/// </summary>
public class UnderwaterCamera : MonoBehaviour
{
    public bool isUnder;

    void Update()
    {
        isUnder = transform.position.y < GameController.Instance.waterTransform.position.y;
    }
}
