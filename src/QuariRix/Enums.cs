namespace QuariRix
{
	/// <summary>
	/// UNKNOWN is an item's "not chosen"; DIAMOND must stay the value after COIN (EnemiesManager.CreateItem
	/// subtracts COIN to index its item prefabs).
	/// </summary>
	public enum eObjectType
	{
		UNKNOWN = 0,
		BASE,
		PLAYER,
		ENEMY_BASE,
		BALL,
		COIN = 7,
		DIAMOND = 8,
	}

	public enum eAttackType
	{
		NORMAL = 0,
	}
}

namespace QuariRix.Skill
{
	public enum eEffectId
	{
		BASE_DAMAGE = 0,
		STUN,
	}
}
