/*
 * Drives an orthographic camera over a bounded map: pinch or mouse wheel changes its size, and a
 * drag or flick sets a target that the camera eases toward, clamped so the view stays between the
 * topLeft and bottomRight markers. Each Update first runs any focus or resize tween, clamps the
 * size into [minCameraSize, maxCameraSize] and refreshes the screen-to-world ratios that
 * cameraCtrl uses to turn pixel deltas into world targets. The followMyTarget,
 * comeBackTheOriginPos, focus and reset methods only set targets, speeds or flags that Update
 * consumes.
 */
using UnityEngine;

//镜头伸缩以及拖动
public class CameraCtrl : MonoBehaviour {

	GlobeData_UI mgGoDa = GlobeData_UI.GetInstance;

	//镜头移动轴心
	public AxisChose myAxis ;
	//镜头最伸缩时的值
	public float maxCameraSize;
	public float minCameraSize;
	//镜头缩放速度
	public float scrollSpeed = 8f;

	//镜头拖动时最远可达到的右下角
	public Transform bottomRight;
	//镜头拖动时最远可达到的左上角
	public Transform topLeft;

	//坐标
	Vector3 bRPos;
	Vector3 tLPos;

	Camera mCamera;
	Vector3 mPosition;
	Vector3 curPosition;

	float mViewSize;
	/// <summary>
	/// World units per screen pixel along x.
	/// </summary>
	float screenToWorld;
	float screenWidth;

	Vector3 lastTouchPos;
	Vector3 curTouchPos;
	Vector3 endTouchPos;
	Vector3 cameraTargetPos;

	Vector2 lastFingerPos_1 ;
	Vector2 lastFingerPos_2 ;

	float moveSpeed;

	float crashDistance;
	public float clippingPlanesFar = 10f;

	public float crashSpeed = 10f;
	float forMobileSpeed = 1f;
	
	public float curCrash = 5f;

	/// <summary>
	/// Negated camera local position at press time. Adding the scaled drag delta and negating again
	/// gives the target, which is the press-time position minus the drag in world units.
	/// </summary>
	Vector3 offset ;
	bool isMobile;
	/// <summary>
	/// While true, offsetTheCameraPos skips easing toward cameraTargetPos. Only a two-finger Began
	/// sets it; single-touch frames after 0.06 s clear it.
	/// </summary>
	bool isMouseMove;

	/// <summary>
	/// Set when no finger is down and cleared by any multi-touch frame, so a single touch counts as
	/// a drag only after every finger of a pinch has lifted.
	/// </summary>
	bool cancelMove;

	float beginTime;
	float endTime;
	float times;
	

	float camX;
	float camY;

	float myOriginSpeed;

	/// <summary>
	/// World width (x) and height (y) of the visible area, refreshed each Update by getSizeState.
	/// </summary>
	Vector3 mSizeViewToWorld;

	float screenToView;

	public bool isStartWithButton;

	public enum AxisChose{
		NoAxis = 0,
		OnlyAxis_X = 1,
		OnlyAxis_Y = -1
	}

	bool isUp;

	//跟随某一个物体
	public	Transform targetFollow ;

	//点击某一个物体进行聚焦
	bool isFocus;
	bool isReset;
	float focusSpeed;

	//点击某一个物体后，重新聚焦
	float mSize;

	private void Awake()
	{
		mgGoDa.myCameraCtrl = this;
		setTheSideOfMyCamera();

		if( Application.platform  == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
		{
			isMobile = true ;

		}else {

			isMobile = false ;

		}
	}
	private void Start()
	{
		mCamera = GetComponent<Camera>();

		mPosition = mCamera.transform.localPosition ;
		curPosition = mPosition;

		camX = curPosition.x;
		camY = curPosition.y;
		
		myOriginSpeed = crashSpeed;


		
		// If either size is left at 0, both are derived from the camera: an orthographic size of
		// 20 gives max 20 and min 5.
		if(minCameraSize == 0 || maxCameraSize == 0 ){
			maxCameraSize =  mCamera.orthographicSize ;
			minCameraSize = maxCameraSize/4;
		}else{
			
		}
		if(clippingPlanesFar != 0){
			
		}else {
			clippingPlanesFar = 10;
		}
		if(scrollSpeed == 0){
			scrollSpeed = 10;
		}else{
			
		}
		if(crashSpeed == 0){
			crashSpeed = 10;
		}else{
			
		}
		if(curCrash == 0){
			curCrash = 5;
		}else{
			
		}

		mCamera.farClipPlane = clippingPlanesFar;
		mCamera.nearClipPlane = -mCamera.farClipPlane;

		// Bounds are cached once in world space, so moving the markers later does not change them.
		bRPos = bottomRight.position ;
		tLPos = topLeft.position;

	}

	void setTheSideOfMyCamera(){
		bottomRight.localPosition = new Vector3(400f , -590 ,0);
		topLeft.localPosition = new Vector3(-400f, 2700 ,0);
	}

	//获取当前视野内世界长宽
	void getSizeState(){
		mSizeViewToWorld = mCamera.ViewportToWorldPoint(new Vector3(1, 1, 0f)) - mCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));

