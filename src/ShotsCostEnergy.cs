/*
 * Each shot is charged through the player event handler's PayByHealth attempt at shotCost, which
 * starts at 0.2 and drops by 0.05 for each of two unlocks. An unlock applies at once if already
 * saved in PlayerPrefs, or later when its MessageKit event fires.
 */
using UnityEngine;

using Prime31.MessageKit;

// Use this to let shots consume energy.
public class ShotsCostEnergy : MonoBehaviour
{
	vp_FPPlayerEventHandler playerHandler;
	
	[SerializeField]
	private
	float shotCost = 0.2f;

	private void Awake ()
	{
		playerHandler = CustomSingleton<PlayerManager>.Instance.playerHandler;

		// Each upgrade removes its own observer, so it applies at most once per instance, leaving
		// 0.15 with one unlock and 0.1 with both.
		if (PlayerPrefs.GetInt ("cheaperWeapon", 0) == 1)
			UpgradeCheaperWeapon ();
		else
			MessageKit.addObserver ((int)EventID.cheaperWeaponUnlocked, UpgradeCheaperWeapon);
		
		if (PlayerPrefs.GetInt ("boost_efficient_weapon", 0) == 1)
			UpgradeEfficientWeapon ();
		else
			MessageKit.addObserver ((int)EventID.efficientWeaponUnlocked, UpgradeEfficientWeapon);
	}
	
	void OnDestroy ()
	{
		MessageKit.removeObserver ((int)EventID.cheaperWeaponUnlocked, UpgradeCheaperWeapon);
		MessageKit.removeObserver ((int)EventID.efficientWeaponUnlocked, UpgradeEfficientWeapon);
	}

	private void UpgradeCheaperWeapon ()
	{
		shotCost -= 0.05f;
		MessageKit.removeObserver ((int)EventID.cheaperWeaponUnlocked, UpgradeCheaperWeapon);
	}
	
	private void UpgradeEfficientWeapon ()
	{
		shotCost -= 0.05f;
		MessageKit.removeObserver ((int)EventID.efficientWeaponUnlocked, UpgradeEfficientWeapon);
	}

	void OnEnable ()
	{
		playerHandler.Register (this);
	}
	void OnDisable ()
	{
		playerHandler.Unregister (this);
	}

	/// <summary>
	/// Answers the DepleteAmmo attempt while registered in OnEnable, returning whether shotCost
	/// could be paid.
	/// </summary>
	protected virtual bool OnAttempt_DepleteAmmo ()
	{
		return playerHandler.PayByHealth.Try (shotCost);
	}
}
