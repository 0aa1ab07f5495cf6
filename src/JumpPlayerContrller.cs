/*
 * Moves the ball by hand in FixedUpdate, combining a launch velocity with growing gravity, while
 * mouse drags push it sideways. Each landing on a WoodenPile picks a flight time from the score,
 * solves the launch velocity that reaches the next pile's spawn point in that time, scores the
 * landing and asks the manager for a new pile. Dropping below y 0 or touching an EmptyBrick goes
 * through GameOver. StartGame clears all this state for a fresh run or a revival.
 */
using System.Collections.Generic;
using UnityEngine;

    public class JumpPlayerContrller : MonoBehaviour
    {
        bool isMoveX = false;
        float angle;
        Vector3 pressedPos;
        Vector3 actualPos;

        float translateSpeed = 0.5f;

        Vector3 pointB = Vector3.zero;

        /// <summary>
        /// This is the flight time per jump in seconds; every WoodenPile landing overwrites it from
        /// the score tier.
        /// </summary>
        public float time = 1;

        float dTime = 0;
        float g = -10;
        Vector3 speed = Vector3.zero;
        Vector3 Gravity = Vector3.zero;

        public AudioSource diamond;
        public AudioSource obstacle;
        public AudioSource falling;
        public AudioSource[] jumpGroup;
        int jumpSoundIndex = 0;

        [HideInInspector]
        public int score;
        [HideInInspector]
        public int combo;

        bool isFalling = false;

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (JumpGameStatusManager.Instance.gamestate == JumpGameStatusManager.GameState.GAME)
            {
                SetXPosition();

                if (transform.position.y < 0)
                {
                    isFalling = true;

                    GameOver();

                    Debug.Log(2322);
                }
            }
        }

        private void FixedUpdate()
        {
            if (JumpGameStatusManager.Instance.gamestate == JumpGameStatusManager.GameState.GAME)
            {
                // Gravity holds the velocity gained from g over dTime and is added on top of the
                // fixed launch speed, so the path approximates y = v t + g t²/2.
                Gravity.y = g * (dTime += Time.fixedDeltaTime);

                transform.Translate(speed * Time.fixedDeltaTime);

                transform.Translate(Gravity * Time.fixedDeltaTime);

                if (isMoveX == true)
                {
                    transform.Translate(new Vector3(angle * Time.fixedDeltaTime, 0, 0));
                }
            }
        }

        void SetXPosition()
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressedPos = Input.mousePosition;
                actualPos = pressedPos;

                isMoveX = true;
            }

            if (Input.GetMouseButton(0))
            {
                actualPos = Input.mousePosition;

                // This is horizontal mouse movement since the last frame, halved. A 20-pixel drag
                // in one frame gives a sideways speed of 10 per second.
                angle = actualPos.x - pressedPos.x;

                angle *= translateSpeed;

                // Resetting the reference every frame makes the speed follow how fast the mouse
                // drags, not how far, so holding still stops sideways motion.
                pressedPos = actualPos;
            }

            if (Input.GetMouseButtonUp(0))
            {
                isMoveX = false;

                angle = 0;
            }
        }

        public void StartGame(bool isRevival, Vector3 position)
        {
            if (isRevival == false)
            {
                score = 0;
                combo = 0;

                // A fresh run grants two revivals, and a revival spends one.
                KeyWord.instance.RevivalNumber = 2;
            }
            else
            {
                KeyWord.instance.RevivalNumber -= 1;
            }

            g = -10;

            dTime = 0;

            isMoveX = false;
            actualPos = Vector3.zero;
            pressedPos = Vector3.zero;

            pointB = Vector3.zero;

            Gravity = Vector3.zero;
            speed = Vector3.zero;

            angle = 0;

            isFalling = false;

            // Rigidbody gravity stays off because FixedUpdate moves the ball itself. Only
            // GameOver, when falling, and HitObstacle turn it back on.
            GetComponent<Rigidbody>().useGravity = false;

            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().rotation = Quaternion.identity;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

            // The rotation reset matters because Translate moves along local axes.
            transform.rotation = Quaternion.identity;

            JumpUIManager.instance.game.UpdateData(combo, score);

            jumpSoundIndex = 0;

            transform.position = position;
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.CompareTag("WoodenPile") && JumpGameStatusManager.Instance.gamestate == JumpGameStatusManager.GameState.GAME)
            {
                // Higher scores shorten the flight. Below 200 takes 0.6 s, 200 to 399 takes 0.5 s,
                // 400 to 499 takes 0.45 s, and 500 or more takes 0.4 s.
                if (score < 200)
                {
                    time = 0.6f;
                }
                else if (score >= 200 && score < 400)
                {
                    time = 0.5f;
                }
                else if (score >= 400 && score < 500)
                {
                    time = 0.45f;
                }
                else if(score >= 500)
                {
                    time = 0.4f;
                }

                // g is chosen so a level jump always peaks 0.8 above its start. With time 0.6, g =
                // -1.6 / 0.09 ≈ -17.8, and the apex -g t²/8 equals 6.4/8 for any t.
                g = (-4 / 2.5f) / ((time / 2) * (time / 2));

                // The target is the pile after the one landed on, and an index of -1 (not found)
                // becomes 0. The list must hold a pile after the one hit.
                int bIndex = WoodenPileManager.instance.woodenPileList.IndexOf(collision.transform.parent.
                    GetComponent<WoodenPileContrller>()) + 1;

                pointB = new Vector3(0, WoodenPileManager.instance.woodenPileList[bIndex].spawnPoint.position.y,
                    WoodenPileManager.instance.woodenPileList[bIndex].spawnPoint.position.z);

                // This launch velocity comes from y = v t + g t²/2. For a level jump with t 0.6,
                // vy = -0.5 × -17.8 × 0.6 ≈ 5.3, and the z speed covers the gap in exactly t.
                speed = new Vector3(0, (pointB.y - transform.position.y) / time - (1f / 2f) * g * time,
                    (pointB.z - transform.position.z) / time);

                Gravity = Vector3.zero;

                dTime = 0;

                bool isInk = Mathf.Abs(transform.position.x - collision.transform.position.x) <= 0.1;

                // The target was read before this removal, because removing the pile shifts the
                // next one down by one index.
                WoodenPileManager.instance.woodenPileList.Remove(collision.transform.parent.GetComponent<WoodenPileContrller>());
                collision.transform.parent.GetComponent<WoodenPileContrller>().DelayDestroy(isInk);

                if (isInk == true)
                {
                    combo += 1;

                    // Consecutive isInk landings, within 0.1 of the pile's x, score 2, 4, 6 and so
                    // on. Any other landing resets combo and scores 1.
                    score += 2 * combo;
                }
                else
                {
                    combo = 0;

                    score += 1;
                }

                if (PlayerPrefs.GetInt("ISOPENBGM", 1) == 1)
                {
                    jumpGroup[jumpSoundIndex].Play();
                    // Jump sounds rotate through jumpGroup and wrap to the first; the index only
                    // advances while sound is on.
                    jumpSoundIndex++;

                    if (jumpSoundIndex >= jumpGroup.Length)
                    {
                        jumpSoundIndex = 0;
                    }
                }
                

                JumpUIManager.instance.game.UpdateData(combo, score);

                WoodenPileManager.instance.SpwanInkWoodenPile();
            }

            if (collision.gameObject.CompareTag("EmptyBrick"))
            {
                // An EmptyBrick ends the run with isFalling still false, so the ball stops where
                // it is without gravity.
                GameOver();

                Debug.Log(2321);
            }
        }

        void GameOver()
        {
            JumpUIManager.instance.gameover.UpdateData(score);

            Rigidbody rigidbody = GetComponent<Rigidbody>();

            if (isFalling == true)
            {
                rigidbody.useGravity = true;
            }
            else
            {
                rigidbody.useGravity = false;
            }

            rigidbody.velocity = Vector3.zero;

            // The falling sound and the status manager's GameOver run only while the state is
            // still GAME. The score push and rigidbody changes above run on every call.
            if (JumpGameStatusManager.Instance.gamestate == JumpGameStatusManager.GameState.GAME)
            {
                if (PlayerPrefs.GetInt("ISOPENBGM", 1) == 1)
                {
                    falling.Play();
                }

                JumpGameStatusManager.Instance.GameOver();
            }
        }

        public void HitObstacle(float x)
        {
            Rigidbody rigidbody = GetComponent<Rigidbody>();

            rigidbody.useGravity = true;

            // x comes from the caller and scales the sideways push; for example, an x of 1 gives a
            // force of 150.
            rigidbody.AddForce(new Vector3(x * 150, 0, 0));

            if (PlayerPrefs.GetInt("ISOPENBGM", 1) == 1)
            {
                obstacle.Play();
            }
        }
    }
