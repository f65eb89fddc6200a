/*
 * Data holder for an attack's damage, type and duration; the default constructor gives zero damage
 * and duration with NORMAL type.
 */
using UnityEngine;

namespace QuariRix
{
	public class Attack{
		public float damage;
		public eAttackType type;
		public float duration; 
		public Attack(){
			damage = 0.0f;
			type = eAttackType.NORMAL;
			duration = 0.0f;
		}
		public Attack(float vDamage,eAttackType vType, float vDuration)
		{
			damage = vDamage;
			type = vType;
			duration = vDuration;
		}
	}
}
