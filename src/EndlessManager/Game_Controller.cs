using UnityEngine;
using UnityEngine.UI;

namespace EndlessManager
{
    /// <summary>
    /// Pays for skin unlocks from the diamonds kept by JumpDatatManager, and counts the skins unlocked.
    /// </summary>
    public class Game_Controller : MonoBehaviour
    {
        public int unlockSkinsNumber;
        public Text unlockSkinNumbers;

        /// <summary>
        /// Spends the diamonds and returns true when there are enough; otherwise spends nothing.
        /// </summary>
        public bool ReduceDiamond(int number)
        {
            if (JumpDatatManager.Instance.DiamondNumber < number)
            {
                return false;
            }
            JumpDatatManager.Instance.DiamondNumber -= number;
            return true;
        }
    }
}
