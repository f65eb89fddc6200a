using UnityEngine;
using GFramework;

namespace RalraLia
{
	/// <summary>
	/// Sits between two states: on its first Update it loads the next state's prefabs, then hands
	/// the next state to GameStateManager.
	/// </summary>
	public class LoadingState : BaseState
	{
		private BaseState mNextState;

		public void SetNextState(BaseState state)
		{
			mNextState = state;
		}

		public override void Update(float dt)
		{
			if (mNextState == null)
				return;

			foreach (string path in mNextState.mPrefabsList)
			{
				Resources.Load(path);
			}
			SingletonMono<GameStateManager>.instance.SetNextState(mNextState);
			mNextState = null;
		}
	}
}
