/*
 * Runs the enemy waves of a match. Init loads the prefabs and wave config once, InitMatch stores
 * the wave IDs, and StartGame resets the wave index and enables Update. When no enemies remain and
 * a main character exists, Update advances the wave and shows a banner. The banner's completion
 * callback, SpawnWave, places that wave's enemies at random points in the stadium. After the last
 * wave, Update sets the win state. mOnSpawnWave holds Update back while a banner plays. Enemies
 * leave the list only through DestroyEnemy or DestroyAllEnemy, so the next wave waits for those
 * calls. The class also creates pickups and answers overlap and nearest-enemy queries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using RalraLia;
using GFramework;
using QuariRix;
using QuariRix.Config;
	public class EnemiesManager : SingletonMono<EnemiesManager>
	{
		public int miMaxEnemy = 1;
		private List<GameObject> mEnemyPrefabs;
		private List<GameObject> mItemPrefabs;

		private int mCurWaveIndex;

		private bool mInited;
		private bool mNeedUpdate;

		private List<GameObject> mEnemies = new List<GameObject>();

		int[] mWaveIDs;

		ConfigWave mConfigWave;

		bool mOnSpawnWave;

		GameObject mAppearEffectPrefab;

		public void Init()
		{
			if (mInited)
				return;
			// Starts at -1 so the first increment in Update selects wave 0.
			mCurWaveIndex = -1;
			mEnemyPrefabs = new List<GameObject>();
			mEnemyPrefabs.Add(Resources.Load<GameObject>("Prefabs/Enemy/EnemyCharger"));
			mEnemyPrefabs.Add(Resources.Load<GameObject>("Prefabs/Enemy/EnemyArcher"));
			mEnemyPrefabs.Add(Resources.Load<GameObject>("Prefabs/Enemy/EnemyArcher2"));
			mEnemyPrefabs.Add(Resources.Load<GameObject>("Prefabs/Enemy/EnemyKicker"));

			mItemPrefabs = new List<GameObject>();
			// CreateItem maps an item type to this list by subtracting COIN, so coin and diamond
			// must stay in this order.
			mItemPrefabs.Add(Resources.Load<GameObject>("Prefabs/Coin"));
			mItemPrefabs.Add(Resources.Load<GameObject>("Prefabs/Diamond"));
			mConfigWave = GFramework.Singleton<ConfigManager>.instance.configWave;
			mAppearEffectPrefab = Resources.Load<GameObject>("Prefabs/Effect/effect_enemy_appear");

			mInited = true;
		}

		public void InitMatch(int[] waves)
		{
			mWaveIDs = waves;
		}

		public void StartGame()
		{
			mNeedUpdate = true;
			mCurWaveIndex = -1;
			BaseItem.ForceDelete = false;
		}

		public void EndGame()
		{
			DestroyAllEnemy();
			mNeedUpdate = false;
			Destroy(gameObject);
			BaseItem.ForceDelete = true;
		}

		void Update()
		{
			if (!mNeedUpdate)
				return;
			
			if (mOnSpawnWave)
				return;
			
			if (mEnemies.Count == 0)
			{
				if (mEnemyPrefabs == null || mEnemyPrefabs.Count <= 0)
					return;
			
				// The wave index does not advance until the main character exists.
				if ((GameStateManager.instance.CurrentState as ActionPhaseState).GetMC() == null)
					return;
				mCurWaveIndex++;
				// With 3 wave IDs, indices 0, 1 and 2 show "Wave 1/3", "Wave 2/3" and "Final
				// Wave". When index 3 is reached, the state is set to win.
				if (mCurWaveIndex < mWaveIDs.Length)
				{
					mOnSpawnWave = true;

					GameObject waveInfoObj = RalraLia.GameFactory.CreateObject(Resources.Load<GameObject>("Prefabs/Effect/effect_wave_info"));
					ShowTextEffect waveInfo = waveInfoObj.GetComponent<ShowTextEffect>();
					string waveInStr = "Final Wave";
					if (mCurWaveIndex != mWaveIDs.Length - 1)
						waveInStr = "Wave " + (mCurWaveIndex + 1) + "/" + mWaveIDs.Length;
					waveInfo.Init(waveInStr);
					// Enemies are only spawned when the banner reports it is done.
					waveInfo.mOnDone = SpawnWave;
				}
				else
				{
					(GameStateManager.instance.CurrentState as ActionPhaseState).GameplayState = ActionPhaseState.eAPGameplay.APG_WinGame;
				}
			}
		}

		void SpawnWave()
		{
			// A banner that outlives its match (EndGame) spawns nothing.
			if (!mNeedUpdate)
				return;
			int waveID = mWaveIDs[mCurWaveIndex];
			ConfigWaveRecord record = mConfigWave.GetWave(waveID);
			if (record == null)
				return;
			for(int i = 0; i < record.wave.Length; i++)
			{
				EnemyInfo info = record.wave[i];
				// EnemyID indexes mEnemyPrefabs in the order Init loaded them: 0 charger, 1
				// archer, 2 second archer, 3 kicker.
				GameObject enemyObj = UnityEngine.Object.Instantiate(mEnemyPrefabs[info.EnemyID]);
				enemyObj.transform.SetParent(gameObject.transform, false);

				Bounds bounds = (GameStateManager.instance.CurrentState as ActionPhaseState).GetStadium().GetStadiumBox();
				Bounds size = enemyObj.GetComponent<Collider2D>().bounds;
				// The random point is inset from each side of the stadium box by the enemy's full
				// collider size on that axis, and is placed at z -2.
				enemyObj.transform.position = new Vector3(UnityEngine.Random.Range(bounds.min.x + size.size.x, bounds.max.x - size.size.x), UnityEngine.Random.Range(bounds.min.y + size.size.y, bounds.max.y - size.size.y), -2);
				Vector3 offset = enemyObj.GetComponent<Collider2D>().offset;
				// Subtracting the collider offset shifts the object so that its collider, not its
				// pivot, sits at the chosen point.
				enemyObj.transform.position = enemyObj.transform.position - offset;

				// appear effect
				GameObject effectObj = UnityEngine.Object.Instantiate(mAppearEffectPrefab);
				effectObj.transform.SetParent(enemyObj.transform, false);

				enemyObj.GetComponent<BaseEnemy>().Init();
				enemyObj.GetComponent<BaseEnemy>().SetStat(info.Health);
				mEnemies.Add(enemyObj);
			}

			// Spawning is finished, so Update may check for an empty list again.
			mOnSpawnWave = false;
		}

		public void DestroyEnemy(GameObject _enemy)
		{
			// Only removes the object from tracking and does not destroy it; enemies must call
			// this for the wave to count as cleared.
			mEnemies.Remove(_enemy);
		}

		public void DestroyAllEnemy()
		{
			foreach(GameObject enemy in mEnemies)
			{
				Destroy(enemy);
			}
			mEnemies.Clear();
		}

		public bool CheckColliderWithEnemy(Rect rect, GameObject exceptEnemy = null)
		{
			foreach(GameObject enemy in mEnemies)
			{
				if (enemy == exceptEnemy)
					continue;
				// Enemy rects start at the transform position and take the collider's size, so the
				// transform is treated as the rect's minimum corner.
				Rect enemyRect = new Rect(new Vector2(enemy.transform.position.x, enemy.transform.position.y), enemy.GetComponent<Collider2D>().bounds.size);
				if (rect.Overlaps(enemyRect))
					return true;
			}
			return false;
		}

		public GameObject CreateItem(Vector3 pos, eObjectType type, float time = 0, int value = 0)
		{
			GameObject obj = null;
			// Any other type produces no object, and null is returned.
			if (type == eObjectType.COIN || type == eObjectType.DIAMOND)
			{
				// Relies on DIAMOND being the enum value after COIN.
				obj = UnityEngine.Object.Instantiate(mItemPrefabs[(int)type - (int)eObjectType.COIN]);
			}
			if (obj)
			{
				obj.transform.position = pos;
			}
			// A time or value of zero leaves the prefab's own setting unchanged.
			if (obj && time != 0)
			{
				obj.GetComponent<BaseItem>().mTime = time;
			}
			if (obj && value != 0)
			{
				obj.GetComponent<BaseItem>().mValue = value;
			}


			return obj;
		}

		public int GetNumWave()
		{
			return mWaveIDs.Length;
		}

		public int GetCurrentWaveIndex()
		{
			return mCurWaveIndex;
		}

		public Vector3 GetClosestEnemyPosition(Vector3 myPos)
		{
			Vector3 result = Vector3.zero;
			if (mEnemies == null || mEnemies.Count <= 0)
				return result;
			// An empty list returns Vector3.zero, which cannot be told apart from an enemy at the
			// origin. Distances ignore z.
			float fMinDist = 99999;
			foreach(GameObject enemy in mEnemies)
			{
				Vector3 diffMove = enemy.transform.position - myPos;
				diffMove.z = 0;
				if (diffMove.magnitude < fMinDist)
				{
					result = enemy.transform.position;
					fMinDist = diffMove.magnitude;
				}
			}
			return result;
		}
	}