		screenToWorld = Vector3.Distance(mCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)), mCamera.ScreenToWorldPoint(new Vector3(1, 0, 0)));


		screenToView = Vector3.Distance(mCamera.ScreenToViewportPoint(new Vector3(1, 1, 0)), mCamera.ScreenToViewportPoint(new Vector3(0, 0, 0)));
		
	}
	

	private void Update()
	{

		focusTheView();
		resetTheCameraSizeNow();
		
		mViewSize = mCamera.orthographicSize;
		
		mViewSize = Mathf.Abs ( Mathf.Clamp(mViewSize , minCameraSize ,maxCameraSize) );
		
		mCamera.orthographicSize = Mathf.Abs ( Mathf.Clamp(mCamera.orthographicSize , minCameraSize , maxCameraSize ) );
		
		
		getSizeState();
		
		// When canMoveCamera returns true the method returns early, so neither input nor
		// offsetTheCameraPos runs and targets set by followMyTarget are not approached that frame.
		if(mgGoDa.canMoveCamera())
		{
			return ;
		}

		cameraCtrl();
	}

	void cameraCtrl(){
		if(isMobile){
			
			
			if(Input.touchCount < 1){
				cancelMove = true;
			}

			

			if(Input.touchCount == 1 && cancelMove){

				// times accumulates over single-touch frames and is not reset in this class, so
				// after its first 0.06 s every single-touch frame clears isMouseMove.
				times += Time.deltaTime;
				if(times > 0.06f){
					
					isMouseMove = false;
					
				}
					
				lastFingerPos_1 = Vector2.zero;
				lastFingerPos_2 = Vector2.zero;
				
				//按下时，获取当前坐标，以及相机位置
				if(Input.GetTouch (0).phase ==TouchPhase.Began){
					beginTime = RealTime.time;
					
					lastTouchPos = Input.GetTouch(0).position;
					
					offset = -mCamera.transform.localPosition;
					
				}else if(Input.GetTouch (0).phase == TouchPhase.Moved){
					crashSpeed = forMobileSpeed*myOriginSpeed;
					curTouchPos = Input.GetTouch(0).position;
					
					crashDistance = Vector3.Distance(curTouchPos , lastTouchPos) / (endTime - beginTime);
					
					// Example: with the camera at x 10, a finger move of +100 px and screenToWorld
					// 0.05, endTouchPos.x = 5 - 10 = -5, so the target x is 5 and the map follows
					// the finger.
					endTouchPos  =(curTouchPos - lastTouchPos) *  screenToWorld  + offset ;

					cameraTargetPos = -endTouchPos;
					
				}else if(Input.GetTouch (0).phase == TouchPhase.Ended){
					curTouchPos = Input.GetTouch(0).position;
					
					
					
					endTime = RealTime.time;
					crashDistance = Vector3.Distance(curTouchPos , lastTouchPos) / (endTime - beginTime) ;
					
					// A release faster than 1500 px/s within 0.2 s counts as a flick. For 400 px
					// in 0.1 s, that is 4000 px/s, so the drag is scaled by 4000/1000 = 4 and the
					// camera aims four times further.
					if(crashDistance > 1500 && Mathf.Abs(endTime - beginTime) < 0.2f){
						endTouchPos =(curTouchPos - lastTouchPos) *  screenToWorld * crashDistance/1000 + offset ;
						
						crashSpeed = forMobileSpeed*myOriginSpeed / curCrash;
					}else {
						endTouchPos = (curTouchPos - lastTouchPos) *  screenToWorld + offset ;
						
						crashSpeed = forMobileSpeed*myOriginSpeed / curCrash;
					}

					cameraTargetPos = -endTouchPos;
					
				}
				
				//多根手指
			}else if(Input.touchCount > 1){

				cancelMove = false;
				
				if(Input.GetTouch (0).phase ==TouchPhase.Began && Input.GetTouch (1).phase ==TouchPhase.Began){
					isMouseMove = true;
					
					lastFingerPos_1 = Vector2.zero;
					lastFingerPos_2 = Vector2.zero;
				}else if(Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved){
					endTime = RealTime.time;
					
					
					Vector2 newFingerPos_1 = Input.GetTouch (0).position ;
					Vector2 newFingerPos_2 = Input.GetTouch (1).position ;
					
					float fingerDistanceChange = Mathf.Abs( Vector2.Distance (lastFingerPos_1 ,lastFingerPos_2) - Vector2.Distance (newFingerPos_1 ,newFingerPos_2 ) );
					moveSpeed = fingerDistanceChange * screenToView * scrollSpeed ;
					// Zero coordinates mark "no previous sample", so the first moved frame after a
					// reset only stores positions. A finger exactly on x 0 or y 0 is also skipped.
					if(lastFingerPos_1.x != 0 && lastFingerPos_1.y != 0 && lastFingerPos_2.x !=0 && lastFingerPos_2.y !=0){
						// Spreading the fingers by more than 2 px eases the size toward
						// minCameraSize (zoom in). Any other change, including jitter of 2 px or
						// less, eases toward maxCameraSize at a rate proportional to the change.
						if(isEnlarge(lastFingerPos_1 ,lastFingerPos_2 ,newFingerPos_1 ,newFingerPos_2)){
							
							if(mViewSize - moveSpeed > minCameraSize){
								mViewSize = Mathf.Lerp (mViewSize ,minCameraSize,Time.deltaTime*moveSpeed);
							}else {
								mViewSize = minCameraSize;
							}
							
						}else {
							if(mViewSize + moveSpeed < maxCameraSize){
								mViewSize = Mathf.Lerp (mViewSize ,maxCameraSize,Time.deltaTime*moveSpeed);
							}else {
								mViewSize = maxCameraSize;
							}
						}
						
						mViewSize = Mathf.Clamp(mViewSize , minCameraSize ,maxCameraSize);
						mCamera.orthographicSize = mViewSize ;
					}
					
					lastFingerPos_1 = newFingerPos_1;
					lastFingerPos_2 = newFingerPos_2 ;
					
				}else if(Input.GetTouch (0).phase == TouchPhase.Ended){
					if(Input.GetTouch (1).phase == TouchPhase.Ended){
						cancelMove = true;
					}
				}
				
			}
			
			
			
			
			
		}	else {
			
			
			//获取鼠标滚轮值，并调整镜头大小
			if(Input.GetAxis("Mouse ScrollWheel") != 0 ){
				if(mViewSize >= minCameraSize && mViewSize <= maxCameraSize){
					// The wheel delta is scaled by 50 and subtracted, so scrolling forward by 0.1
					// shrinks the size by 5 and zooms in.
					mViewSize -= Input.GetAxis("Mouse ScrollWheel") * 50;
				}else if(mViewSize < minCameraSize){
					mViewSize = minCameraSize;
				}else if(mViewSize > maxCameraSize){
					mViewSize = maxCameraSize;
				}
			}
			mViewSize = Mathf.Clamp(mViewSize , minCameraSize , maxCameraSize);
			mCamera.orthographicSize = mViewSize ;
							
			if(Input.GetMouseButtonDown(0)){
				beginTime = RealTime.time;
				
				lastTouchPos = Input.mousePosition;
				
				offset = -mCamera.transform.localPosition;
				
			}else if(Input.GetMouseButton(0)){
				crashSpeed = myOriginSpeed;
				curTouchPos = Input.mousePosition;
				
				endTouchPos =(curTouchPos - lastTouchPos) *  screenToWorld  + offset ;
				cameraTargetPos = -endTouchPos;
				
			}else if(Input.GetMouseButtonUp(0)){
				
				endTime = RealTime.time;
				
				curTouchPos = Input.mousePosition;
				
				crashDistance = Vector3.Distance(curTouchPos , lastTouchPos) / (endTime - beginTime);
				
				if(crashDistance > 1500 && (endTime - beginTime ) <= 0.2f){
					endTouchPos =(curTouchPos - lastTouchPos) *  screenToWorld * crashDistance/1000 + offset ;
					
					// With defaults, a desktop flick eases at 0.5*10/5 = 1 and a plain release at
					// 0.1*10/5 = 0.2, so the camera coasts slowly to its target.
					crashSpeed = 0.5f*myOriginSpeed / curCrash;
				}else {
					endTouchPos =(curTouchPos - lastTouchPos) *  screenToWorld + offset ;
					
					crashSpeed = 0.1f*myOriginSpeed / curCrash;
				}
				cameraTargetPos = -endTouchPos;
				
				
			}
			
			
		}
		
		offsetTheCameraPos();
	}

	//控制镜头位置
	public void offsetTheCameraPos(){
		curPosition = mCamera.transform.position;
		
		if (!isMouseMove ){
			
			// The ease factor is scaled by the view's width/height ratio times 2. At 9:16 with
			// crashSpeed 10 and a 0.016 s frame, it is 0.016*10*0.5625*2 = 0.18 of the remaining
			// distance.
			camX = Mathf.Lerp( curPosition.x, cameraTargetPos.x, Time.deltaTime * crashSpeed * mSizeViewToWorld.x/mSizeViewToWorld.y*2)  ;
			camY = Mathf.Lerp( curPosition.y, cameraTargetPos.y, Time.deltaTime * crashSpeed * mSizeViewToWorld.x/mSizeViewToWorld.y*2 ) ;
			if(myAxis == AxisChose.NoAxis){
				mCamera.transform.localPosition = new  Vector3(camX ,camY ,curPosition.z);
			}else if(myAxis == AxisChose.OnlyAxis_X){
				mCamera.transform.localPosition = new  Vector3(camX,curPosition.y ,curPosition.z);
			}else if(myAxis == AxisChose.OnlyAxis_Y){
				mCamera.transform.localPosition = new  Vector3(curPosition.x,camY,curPosition.z);
			}

		}else {
		}
		
		
		// These edge clamps run even while isMouseMove freezes easing, keeping half the view width
		// or height inside the cached bounds. If the view is wider than the bounds, the right-edge
		// clamp runs second and wins.
		if(mCamera.transform.position.x - mSizeViewToWorld.x/2 < tLPos.x){
			mCamera.transform.position =new Vector3( tLPos.x + mSizeViewToWorld.x/2 ,mCamera.transform.position.y ,mCamera.transform.position.z); 
		}
		if(mCamera.transform.position.x + mSizeViewToWorld.x/2 > bRPos.x){
			mCamera.transform.position =new Vector3( bRPos.x - mSizeViewToWorld.x/2 ,mCamera.transform.position.y ,mCamera.transform.position.z); 

		}
		
		if(mCamera.transform.position.y - mSizeViewToWorld.y/2 < bRPos.y){
			mCamera.transform.position = new Vector3(mCamera.transform.position.x , bRPos.y + mSizeViewToWorld.y /2,  mCamera.transform.position.z); 
		}
		if(mCamera.transform.position.y + mSizeViewToWorld.y/2 > tLPos.y){
			mCamera.transform.position = new Vector3(mCamera.transform.position.x , tLPos.y - mSizeViewToWorld.y /2, mCamera.transform.position.z); 
		}
	}

	//跟随某一物体
	public void followMyTarget(){
		// Samples the target's position once, so it must be called each frame to keep following a
		// moving object.
		cameraTargetPos = targetFollow.position;
	}
	public void followMyTarget(float mSp ){
		cameraTargetPos =  targetFollow.position;
		crashSpeed  = mSp;
	}
	public void followMyTarget(Transform mTrans ,float mSp ){
		cameraTargetPos = mTrans.position ;
		crashSpeed  = mSp;
	}
	public void comeBackTheOriginPos(Vector3 pos , float speed){
		cameraTargetPos = pos ;
		crashSpeed = speed;
		
	}
	//聚焦
	public void focusToMyTarget(float speed ){
		isFocus = true ;
		focusSpeed = speed ;
	}
	
	/// <summary>
	/// Steps the size toward minCameraSize at focusSpeed and clears the flag once it is within 0.5
	/// of it.
	/// </summary>
	void focusTheView(){
		if(isFocus){
			mCamera.orthographicSize = iTweenLerp.linear(mCamera.orthographicSize , minCameraSize ,Time.deltaTime*focusSpeed );
			
			if(mCamera.orthographicSize - minCameraSize <= 0.5f * 1){
				isFocus = false ;
				return ;
			}
		}
	}
	
	public void resetTheCameraSize(float size , float speed){
		
		if(size != 0){
			focusSpeed = speed;
			mSize = size ;
			isReset = true ;
		}
		
	}
	
	void resetTheCameraSizeNow(){
		
		if(isReset){
			float a = 0 ;
			a += Time.deltaTime ;  
			if(a >= 1 ){
				a = 0 ;
			}
			
			mCamera.orthographicSize = iTweenLerp.linear(mCamera.orthographicSize , mSize ,Time.deltaTime*focusSpeed );
			
			// Update clamps the size after this runs, so a target more than 1 outside
			// [minCameraSize, maxCameraSize] is never reached and the flag stays set.
			if(Mathf.Abs(mCamera.orthographicSize - mSize) <= 1f * 1){
				isReset = false ;
				return ;
			}
		}
		
		
	}



	float oldFingerDistance;
	float newFingerDistance;
	/// <summary>
	/// Returns true only when the finger spread grew by more than 2 px. Shrinking, small changes
	/// and zero-coordinate samples all return false.
	/// </summary>
	bool isEnlarge(Vector2 oP1 ,Vector2 oP2 ,Vector2 nP1 ,Vector2 nP2){	//enlarge，是否放大
		
		if(oP1.x != 0 && oP1.y != 0 && oP2.x !=0 && oP2.y != 0){
			oldFingerDistance = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
			newFingerDistance = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
			
			if(newFingerDistance - oldFingerDistance > 2){
				return true ;
			}else if(oldFingerDistance - newFingerDistance > 2){
				return false ;
			}
			
		}
		return false ;
	}
}
