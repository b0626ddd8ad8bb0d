/*
 * Applies GodMode.Sound to the global AudioListener volume on start.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    void Start()
    {
        AudioListener.volume = GodMode.Sound;
    }
}
