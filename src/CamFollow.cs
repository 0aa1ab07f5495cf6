/*
 * Each LateUpdate pulls the camera toward the target plus offset and aims it at the target, in
 * edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CamFollow : MonoBehaviour
{
    public Transform target;

    [SerializeField] private float dampTrace = 25;
    [SerializeField] private Vector3 offset;

    private void LateUpdate()
    {
        if (!target) return;
        // Each frame covers dampTrace*deltaTime of the gap, so 25 at 60 fps moves about 0.42 of
        // it.
        transform.position = Vector3.Lerp(transform.position, target.position + offset, dampTrace * Time.deltaTime);
        transform.LookAt(target);
    }
}
