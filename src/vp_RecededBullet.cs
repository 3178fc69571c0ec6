/*
 * Runs the base hit test from 0.35 units back along the bullet's forward axis, then restores its
 * position.
 */
using UnityEngine;

public class vp_RecededBullet : vp_FXBullet
{
		float recedeFactor = 0.35f;
		
		protected override bool TryHit ()
		{
			Vector3 originalPosition = m_Transform.position;
			m_Transform.position -= recedeFactor * m_Transform.forward;
			
			bool hit = base.TryHit();
			
			m_Transform.position = originalPosition;
			
			return hit;
		}
}
