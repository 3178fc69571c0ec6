/*
 * Any damage first makes the monster controller die, then goes to the base handler.
 */
using UnityEngine;

public class MonsterDamageHandler : vp_DamageHandler
{
	[SerializeField] private MonsterController monsterController;

	public override void Damage(vp_DamageInfo damageInfo)
	{
		this.monsterController.Die();

		base.Damage(damageInfo);
	}



}
