using UnityEngine;
using UnityEngine.UI;

namespace LorraNex
{
    /// <summary>
    /// Sits on the purchase button, which can be pressed only while the shown upgrade is
    /// affordable.
    /// </summary>
    public class UpgradesButton : MonoBehaviour
    {
        public void EnableUpgrades()
        {
            GetComponent<Button>().interactable = true;
        }

        public void DisableUpgrades()
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
