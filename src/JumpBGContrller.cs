/*
 * Keeps this object a fixed z distance from the tagged Player, measured when it is enabled. It
 * moves only while the game state is GAME, and x and y never change.
 */
using UnityEngine;

    public class JumpBGContrller : MonoBehaviour
    {
        Transform player;

        float offset;

        void OnEnable()
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;

            offset = player.position.z - transform.position.z;
        }

        // Update is called once per frame
        void Update()
        {
            if (JumpGameStatusManager.Instance != null && JumpGameStatusManager.Instance.gamestate == JumpGameStatusManager.GameState.GAME)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, player.position.z - offset);
            }
        }

        public void ResetPosition()
        {
            // Does the same snap as Update but without the state check, so it can realign the
            // object outside play.
            transform.position = new Vector3(transform.position.x, transform.position.y, player.position.z - offset);
        }
    }
