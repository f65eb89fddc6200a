/*
 * Adds nothing to BaseEnemy and behaves exactly as the base enemy.
 */
using UnityEngine;
using DG.Tweening;
using GFramework;
using RalraLia;
using QuariRix;
using QuariRix.Skill;
using QuariRix.Config.Skill;

	public class EnemyRandomRunner : BaseEnemy
	{

	}
