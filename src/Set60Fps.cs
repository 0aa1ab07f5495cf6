/*
 * Requests a target of 60 frames per second when the object starts.
 */
using UnityEngine;

public class Set60Fps : MonoBehaviour
{
    private void Start()
    {
        Application.targetFrameRate = 60;
    }
}
