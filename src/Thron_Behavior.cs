/*
 * Moves thron back and forth through five points by local position. Each physics step moves thron
 * toward the current leg's target at speed units per second, and arrival hands control to the next
 * leg's flag. The first leg goes to point1 only once. After that the route runs 1→2→3→4→5→4→3→2→1
 * and repeats from 1→2.
 */
using UnityEngine;

public class Thron_Behavior : MonoBehaviour
{
    /// <summary>
    /// Points are read as localPosition and applied to thron's localPosition, so they line up only
    /// if thron and the points share a parent.
    /// </summary>
    public Transform thron;
    public Transform point1;
    public Transform point2;
    public Transform point3;
    public Transform point4;
    public Transform point5;

    /// <summary>
    /// This is in units per second. At 0, thron never reaches a target and the route stalls.
    /// </summary>
    public float speed;

    /// <summary>
    /// Only the first leg uses toOne, and nothing sets it true again.
    /// </summary>
    bool toOne = true;
    bool oneToTwo = false;
    bool twoToThree = false;
    bool threeToFour = false;
    bool fourToFive = false;
    bool fiveToFour = false;
    bool fourToThree = false;
    bool threeToTwo = false;
    bool twoToOne = false;

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime equals the fixed step. With speed 2 and a 0.02 s
        // step, thron moves 0.04 per step, so a 1-unit leg takes 25 steps.
        if (toOne == true)
        {
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point1.localPosition, speed * Time.deltaTime);
            // MoveTowards returns the target exactly once it is within one step, so this equality
            // test fires on arrival rather than after an overshoot.
            if (thron.localPosition == point1.localPosition)
            {
                // Every arrival in this class clears all nine flags and sets just the next one, so
                // a single leg is active at a time.
                toOne = false;
                oneToTwo = true;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (oneToTwo == true)
        {
            // This is the leg from 1 to 2, entered after the first approach and again after every
            // return to point1.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point2.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point2.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = true;
                threeToFour = false;
                fourToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (twoToThree == true)
        {
            // This is the leg from 2 to 3 on the way out.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point3.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point3.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = true;
                fourToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (threeToFour == true)
        {
            // This is the leg from 3 to 4 on the way out. Reaching point4 leads on to the far end,
            // point5.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point4.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point4.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = true;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (fourToFive == true)
        {
            // This leg from 4 to 5 ends at the turning point, and arrival reverses toward point4.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point5.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point5.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToFour = true;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (fiveToFour == true)
        {
            // This leg from 5 to 4 starts the return. point4 is a target twice, under threeToFour
            // outbound and fiveToFour inbound.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point4.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point4.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToFour = false;
                fourToThree = true;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (fourToThree == true)
        {
            // This is the leg from 4 to 3 on the way back.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point3.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point3.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = true;
                twoToOne = false;
            }
        }
        else if (threeToTwo == true)
        {
            // This is the leg from 3 to 2 on the way back.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point2.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point2.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = true;
            }
        }
        else if (twoToOne == true)
        {
            // This leg from 2 to 1 closes the loop. Arrival sets oneToTwo, not toOne, so the cycle
            // restarts from point1 toward point2.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point1.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point1.localPosition)
            {
                toOne = false;
                oneToTwo = true;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
    }
}
