using UnityEngine;

/// <summary>
/// A place on a build where one build of its kind can be put.
/// </summary>
public class CreatorMeshPlace : MonoBehaviour
{
    public bool isEmpty = true;
    public buildMode buildMode;
}
