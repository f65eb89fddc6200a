/*
 * A skill clones a cooldown button prefab onto a layout slot in the current menu. The button's
 * events drive the owner: pressing aims through OnPrepareSkill, releasing requests EPS_SKILL, and
 * cancelling returns to EPS_IDLE. Update is meant to run every frame: it enables or disables the
 * button from CanCastSkill and, while aiming, rotates the owner's direction arrow from the
 * joystick. Subclasses must assign mSkillData and mOwner before calling Init, because Init reads
 * the config images and cooldown and the handlers use the owner. Without a button, preparing sets
 * EPS_PREPARE_SKILL directly instead of aiming.
 */
using UnityEngine;
using QuariRix.Config;

public class BaseSkill{
    #region variables
    public Skill.eSkillId SkillId {get;protected set;}
    protected Player mOwner;
    protected bool mShowArrow;
    Vector3 mArrowMinScale = new Vector3(0.2f,0.2f,1f);
    Vector3 mArrowMaxScale = new Vector3(0.8f,0.8f,1f);

    /// <summary>
    /// Last aim direction, kept while the joystick is centred so the arrow and the cast keep the
    /// same heading; starts pointing right.
    /// </summary>
    public Vector3 mLastArrowDir = Vector3.right;
    /// <summary>
    /// Per-instance field, so each skill object loads the prefab itself on its first Init.
    /// </summary>
    ButtonWithHoldValue mButtonTemplate = null;
    /// <summary>
    /// Stays null when the skill is built without a slot, which switches prepare, cancel, update
    /// and ForceCancel onto their buttonless paths.
    /// </summary>
    protected ButtonWithHoldValue mButton = null;
    protected Skill.ConfigSkill mSkillData = null;
    #endregion

    public BaseSkill(){
        
    }

    virtual public void Init(RectTransform buttonTransform){
        if (mButtonTemplate == null) {
            mButtonTemplate = Resources.Load<ButtonWithHoldValue>("Prefabs/UI/Button/ButtonCooldown");
        }
        if (buttonTransform != null) {
            mButton = GameObject.Instantiate<ButtonWithHoldValue>(mButtonTemplate);

            // Every layout property of the placeholder slot is copied so the clone fills the same
            // rect; SetParent with worldPositionStays false then keeps these values as local
            // values under the current menu.
            mButton.transform.position                      = buttonTransform.position;
            mButton.GetComponent<RectTransform>().position  = buttonTransform.position;
            mButton.GetComponent<RectTransform>().pivot     = buttonTransform.pivot;
            mButton.GetComponent<RectTransform>().rotation  = buttonTransform.rotation;
            mButton.GetComponent<RectTransform>().localScale= buttonTransform.localScale;
            mButton.GetComponent<RectTransform>().sizeDelta = buttonTransform.sizeDelta;
            mButton.GetComponent<RectTransform>().anchorMax = buttonTransform.anchorMax;
            mButton.GetComponent<RectTransform>().anchorMin = buttonTransform.anchorMin;
            mButton.GetComponent<RectTransform>().anchoredPosition  = buttonTransform.anchoredPosition;
            mButton.GetComponent<RectTransform>().anchoredPosition3D= buttonTransform.anchoredPosition3D;
            mButton.GetComponent<RectTransform>().offsetMax = buttonTransform.offsetMax;
            mButton.GetComponent<RectTransform>().offsetMin = buttonTransform.offsetMin;
            mButton.transform.SetParent(GFramework.SingletonMono<RalraLia.MenuManager>.instance.GetCurrentMenu().transform,false);

            // Image[0] and Image[1] are the two images passed to the button, and Cooldown sets its
            // timer, so mSkillData must already be assigned here.
            mButton.Setup(mSkillData.Type, mSkillData.Image[0], mSkillData.Image[1], mSkillData.Cooldown);
        }
        if (mButton != null) {
            mButton.mButtonDownEvent = ()=>{
                OnPrepareSkill();
            };
            // Release hides the arrow and stops aiming before asking for the skill state; holdTime
            // is not used here.
            mButton.mButtonUpEvent = (float holdTime) => {
                if (mButton != null) {
                    mOwner.GetComponent<MainCharacter>().mDirectionArrowObj.SetActive(false);
                }
                mShowArrow = false;

                mOwner.SetPlayerNextState(Player.ePlayerState.EPS_SKILL);
                
            };
            mButton.mButtonCancelEvent = () => {
                OnCancelSkill();
            };
        }
    }

