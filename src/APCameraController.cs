/*
 * Keeps an orthographic camera following the main character and points an arrow toward the ball
 * when it is off screen. Start gets the character and ball from the current game state, measures
 * the camera's half-extents and builds the arrow as a hidden child sprite. Each frame, Update
 * moves the camera toward the character, then aims, places and shows or hides the arrow. OnDestroy
 * removes the arrow.
 */
using GFramework;
using UnityEngine;

public class APCameraController : MonoBehaviour 
{
    MainCharacter mMainCharacter;
    Vector2 mCameraSpeed = new Vector2(1.0f, 1.0f);
    /// <summary>
    /// Half width and half height of the view in world units, filled in Start. For example,
    /// orthographic size 5 on a 1920x1080 screen gives (8.89, 5).
    /// </summary>
    Vector2 mCameraBounds;
    Ball mBall;
    GameObject mBallArrowObj;
    float mArrowLength;
	// Use this for initialization
	void Start () 
    {
        mMainCharacter = ((GFramework.SingletonMono<RalraLia.GameStateManager>.instance.CurrentState) as ActionPhaseState).GetMC();

        mBall = ((GFramework.SingletonMono<RalraLia.GameStateManager>.instance.CurrentState) as ActionPhaseState).GetBall();
        
        mCameraBounds.y = GetComponent<Camera>().orthographicSize;
        mCameraBounds.x = mCameraBounds.y * Screen.width / Screen.height;

        mBallArrowObj = new GameObject(string.Empty, new System.Type[]{typeof(SpriteRenderer)});

        // The arrow keeps its world position when parented, so it moves with the camera and its
        // localPosition is measured from the camera centre.
        mBallArrowObj.transform.SetParent(transform, true);

        mBallArrowObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/arrow");

        mBallArrowObj.SetActive(false);

        mBallArrowObj.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        // World width of the arrow at the 0.2 local scale set above. Update keeps the arrow two of
        // these lengths inside the view edge.
        mArrowLength = mBallArrowObj.GetComponent<SpriteRenderer>().sprite.bounds.size.x * 0.2f;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(mMainCharacter == null)
        {
            return;
        }
        Vector2 aCameraPos = transform.position;
        Vector2 aMCPos = mMainCharacter.gameObject.transform.position;
        Vector2 aDisToMC = aMCPos - aCameraPos;

        // Dead zone: the camera moves on an axis only when the character is more than 45% of the
        // half-extent away, e.g. beyond 4 units horizontally with a half-width of 8.89. It then
        // moves at a fixed mCameraSpeed per second toward the character, whatever the distance.
        if(Mathf.Abs(aDisToMC.x) > mCameraBounds.x * 0.45f)
        {
            transform.position += new Vector3(mCameraSpeed.x, 0, 0) * Time.deltaTime * ((aDisToMC.x > 0) ? 1f : -1f);
        }

        if(Mathf.Abs(aDisToMC.y) > mCameraBounds.y * 0.45f)
        {
            transform.position += new Vector3(0, mCameraSpeed.y, 0) * Time.deltaTime * ((aDisToMC.y > 0) ? 1f : -1f);
        }

        Vector3 aViewportBallPos = GetComponent<Camera>().WorldToViewportPoint(mBall.transform.position);

        Vector2 aBallDir;

        // Viewport coordinates outside 0..1 mean the ball is off screen. Each axis maps to -1, 0
        // or 1, so a ball above and to the right gives (1, 1) and a 45 degree arrow.
        aBallDir.x = aViewportBallPos.x > 1f? 1f: aViewportBallPos.x < 0f? -1f: 0f;

        aBallDir.y = aViewportBallPos.y > 1f? 1f: aViewportBallPos.y < 0f? -1f: 0f;

        mBallArrowObj.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(aBallDir.y, aBallDir.x) * Mathf.Rad2Deg);

        // Shown only while the ball is off screen and is either nearly still (speed at most 0.1)
        // or held.
        mBallArrowObj.SetActive(aBallDir.magnitude > 0 
                                && (mBall.GetVelocity().magnitude <= 0.1f 
                                || mBall.Holder != null));

        // Direction (1, 0) puts the arrow at the right edge minus two arrow lengths, centred
        // vertically. Local z of 1 places it in front of the camera.
        mBallArrowObj.transform.localPosition = new Vector3((mCameraBounds.x - mArrowLength * 2) * aBallDir.x, (mCameraBounds.y - mArrowLength * 2) * aBallDir.y, 1);


	}

    void OnDestroy()
    {
        Destroy(mBallArrowObj);
    }
}
