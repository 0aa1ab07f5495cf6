/*
 * Moves thron out along eight points by local position, from 1 to 8, then back from 8 to 1, then
 * out again, stepping each physics tick at speed units per second. An else-if chain picks the
 * active leg from fifteen flags, and each arrival rewrites all fifteen flags to name the next leg.
 * toOne runs only at the start; every later lap begins with oneToTwo.
 */
using UnityEngine;

public class Thron_Behavior_2 : MonoBehaviour
{
    /// <summary>
    /// thron's localPosition is driven toward each point's localPosition, so the points are
    /// meaningful only in the same parent space as thron.
    /// </summary>
    public Transform thron;
    public Transform point1;
    public Transform point2;
    public Transform point3;
    public Transform point4;
    public Transform point5;
    public Transform point6;
    public Transform point7;
    public Transform point8;
    /// <summary>
    /// This is in units per second. With 0, thron stays put and no leg ever completes.
    /// </summary>
    public float speed;

    /// <summary>
    /// Flags are tested in the order declared here, so whenever more than one is true, the one
    /// declared first is the leg that runs.
    /// </summary>
    bool toOne = true;
    bool oneToTwo = false;
    bool twoToThree = false;
    bool threeToFour = false;
    bool fourToFive = false;
    bool fiveToSix = false;
    bool sixToSeven = false;
    bool sevenToEight = false;
    bool eightToSeven = false;
    bool sevenToSix = false;
    bool sixToFive = false;
    bool fiveToFour = false;
    bool fourToThree = false;
    bool threeToTwo = false;
    bool twoToOne = false;


    void FixedUpdate()
    {
        // This is the first approach from wherever thron starts to point1; afterwards this branch
        // is never taken again.
        if (toOne == true)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step. Speed 3 with a 0.02 s step
            // advances 0.06 per tick, so a 1.2-unit leg takes 20 ticks.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point1.localPosition, speed * Time.deltaTime);
            // MoveTowards lands exactly on the target once it is within one step, so this test
            // becomes true on arrival instead of overshooting and missing.
            if (thron.localPosition == point1.localPosition)
            {
                // Every flag is written on arrival, not just the two that change, so the finished
                // leg is switched off and the next named leg on.
                toOne = false;
                oneToTwo = true;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (oneToTwo == true)
        {
            // This is the leg from 1 to 2, entered after the first approach and after every return
            // to point1.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point2.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point2.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = true;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (twoToThree == true)
        {
            // This is the leg from 2 to 3 on the outward run.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point3.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point3.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = true;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (threeToFour == true)
        {
            // This is the leg from 3 to 4 outward. point4 is also a target on the way back, under
            // fiveToFour.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point4.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point4.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = true;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (fourToFive == true)
        {
            // This is the leg from 4 to 5 outward, and arrival continues on toward point6.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point5.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point5.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = true;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = true;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (fiveToSix == true)
        {
            // This is the leg from 5 to 6 outward. Its arrival clears every flag except
            // sixToSeven.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point6.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point6.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = true;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (sixToSeven == true)
        {
            // This is the leg from 6 to 7 outward. point7 is also a target on the way back, under
            // eightToSeven.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point7.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point7.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = true;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (sevenToEight == true)
        {
            // This leg from 7 to 8 reaches the far end, and arrival turns thron around toward
            // point7.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point8.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point8.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = true;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (eightToSeven == true)
        {
            // This leg from 8 to 7 starts the return run, reusing point7 as its target.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point7.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point7.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = true;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (sevenToSix == true)
        {
            // This is the leg from 7 to 6 on the return, reusing point6.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point6.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point6.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = true;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (sixToFive == true)
        {
            // This is the leg from 6 to 5 on the return, reusing point5.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point5.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point5.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = true;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (fiveToFour == true)
        {
            // This is the leg from 5 to 4 on the return, reusing point4.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point4.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point4.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = true;
                threeToTwo = false;
                twoToOne = false;
            }
        }
        else if (fourToThree == true)
        {
            // This is the leg from 4 to 3 on the return, reusing point3.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point3.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point3.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = true;
                twoToOne = false;
            }
        }
        else if (threeToTwo == true)
        {
            // This is the leg from 3 to 2 on the return; arrival hands over to the final leg home.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point2.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point2.localPosition)
            {
                toOne = false;
                oneToTwo = false;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = true;
            }
        }
        else if (twoToOne == true)
        {
            // This leg from 2 to 1 ends the return. Arrival sets oneToTwo rather than toOne, so
            // the next lap heads straight out to point2. A lap visits point1 and point8 once and
            // each middle point twice. With points 1 unit apart and speed 2, a lap covers 14 units
            // in 7 seconds.
            thron.localPosition = Vector3.MoveTowards(thron.localPosition, point1.localPosition, speed * Time.deltaTime);
            if (thron.localPosition == point1.localPosition)
            {
                toOne = false;
                oneToTwo = true;
                twoToThree = false;
                threeToFour = false;
                fourToFive = false;
                fiveToSix = false;
                sixToSeven = false;
                sevenToEight = false;
                eightToSeven = false;
                sevenToSix = false;
                sixToFive = false;
                fiveToFour = false;
                fourToThree = false;
                threeToTwo = false;
                twoToOne = false;
            }
        }
    }
}
