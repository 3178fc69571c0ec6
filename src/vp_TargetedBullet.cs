/*
 * The bullet hits whatever the local player currently targets: it plays a sound, deals 1 damage
 * through the target's vp_DamageHandler and destroys itself. With no target it reports no hit.
 */
using System;
using UnityEngine;

using Prime31.MessageKit;

public class vp_TargetedBullet : vp_FXBullet
{
		GameObject _targetedGO;
		
		protected override bool TryHit ()
		{
				_targetedGO = vp_LocalPlayer.EventHandler.TargetedGameObject.Get ();
	
				if (_targetedGO == null) {
						return false;
				}

				DoHit ();

				return true;
		}

		protected override void DoHit ()
		{

				TryPlaySound ();

				_targetedGO.GetComponent<vp_DamageHandler> ().Damage (1.0f);

				TryDestroy ();
		}

}
