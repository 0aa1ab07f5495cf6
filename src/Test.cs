/*
 * Kicks any collider tagged Football that touches this object, scaling bounciness, speed and
 * impulse by 9% per level; a left click launches this object forward at 20 units per second.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    [Header("InitPower")]
    [SerializeField] private float kickForce = 150;
    [SerializeField] private float kickSpeed = 1;
    [SerializeField] private float bounciness = 0.4f;

    [Header("PowerLevel")]
    [SerializeField] private int forceLevel = 1;
    [SerializeField] private int speedLevel = 1;
    [SerializeField] private int bouncinessLevel = 1;

    private Rigidbody rg;
    private SphereCollider sc;

    private void Start()
    {
        rg = GetComponent<Rigidbody>();
        sc = GetComponent<SphereCollider>();
    }

    /// <summary>
    /// Each stat is its base times 1.09^(level − 1): at level 3 that is 1.1881, so kickForce 150
    /// becomes about 178.2. The impulse adds on top of the velocity just set.
    /// </summary>
    public void KickBall(Rigidbody rg, Collider c, Vector3 direction)
    {
        c.material.bounciness = bounciness * Mathf.Pow(1.09f, bouncinessLevel - 1);
        rg.velocity = direction.normalized * kickSpeed * Mathf.Pow(1.09f, speedLevel - 1);
        rg.AddForce(direction.normalized * kickForce * Mathf.Pow(1.09f, forceLevel - 1), ForceMode.Impulse);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GetComponent<Rigidbody>().velocity = transform.forward * 20;
        }
    }

    private void OnCollisionEnter(Collision c)
    {
        if (c.collider.CompareTag("Football"))
        {
            // The forward vector gets a random yaw of ±30° about Y, then a −30° pitch about world
            // X that tilts it upward.
            KickBall(c.collider.GetComponent<Rigidbody>(), c.collider, Quaternion.Euler(-30, 0, 0) * Quaternion.Euler(0, Random.Range(-30f, 30f), 0) * transform.forward);
        }
    }
}
