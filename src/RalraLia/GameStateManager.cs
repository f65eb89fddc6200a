using UnityEngine;
using GFramework;

namespace RalraLia
{
	/// <summary>
	/// Runs one BaseState at a time. A state handed to SetNextState takes over in the next Update:
	/// the old state's Destroy runs while it is still current, then the new one becomes current and
	/// gets Init, so its Init can read CurrentState.
	/// </summary>
	public class GameStateManager : SingletonMono<GameStateManager>
	{
		private BaseState mCurrentState;
		private BaseState mNextState;

		public BaseState CurrentState
		{
			get { return mCurrentState; }
		}

		public void SetNextState(BaseState state)
		{
			mNextState = state;
		}

		void Update()
		{
			if (mNextState != null)
			{
				BaseState nextState = mNextState;
				mNextState = null;

				if (mCurrentState != null)
				{
					mCurrentState.Destroy();
				}
				mCurrentState = nextState;
				mCurrentState.Init();
			}

			if (mCurrentState != null)
			{
				mCurrentState.Update(Time.deltaTime);
			}
		}
	}
}
