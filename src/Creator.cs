/*
 * UpdateObj2 must supply the object and its mode first. Create then saves the build with
 * BuildSaverFile under objtype, passes objtype to GameController.ConsumeItem, hides the four
 * placement controls and drops its reference, so a repeated Create does nothing.
 */
using UnityEngine;

/// <summary>
/// Placement of a new build: Create puts it onto the nearest empty place of its kind, or in front of
/// the player when there is none; Cancel throws it away.
/// </summary>
public class Creator : MonoBehaviour
{
    public GameObject obj;
    public string objtype;
    public GameObject btnCreator;
    public GameObject btnCreatorCancel;
    public GameObject horizontalSlider;
    public GameObject verticalSlider;
    public buildMode mode;
    [Tooltip("distance in front of the player")]
    public float distance = 3f;

    public void UpdateObj2(GameObject go, buildMode mode)
    {
        obj = go;
        this.mode = mode;
    }

    public void Create()
    {
        // Without an object nothing is placed, saved or consumed.
        if (obj == null)
        {
            return;
        }
        Transform player = GameController.Instance.playerTransform;
        CreatorMeshPlace place = NearestPlace(player.position);
        if (place != null)
        {
            // Local position zero puts the build on the place's origin; the flag keeps later
            // builds off this place.
            obj.transform.SetParent(place.transform);
            obj.transform.localPosition = Vector3.zero;
            place.isEmpty = false;
        }
        else
        {
            // With distance 3, the build lands 3 units along the player's facing.
            obj.transform.position = player.position + player.forward * distance;
        }
        BuildSaverFile.Instance.AddBuild(objtype, obj.transform);
        GameController.Instance.ConsumeItem(objtype);
        HideControls();
        obj = null;
    }

    public void Cancel()
    {
        if (obj != null)
        {
            Destroy(obj);
        }
        obj = null;
        HideControls();
    }

    CreatorMeshPlace NearestPlace(Vector3 from)
    {
        CreatorMeshPlace nearest = null;
        float best = 0f;
        foreach (CreatorMeshPlace place in FindObjectsOfType<CreatorMeshPlace>())
        {
            if (!place.isEmpty || place.buildMode != mode)
            {
                continue;
            }
            // Squared distances rank places like true distances without a square root.
            float d = (place.transform.position - from).sqrMagnitude;
            // The null test lets the first matching place win, whatever best starts at.
            if (nearest == null || d < best)
            {
                nearest = place;
                best = d;
            }
        }
        return nearest;
    }

    void HideControls()
    {
        btnCreator.SetActive(false);
        btnCreatorCancel.SetActive(false);
        horizontalSlider.SetActive(false);
        verticalSlider.SetActive(false);
    }
}
