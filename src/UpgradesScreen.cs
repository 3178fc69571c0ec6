using UnityEngine;

namespace LorraNex
{
    /// <summary>
    /// The upgrades panel's look only. UpgradesManager keeps the open state and talks to
    /// WindowsManager.
    /// </summary>
    public class UpgradesScreen : CustomSingleton<UpgradesScreen>
    {
        [SerializeField] private TransitionalObject mainTransition;

        public void Show()
        {
            mainTransition.TriggerTransition();
        }

        public void Close()
        {
            mainTransition.TriggerFadeOut();
        }
    }
}
