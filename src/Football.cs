/*
 * Drives the kicked ball. KickBall sets speed, impulse and bounciness from the player's upgrade
 * levels, and the collision handlers count contacts with ground tagged "Plane". Update calls
 * Manager.Instance.UpdateMaps every 300 units along z and ends the game after more than a second
 * on the ground. Passing a "Door" trigger sets extraTimes to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Football : MonoBehaviour
{
    [Header("InitPower")]
    [SerializeField]
    private float kickForce = 150;
    [SerializeField]
    private float kickSpeed = 1;
    [SerializeField]
    private float bounciness = 0.4f;

    [Header("PowerLevel")]
    [SerializeField]
    private int forceLevel = 1;
    [SerializeField]
    private int speedLevel = 1;
    [SerializeField]
    private int bouncinessLevel = 1;

    [SerializeField]
    private Rigidbody rg;
    [SerializeField]
    private SphereCollider sc;
    private float stopTime;
    private bool isActive;

    public float distance;

    private int count = 1;
    /// <summary>
    /// Starts true, but stopTime only counts once KickBall sets isActive.
    /// </summary>
    private bool isGround = true;
    // Pieces of ground being touched: where two pieces meet the ball touches both.
    private int groundContacts;

    public float extraTimes;

    [SerializeField]
    private GameObject[] skins;

    [SerializeField]
    private GameObject inDoorTips;

    [SerializeField]
    private AudioSource asou;
    [SerializeField]
    private AudioClip[] aclips;

    private void Start()
    {
        extraTimes = 0;
        // Only the skin whose index equals SelectedId is shown; an out-of-range id leaves every
        // skin hidden.
        for (int i = 0; i < skins.Length; i++)
        {
            if (i == PlayerData.Instance.SelectedId)
            {
                skins[i].SetActive(true);
            }
            else
            {
                skins[i].SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // With count at 1 the first call fires past z 350, then past 650, 950 and so on, one call
        // per 300 units.
        if (transform.position.z > 300 * count + 50)
        {
            Manager.Instance.UpdateMaps();
            count++;
        }
        if (transform.position.y > 300)
        {
            Vector3 v = transform.position;
            v.y = 300;
            transform.position = v;
        }
        distance = Mathf.RoundToInt(transform.position.z);
        // After the kick, time spent on the plane adds up across bounces. Once it passes 1 s the
        // ball is frozen and the game ends, once.
        if (isActive && isGround)
        {
            stopTime += Time.deltaTime;
            if (stopTime > 1)
            {
                // Zero velocity plus a kinematic body stops physics from moving the ball any
                // further, and clearing isActive keeps EndGame from being called again.
                rg.velocity = Vector3.zero;
                rg.angularVelocity = Vector3.zero;
                rg.collisionDetectionMode = CollisionDetectionMode.Discrete;
                rg.isKinematic = true;
                isActive = false;
                Manager.Instance.EndGame();
            }
        }
    }

    IEnumerator ShowInDoorTips()
    {
        inDoorTips.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        inDoorTips.SetActive(false);
    }

    public void KickBall(Vector3 direction)
    {
        forceLevel = PlayerData.Instance.PowerLevel;
        speedLevel = PlayerData.Instance.SpeedLevel;
        bouncinessLevel = PlayerData.Instance.BouncinessLevel;
        isActive = true;
        transform.rotation = Quaternion.LookRotation(direction.normalized);

        // The base of 0.4 grows 0.6% per level above 1 and is capped at 0.8, which is reached from
        // about level 117.
        sc.material.bounciness = bounciness * Mathf.Pow(1.006f, bouncinessLevel - 1) > 0.8f ? 0.8f : bounciness * Mathf.Pow(1.006f, bouncinessLevel - 1);

        // Velocity is set first and an impulse is then added along the same direction. For
        // example, speed level 3 gives 1 * 1.09^2 ≈ 1.19, and force level 2 gives an impulse of
        // 150 * 1.09 = 163.5.
        rg.velocity = direction.normalized * kickSpeed * Mathf.Pow(1.09f, speedLevel - 1);
        rg.AddForce(direction.normalized * kickForce * Mathf.Pow(1.09f, forceLevel - 1), ForceMode.Impulse);
        rg.angularVelocity = transform.right * 5;

    }

    private void OnCollisionEnter(Collision c)
    {
        if (c.collider.CompareTag("Plane"))
        {
            // The landing sound plays only when coming down from the air, not when the ball
            // crosses onto a second touching piece.
            if (!isGround)
            {
                asou.PlayOneShot(aclips[0]);
            }
            groundContacts++;
            isGround = true;
        }
    }

    private void OnCollisionExit(Collision c)
    {
        if (c.collider.CompareTag("Plane"))
        {
            // Leaving one piece while still on the next keeps the ball on the ground.
            groundContacts--;
            isGround = groundContacts > 0;
        }
    }

    private void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Door"))
        {
            asou.PlayOneShot(aclips[1]);
            // The tip shows only for the first door; later doors just replay the sound.
            if (extraTimes == 0)
            {
                StartCoroutine(ShowInDoorTips());
            }
            extraTimes = 1f;
        }
    }
}
