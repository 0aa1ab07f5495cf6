using UnityEngine;

/// <summary>
/// Keeps this object under the player along the road, so it is only meant for scenes with an object
/// tagged Player.
/// </summary>
public class PlaneContrller : MonoBehaviour
{
    private Transform player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Follows only the player's z; x stays at 0 and the height at -0.8.
        transform.position = new Vector3(0, -0.8f, player.position.z);
    }
}
