/*
 * Player-controlled character. Its stats come from user profile entry 0 plus the character config,
 * and Init wires three skills to HUD buttons. It moves by joystick while idle or moving and shows
 * its health on the HUD slider. Kicking and running into enemies share a button pattern. On press,
 * a Prepare method enters the skill-preparation state and shows an arrow along the facing. While
 * held, an On method scales the arrow and its alpha by kickFactor and re-aims it from the
 * joystick. On click, the force is applied, scaled between mfMinKickForce and mfMaxKickForce. On
 * release, a Cancel method returns to idle.
 */
using UnityEngine;
using System;
using DG.Tweening;
using GFramework;
using QuariRix.Config;
using QuariRix.Skill;
using QuariRix.Config.Skill;
using QuariRix;
using RalraLia;
using UnityEngine.UI;

	public class MainCharacter : Player
	{
		public GameObject mDirectionArrowObj;

        GameObject mFakeLayer;
        private Vector3 mArrowMinScale = new Vector3(0.2f, 0.2f, 1.0f);
        private Vector3 mArrowMaxScale = new Vector3(0.8f, 0.8f, 1.0f);
        private float mArrowMinAlpha = 0.2f;
        private float mArrowMaxAlpha = 0.5f;
        private Vector2 mKickDirection = Vector2.one;
        Slider mMCHPBar;

        public Transform mMCEffect;

        public float mfMinKickForce = 200f;
        public float mfMaxKickForce = 1000f;

		public override void CharacterStart()
		{
			base.CharacterStart();
			mObjectType = eObjectType.PLAYER;
		}

		public override void Init()
		{
            int characterId = 0;

            // Always reads the first owned character entry.
            var data = UserProfile.instance.mOwnerCharacterUpdateInfo[characterId];

			mFakeLayer = transform.FindChild( "FakeCollider" ).gameObject;
            CharacterConfigInfo characterConfig = ConfigManager.instance.configCharacter.GetConfigCharacter(data.CharacterID);

            // Stats are config base values plus upgrades, assigned before base.Init runs.
            mPlayerStr = characterConfig.BaseStr + data.UpdatedStr;
            mPlayerAgi = characterConfig.BaseAgi + data.UpdatedAgi;
            mPlayerDex = characterConfig.BaseDex + data.UpdatedDex;
            base.Init();

			mCanUseBall = true;

			ChangeDirection(Player.ePlayerDirectionEnum.EPD_Right);

            // skill icon
            var gameScene = (GameStateManager.instance.CurrentState as ActionPhaseState).GetMenu() as ActionPhaseHUD;
            mMCHPBar = gameScene.mMCHPBar;

            // The arrow is created at runtime as a child of the character and stays hidden until a
            // kick or run button is pressed.
            mDirectionArrowObj = new GameObject(String.Empty, new Type[]{typeof(SpriteRenderer)});
			mDirectionArrowObj.transform.SetParent(transform, false);
			mDirectionArrowObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/arrow");
			mDirectionArrowObj.SetActive(false);

			mSkills.Add( SkillManager.instance.CreateSkillWithButton (Skill.eSkillId.EST_BodySlam, this, gameScene.ButtonSkill1.GetComponent<RectTransform> ()) );
			mSkills.Add( SkillManager.instance.CreateSkillWithButton (Skill.eSkillId.EST_NormalKick, this, gameScene.ButtonSkill2.GetComponent<RectTransform> ()) );
			mSkills.Add( SkillManager.instance.CreateSkillWithButton( Skill.eSkillId.EST_SuperBall, this, gameScene.ButtonSkill3.GetComponent<RectTransform> ()) );

            // The inherited HP bar is destroyed; health is shown on the HUD slider in
            // CharacterUpdate instead.
            GameObject.Destroy(mHPBar.gameObject);
		}

		void UpdateMCMove(float dt)
		{
			float h = Joystick.instance.Horizontal();
			float v = Joystick.instance.Vertical();
			Vector3 dir = new Vector3(h, v, 0);
			if(dir.magnitude > 0)
			{
				// The dominant stick axis sets the facing, and ties go to vertical. For example, h
				// 0.5 and v 0.5 face up.
				if (Mathf.Abs(h) > Mathf.Abs(v))
				{
					ChangeDirection((h >= 0 ? ePlayerDirectionEnum.EPD_Right : ePlayerDirectionEnum.EPD_Left));
				}
				else
				{
					ChangeDirection((v >= 0 ? ePlayerDirectionEnum.EPD_Up : ePlayerDirectionEnum.EPD_Down));
				}

				// Movement scales with stick deflection, because dir is not normalized.
				dir = dir * dt * mfPlayerSpeed;
				gameObject.transform.position += dir;

				if (mCurrentState == ePlayerState.EPS_IDLE)
					SetPlayerNextState(ePlayerState.EPS_MOVE);
			}
			else if (mCurrentState == ePlayerState.EPS_MOVE)
			{
				SetPlayerNextState(ePlayerState.EPS_IDLE);
			}
		}

		public override void CharacterUpdate(float dt)
		{
			base.CharacterUpdate(dt);

            // Pushes the HP fraction to the HUD slider every frame.
            mMCHPBar.value = mCurrentHP / mMaxHP;

            // Pins the fake collider child to the character's origin with no rotation every frame.
            mFakeLayer.transform.localPosition = Vector3.zero;
			mFakeLayer.transform.localRotation = Quaternion.Euler (Vector3.zero);

            // Spins the effect at 90 degrees per second.
            mMCEffect.localEulerAngles += new Vector3(0, 0, 90 * dt);
		}


		protected override void OnPlayerChangeState()
		{
			switch(mNextState)
			{
				case ePlayerState.EPS_STUNNED:
					// A stun during aiming hides the aiming arrow.
					if(mCurrentState == ePlayerState.EPS_PREPARE_SKILL)
						mDirectionArrowObj.SetActive(false);
					break;
			}

			base.OnPlayerChangeState();
		}


		protected override void Update_EPS_IDLE(float dt)
		{
			UpdateMCMove(dt);
		}

		protected override void Update_EPS_MOVE(float dt)
		{
			UpdateMCMove(dt);
		}


		// 'Click' normal kick button
		private void Kick(float kickFactor)
		{
            SetPlayerNextState(ePlayerState.EPS_IDLE);

            if (CheckCanKickBall(this.mBall))
            {
                // Force is interpolated between the two limits. With the defaults 200 and 1000 and
                // a kickFactor of 0.5, that gives 600. If CheckCanKickBall fails, only the state
                // and arrow are reset.
                mBall.Kicked(mKickDirection * (mfMinKickForce + (mfMaxKickForce - mfMinKickForce) * kickFactor));
            }

            mDirectionArrowObj.SetActive (false);
		}

		// 'Up' normal kick button
		private void CancelKick()
		{
            SetPlayerNextState(ePlayerState.EPS_IDLE);
            mDirectionArrowObj.SetActive (false);
		}

		// 'Down' normal kick button
		private void PrepareKick()
		{
            SetPlayerNextState(ePlayerState.EPS_PREPARE_SKILL);

            mDirectionArrowObj.SetActive(true);
            // The facing enum's integer value times 90 is used as the angle in degrees,
            // counterclockwise from +x.
            mDirectionArrowObj.transform.eulerAngles = new Vector3(0, 0, (int)mPlayerDirection * 90);
            mDirectionArrowObj.transform.localScale = mArrowMinScale;
            mDirectionArrowObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, mArrowMinAlpha);

            // Starts the kick straight along the facing as a unit vector.
            mKickDirection.x = Mathf.Cos(((int)mPlayerDirection) * 90 * Mathf.Deg2Rad);
            mKickDirection.y = Mathf.Sin(((int)mPlayerDirection) * 90 * Mathf.Deg2Rad);
		}

		// 'Hold' normal kick button
		private void OnKick(float kickFactor)
		{
			mDirectionArrowObj.transform.localScale = this.mArrowMinScale + (this.mArrowMaxScale - this.mArrowMinScale) * kickFactor;
			mDirectionArrowObj.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, Utility.Lerp (this.mArrowMinAlpha, this.mArrowMaxAlpha, kickFactor));
			
			// h holds the vertical axis and v the horizontal one.
			float h = Joystick.instance.Vertical();
			float v = Joystick.instance.Horizontal();

			// With the stick centred, the previous kick direction is kept.
			if (v == 0 && h == 0)
				return;
			
			// Tilts the kick up to half of mfKickAngle off the facing direction, using whichever
			// joystick axis is side-on to that facing.
			float kickAngle = (int)mPlayerDirection * 90 + (((int)mPlayerDirection >= 1 && (int)mPlayerDirection <= 2) ? -1 : 1)  * (((int)mPlayerDirection % 2 == 0) ? h : v) * mfKickAngle / 2;
            // Worked case, assuming mfKickAngle is 60. Facing value 0 with h at 1 gives 0 + 1 * 1
            // * 30 = 30 degrees. Facing value 1 with v at 1 gives 90 - 30 = 60 degrees.
            mKickDirection.x = Mathf.Cos(kickAngle * Mathf.Deg2Rad);
            mKickDirection.y = Mathf.Sin(kickAngle * Mathf.Deg2Rad);


			mDirectionArrowObj.transform.eulerAngles = new Vector3(0, 0, kickAngle);
		}

		// 'Click' run button (push button)
		private void RunInto(float kickFactor)
		{
            SetPlayerNextState(ePlayerState.EPS_IDLE);
            mDirectionArrowObj.SetActive(false);
            // Uses the same min-to-max interpolation as Kick, applied as a charge along the aimed
            // direction.
            SetChargeForce(mKickDirection, mfMinKickForce + (mfMaxKickForce - mfMinKickForce) * kickFactor);
			
		}

		// 'Up' run button (push button)
		private void CancelRunInto ()
		{
            SetPlayerNextState(ePlayerState.EPS_IDLE);
            mDirectionArrowObj.SetActive(false);
		}

		// 'Down' run button (push button)
		private void PrepareRunInto ()
		{
            SetPlayerNextState(ePlayerState.EPS_PREPARE_SKILL);

            mDirectionArrowObj.SetActive(true);
            mDirectionArrowObj.transform.eulerAngles = new Vector3(0, 0, (int)mPlayerDirection * 90);
            mDirectionArrowObj.transform.localScale = mArrowMinScale;
            mDirectionArrowObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, mArrowMinAlpha);

            mKickDirection.x = Mathf.Cos(((int)mPlayerDirection) * 90 * Mathf.Deg2Rad);
            mKickDirection.y = Mathf.Sin(((int)mPlayerDirection) * 90 * Mathf.Deg2Rad);
		}

		// 'Hold' run button (push button)
		private void OnRunInto(float kickFactor)
		{
            mDirectionArrowObj.transform.localScale = this.mArrowMinScale + (this.mArrowMaxScale - this.mArrowMinScale) * kickFactor;
            mDirectionArrowObj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, Utility.Lerp(this.mArrowMinAlpha, this.mArrowMaxAlpha, kickFactor));
			
            float h = Joystick.instance.Vertical();
            float v = Joystick.instance.Horizontal();

            if (v == 0 && h == 0)
                return;

            // Unlike OnKick, the aim follows the stick freely in any direction instead of staying
            // within a cone around the facing.
            mKickDirection.x = v;
            mKickDirection.y = h;
            mKickDirection.Normalize();
            // Atan2 converts the unit vector to the arrow's angle in degrees.
            mDirectionArrowObj.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(mKickDirection.y, mKickDirection.x) * Mathf.Rad2Deg);

            // The facing is turned to the dominant axis of the aim, so it matches the charge
            // direction.
            if (Mathf.Abs(mKickDirection.x) > Mathf.Abs(mKickDirection.y))
            {
                // forward x
                ChangeDirection((mKickDirection.x >= 0 ? ePlayerDirectionEnum.EPD_Right : ePlayerDirectionEnum.EPD_Left));
            }
            else
            {
                // forward y
                ChangeDirection((mKickDirection.y >= 0 ? ePlayerDirectionEnum.EPD_Up : ePlayerDirectionEnum.EPD_Down));
            }
		}
        /// <summary>
        /// Returns false when the character's rect, shifted by moveVec, overlaps any enemy rect.
        /// </summary>
        bool MCCanMove(Vector2 moveVec)
        {
            // The test rect starts at the transform position, the same way CheckColliderWithEnemy
            // builds enemy rects.
            Rect tempPlayerRect = new Rect(new Vector2(transform.position.x, transform.position.y) + moveVec, GetComponent<Collider2D>().bounds.size);
            if (EnemiesManager.instance.CheckColliderWithEnemy(tempPlayerRect))
            {
                return false;
            }
            return true;
        }

    }
