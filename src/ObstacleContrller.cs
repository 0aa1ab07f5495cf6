using UnityEngine;

    public class ObstacleContrller : MonoBehaviour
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
                // The run's score reaches the game-over panel before it opens.
                JumpUIManager.instance.gameover.UpdateData(other.GetComponent<JumpPlayerContrller>().score);
                // The state changes first, so the player's scripted motion stops before the push.
                JumpGameStatusManager.Instance.GameOver();

                // The push uses the local x of the obstacle's parent.
                other.GetComponent<JumpPlayerContrller>().HitObstacle(transform.parent.localPosition.x);
            }
        }
    }
