using UnityEngine;

/// <summary>
/// Plays sounds by name. Scene: on an active object; one child per sound, named after it, with an
/// AudioSource (e.g. "MagicCrystalEnchant").
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;

    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SoundManager>();
            }
            return _instance;
        }
    }

    public void PlaySound(string soundName, bool flag)
    {
        transform.Find(soundName).GetComponent<AudioSource>().Play();
    }
}