    /// <summary>
    /// Registers this skill as the owner's current one, then picks an initial aim: toward the
    /// closest enemy if one is reported, otherwise along the facing direction.
    /// </summary>
    virtual public void OnPrepareSkill(){
        mOwner.mCurrentSkill = this;
        mShowArrow = true;

        if (mButton != null) {
            // auto change direction if have enemy near
            Vector3 closestEnemyPos = GFramework.SingletonMono<EnemiesManager>.instance.GetClosestEnemyPosition(mOwner.transform.position);
            // A zero position is treated here as "no enemy"; z is flattened so the aim stays in
            // the 2D plane.
            if (closestEnemyPos != Vector3.zero) {
                this.mLastArrowDir = closestEnemyPos - mOwner.transform.position;
                this.mLastArrowDir.z = 0;
                mLastArrowDir.Normalize();

                // The larger axis decides facing: for a direction of (0.6, -0.8), |x| < |y| and y
                // < 0, so the owner turns Down; equal magnitudes fall to the vertical branch.
                if (Mathf.Abs(mLastArrowDir.x) > Mathf.Abs(mLastArrowDir.y))
                {
                    mOwner.ChangeDirection(mLastArrowDir.x>=0?Player.ePlayerDirectionEnum.EPD_Right:Player.ePlayerDirectionEnum.EPD_Left);
                }
                else{
                    mOwner.ChangeDirection(mLastArrowDir.y>=0?Player.ePlayerDirectionEnum.EPD_Up:Player.ePlayerDirectionEnum.EPD_Down);
                }
            }
            else{
                switch (mOwner.GetDirection()) {
                case Player.ePlayerDirectionEnum.EPD_Right:
                    mLastArrowDir = Vector3.right;
                    break;
                case Player.ePlayerDirectionEnum.EPD_Up:
                    mLastArrowDir = Vector3.up;
                    break;
                case Player.ePlayerDirectionEnum.EPD_Left:
                    mLastArrowDir = Vector3.left;
                    break;
                case Player.ePlayerDirectionEnum.EPD_Down:
                    mLastArrowDir = Vector3.down;
                    break;
                }
            }
        }
        else{
            mOwner.SetPlayerNextState(Player.ePlayerState.EPS_PREPARE_SKILL);
        }
    }
    virtual public void OnCancelSkill(){
        if (mButton != null) {
            mOwner.GetComponent<MainCharacter>().mDirectionArrowObj.SetActive(false);
        }
        mOwner.SetPlayerNextState(Player.ePlayerState.EPS_IDLE);
        mShowArrow = false;
    }
    virtual public void OnCastSkill(){
        if (mButton != null) {
            mOwner.GetComponent<MainCharacter>().mDirectionArrowObj.SetActive(false);
        }
        mShowArrow = false;
    }

    /// <summary>
    /// Runs only with a button; the enabled state is re-evaluated each call so cooldown-independent
    /// conditions like ball possession show immediately.
    /// </summary>
    public virtual void Update(float dt) {
        if (mButton != null) {
            if (CanCastSkill() == true) {
                mButton.Enable();
            }
            else{
                mButton.Disable();
            }

            if (mShowArrow) {
                float h = GFramework.SingletonMono<Joystick>.instance.Horizontal();
                float v = GFramework.SingletonMono<Joystick>.instance.Vertical();
                
                Vector3 dir = new Vector3(h,v,0);
                // A centred stick keeps the previous aim; input (3, 4) normalizes to (0.6, 0.8)
                // and becomes the new mLastArrowDir.
                if (!dir.Equals(Vector3.zero))
                {
                    dir = dir.normalized;
                    mLastArrowDir = dir;
                }
                else{
                    dir = mLastArrowDir;
                }
                
                mOwner.GetComponent<MainCharacter>().mDirectionArrowObj.SetActive(true);
                // Atan2 in degrees rotates the arrow about z: right is 0, up 90, left 180, down
                // -90.
                mOwner.GetComponent<MainCharacter>().mDirectionArrowObj.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(dir.y,dir.x) * Mathf.Rad2Deg);
            }
        }
    }

    /// <summary>
    /// With a button, cancelling is handed to the button; without one, OnCancelSkill runs directly.
    /// </summary>
    public void ForceCancel(){
        if (mButton != null) {
            mButton.ForceCancel();
        }
        else{
            OnCancelSkill();
        }
    }

    /// <summary>
    /// Base skills are always castable; subclasses override this to gate the button.
    /// </summary>
    protected virtual bool CanCastSkill(){
        return true;
    }

    public string GetPrepareSkillAnimationName(){
        return mSkillData.mPrepareSkillAniName;
    }

    public string GetSkillAnimationName(){
        return mSkillData.mSkillAniName;
    }
}
