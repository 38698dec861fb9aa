using UnityEngine;

/// <summary>
/// Marks the root of a build whose children hold places for other builds.
/// </summary>
public class ReferenceOnMeshFilter : MonoBehaviour
{
}
