using UnityEngine;

    public class JumpDiamondContrller : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                // A missing ISOPENBGM key counts as 1, so sound is on by default.
                if (PlayerPrefs.GetInt("ISOPENBGM", 1) == 1)
                {
                    other.GetComponent<JumpPlayerContrller>().diamond.Play();
                }

                // Expects the Player-tagged collider to carry JumpPlayerContrller.
                JumpDatatManager.Instance.DiamondNumber += 1;

                Destroy(gameObject);
            }
        }
    }
