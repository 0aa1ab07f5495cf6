/*
 * Follows the tagged Player in x and z at the offset measured when enabled, but only while the
 * game state is GAME. The camera keeps its own height, and SetFollow clamps its x to between -1
 * and 1.
 */
using UnityEngine;

    public class JumpCameraContrller : MonoBehaviour
    {
        Transform player;

        Vector3 offset;

        private void OnEnable()
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;

            offset = player.position - transform.position;
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (JumpGameStatusManager.Instance != null && JumpGameStatusManager.Instance.gamestate == JumpGameStatusManager.GameState.GAME)
            {
                SetFollow();
            }
        }

        public void ResetCamera()
        {
            // Unlike SetFollow, this does not clamp x, so the camera can sit outside -1 to 1 until
            // the next follow.
            transform.position = new Vector3(player.position.x - offset.x, transform.position.y, player.position.z - offset.z);
        }

        public void SetFollow()
        {
            // Example: a player x of 3 with an offset x of 0.5 gives 2.5, which clamps to 1. A
            // result of 0.4 is used unchanged.
            if (player.position.x - offset.x >= 1)
            {
                transform.position = new Vector3(1, transform.position.y, player.position.z - offset.z);
            }
            else if (player.position.x - offset.x <= -1)
            {
                transform.position = new Vector3(-1, transform.position.y, player.position.z - offset.z);
            }
            else
            {
                transform.position = new Vector3(player.position.x - offset.x, transform.position.y, player.position.z - offset.z);
            }
        }
    }
