/*
 * Moves a camera rig in which this object is a pivot that pans over the level, and the main
 * camera's local z serves as the zoom. Update does nothing unless move is set, which
 * CameraControlHelper does while its control is pressed. Each frame it applies touch panning and
 * pinch zoom, then key, edge-mouse and scroll-wheel input. It then sets the camera's local z and
 * finally clamps the pivot to the LevelSettings bounds, which widen as the camera zooms in.
 */
using UnityEngine;

public class CameraControlNew : MonoBehaviour {

	public bool move;
	public bool avoidClipping = false;
	public Transform camT; //The camera
	
	
	public bool enableMousePanning = false;
	
	public float panSpeed = 5;
	public float zoomSpeed = 5;
	
	//current distance from camera to gameObject.
	private float currentZoom;
	
	public bool enableMouseZoom = true;
	
	public bool enableKeyPanning = true;
	
	public int mousePanningZoneWidth = 10;
	
	public bool enableTouchPan = true;
	public bool enableTouchZoom = true;
	/// <summary>
	/// 9999,9999,9999 marks that no earlier touch position is known, so the first Moved frame only
	/// records a position.
	/// </summary>
	private Vector3 lastTouchPos = new Vector3(9999,9999,9999);
	/// <summary>
	/// Pan direction from the last drag, opposite to the finger's motion; it is damped each frame
	/// after use.
	/// </summary>
	private Vector3 moveDir = Vector3.zero;
	
	public float rotationSpeed = 1.0f;
	private float initialMousePosX = 0.0f;
	private float initialMousePosY = 0.0f;
	private float initialRotX = 0.0f;
	private float initialRotY = 0.0f;
	
	public float minPosX = -10.0f;
	public float maxPosX = 10.0f;
	
	public float minPosZ = -10.0f;
	public float maxPosZ = 10.0f;
	
	public float minZoomDistance = 8.0f;
	public float maxZoomDistance = 15.0f;
	
	/// <summary>
	/// Pinch zoom rate in pixels of finger-spread change. Positive values move the camera forward,
	/// and the rate decays every frame.
	/// </summary>
	private float touchZoomSpeed = 0;
	private bool rCast = false;

	private Transform thisT;

	/// <summary>
	/// camT is always replaced by the main camera here, whatever the inspector set.
	/// </summary>
	void Awake(){
		thisT = transform;
		camT = Camera.main.transform;
	}

	// Use this for initialization
	void Start () {
		// Start overrides the inspector: it sets pan speed 6 and the level bounds, and leaves
		// touch-only input with mouse and key controls off. minZoomDistance is floored at 1 after
		// LevelSettings, and currentZoom starts from the camera's current local z.
		panSpeed = 6;
		LevelSettings();
		minZoomDistance = Mathf.Max(1,minZoomDistance);
		currentZoom = camT.localPosition.z;
		enableMouseZoom = false;
		enableMousePanning = false;
		enableKeyPanning = false;
		enableTouchPan = true;
		enableTouchZoom = true;
	}

	/// <summary>
	/// Turns off both touch inputs; the key and mouse flags are left as they are.
	/// </summary>
	public void DisableControl(){
		enableTouchPan = false;
		enableTouchZoom = false;
	}

	public void EnableControl(){
		enableTouchPan = true;
		enableTouchZoom = true;
	}

	// Update is called once per frame
	void Update () {

		// Nothing runs while move is false, the bound clamp included.
		if(move){
		
			//TOUCH PANNING
			if(enableTouchPan){
				
				// Only the pivot's yaw is used, so drags pan across the ground plane even if the
				// rig is pitched.
				Quaternion rotation = Quaternion.Euler(0,transform.eulerAngles.y,0);
				
				// Only a one-finger drag pans. Any other touch count forgets the last position, so
				// the next drag starts fresh.
				if(Input.touchCount == 1){ //Check for single touch
					Touch touch = Input.touches[0];
					if(touch.phase == TouchPhase.Moved){
						Vector3 touchPos = touch.position;
						if(lastTouchPos != new Vector3(9999,9999,9999))
						{
							// The pixel delta is flattened to x/z and normalized, so pan speed
							// does not depend on finger speed. For example, a 30 px rightward drag
							// gives moveDir (-1,0,0).
							touchPos -= lastTouchPos;
							moveDir = (new Vector3(touchPos.x,0,touchPos.y)).normalized * -1;
						}
						lastTouchPos = touch.position;
					}
				}
				else
				{
					lastTouchPos = new Vector3(9999,9999,9999);
				}
				
				// The direction is converted to local space because Translate works in local space
				// by default. The factor 2 doubles pan speed.
				Vector3 panDirection = thisT.InverseTransformDirection(rotation * moveDir)*2;
				thisT.Translate(panDirection * panSpeed * Time.deltaTime);
				// Multiplying by deltaTime shrinks the leftover motion almost to nothing, for
				// example by 0.016 at 60 fps, so panning stops a frame or two after the finger
				// does.
				moveDir = moveDir * Time.deltaTime;
			}
			
			
			
			if(enableTouchZoom){
				
				if(Input.touchCount == 2){ //Check for two touches
					Touch touch1 = Input.touches[0];
					Touch touch2 = Input.touches[1];
					
					
					if(touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
					{
						
						// Rebuilds last frame's finger-to-finger vector by subtracting each
						// touch's delta.
						Vector3 dirOld = touch1.position - touch1.deltaPosition - (touch2.position-touch2.deltaPosition);
						Vector3 dir = touch1.position - touch2.position;
						
						float dotAngle = Vector3.Dot(dirOld.normalized,dir.normalized);
						
						// An absolute dot above 0.7 means the line between the fingers stayed
						// roughly parallel, so the gesture counts as a pinch. For example, fingers
						// moving from 100 to 120 px apart give touchZoomSpeed 20.
						if(Mathf.Abs(dotAngle) > 0.7f){
							touchZoomSpeed = dir.magnitude - dirOld.magnitude;
						}
						
					}
				}
				
				// A negative speed (fingers closing) moves the camera back only while it is nearer
				// than maxZoomDistance to the pivot. A positive speed moves it forward only while
				// it is farther than minZoomDistance.
				if(touchZoomSpeed < 0)
				{
					if(Vector3.Distance(camT.position,thisT.position)<maxZoomDistance)
					{
						camT.Translate(Vector3.forward * Time.deltaTime * zoomSpeed * touchZoomSpeed);
						currentZoom += Time.deltaTime * zoomSpeed * touchZoomSpeed;
					}
				}
				else if (touchZoomSpeed > 0)
				{
					if(Vector3.Distance(camT.position,thisT.position)>minZoomDistance)
					{
						camT.Translate(Vector3.forward * Time.deltaTime * zoomSpeed * touchZoomSpeed);
						currentZoom += Time.deltaTime * zoomSpeed * touchZoomSpeed;
					}
				}
				
				// Decays the speed so the zoom eases out after the fingers stop; at 50 fps the
				// factor is 0.92 per frame.
				touchZoomSpeed = touchZoomSpeed * (1-Time.deltaTime*4);
				
			}
			
			
			
			
			Quaternion rot = Quaternion.Euler(0,thisT.eulerAngles.y,0);
			
			
			//KEY PANNING
			if(enableKeyPanning)
			{
				if(Input.GetButton ("Horizontal")){
					// For keys the raw axis is -1, 0 or 1, so key panning has no smoothing.
					Vector3 right = transform.InverseTransformDirection(rot * Vector3.right);
					thisT.Translate( right * panSpeed * Time.deltaTime * Input.GetAxisRaw("Horizontal"));
				}
				if(Input.GetButton ("Vertical")){
					Vector3 forward = transform.InverseTransformDirection(rot * Vector3.forward);
					thisT.Translate(forward * panSpeed * Time.deltaTime * Input.GetAxisRaw("Vertical"));
				}
			}
			
			//MOUSE PANNING
			if(enableMousePanning){
				Vector3 mPos = Input.mousePosition;
				
				Vector3 right = transform.InverseTransformDirection(rot * Vector3.right);
				// A cursor at or beyond an edge pans at triple speed, and one within
				// mousePanningZoneWidth pixels of it pans at normal speed. With the default 10 px,
				// x = 5 pans left at panSpeed.
				if(mPos.x <= 0)
					thisT.Translate( right * panSpeed * Time.deltaTime * -3);
				else if(mPos.x <= mousePanningZoneWidth)
					thisT.Translate(right * panSpeed * Time.deltaTime * -1);
				else if(mPos.x >= Screen.width)
					thisT.Translate(right * panSpeed * Time.deltaTime * 3);
				else if(mPos.x > Screen.width - mousePanningZoneWidth)
					thisT.Translate(right * panSpeed * Time.deltaTime * 1);
				
				Vector3 forward = transform.InverseTransformDirection(rot * Vector3.forward);
				if(mPos.y <= 0)
					thisT.Translate( forward * panSpeed * Time.deltaTime * -3);
				else if(mPos.y <= mousePanningZoneWidth)
					thisT.Translate(forward * panSpeed * Time.deltaTime * -1);
				else if(mPos.y >= Screen.height)
					thisT.Translate(forward * panSpeed * Time.deltaTime * 3);
				else if(mPos.y > Screen.height - mousePanningZoneWidth)
					thisT.Translate(forward * panSpeed * Time.deltaTime * 1);
			}
			
			if(enableMouseZoom){
				//MOUSE SCROLLWHEEL ZOOMING
				float scroll = Input.GetAxis("Mouse ScrollWheel");
				if( scroll != 0)
				{
					currentZoom += zoomSpeed * scroll;
					// currentZoom stays between -maxZoomDistance and -minZoomDistance, for example
					// -15 to -8, since the zoom is a negative local z.
					currentZoom = Mathf.Clamp(currentZoom, -maxZoomDistance,-minZoomDistance);
				}
			}

			
			
			//LERPING THE ZOOM
			float z =0.0f;
			
			if(avoidClipping){
				Vector3 forward = thisT.TransformPoint( new Vector3(0,0,currentZoom));
				Vector3 direction = forward - thisT.position;
				
				float distance = Vector3.Distance(forward,thisT.position);
				
				RaycastHit hitInfo;
				// Casts from the pivot toward where currentZoom would put the camera, across that
				// full distance.
				rCast = Physics.Raycast(thisT.position, direction, out hitInfo, distance);
				
				// Only a hit brings the camera in front of what it hit; else it keeps the full zoom.
				if(rCast)
					distance = Vector3.Distance(hitInfo.point,thisT.position)*0.85f;
				
				
				// A factor of deltaTime*50 reaches 1 at 50 fps or lower, so the camera moves there
				// almost at once. The distance is negated to match the negative zoom.
				z = Mathf.Lerp(camT.localPosition.z, -distance, Time.deltaTime*50);
				camT.localPosition = new Vector3(camT.localPosition.x, camT.localPosition.y, z);
			}else{
				z = Mathf.Lerp(camT.localPosition.z,currentZoom,Time.deltaTime*3);
				z = Mathf.Clamp(currentZoom, -maxZoomDistance,-minZoomDistance);
				camT.localPosition = new Vector3(camT.localPosition.x,camT.localPosition.y,z);
			}
			// z is negative, so extraDist is how far the camera sits inside maxZoomDistance. With
			// max 15, z = -15 gives 0 and z = -8 gives 7, which widens the x bounds by 7 and the z
			// bounds by 7/4.5 (about 1.56), so a closer camera may pan further.
			float extraDist = maxZoomDistance + z;
			
			float posX = Mathf.Clamp(thisT.position.x, minPosX-extraDist, maxPosX+extraDist);
			float posZ = Mathf.Clamp(thisT.position.z, minPosZ-extraDist/4.5f, maxPosZ+extraDist/4.5f);
			
			thisT.position = new Vector3(posX, thisT.position.y, posZ);
		}
	}

	/// <summary>
	/// Sets the pan bounds and zoom limits for DfManagerInGame.gameLevel 1 to 10; any other level
	/// keeps the inspector values.
	/// </summary>
	void LevelSettings(){
		switch(DfManagerInGame.gameLevel){
		case 1:
				minPosX = 0.0f;
				maxPosX = 12.0f;
				
				minPosZ = 2.0f;
				maxPosZ = 8.0f;
				
				minZoomDistance = 8.0f;
				maxZoomDistance = 15.0f;
				
				break;
		
		case 2:
				// Level 2 sets equal x bounds, so x can move only within the extraDist margin
				// gained by zooming in.
				minPosX = 8.0f;
				maxPosX = 8.0f;
				
				minPosZ = 9.0f;
				maxPosZ = 12.0f;
				
				minZoomDistance = 8.0f;
				maxZoomDistance = 15.0f;
			
				break;

		case 3:
				minPosX = 3.0f;
				maxPosX = 15.0f;
				
				minPosZ = 4.5f;
				maxPosZ = 8.0f;
				
				minZoomDistance = 6.0f;
				maxZoomDistance = 15.0f;
				
				break;
		
		case 4:
				minPosX = 7.0f;
				maxPosX = 13.0f;
				
				minPosZ = 0.0f;
				maxPosZ = 10.0f;
				
				minZoomDistance = 6.0f;
				maxZoomDistance = 15.0f;
				
				break;
		
		case 5:
				minPosX = 4.0f;
				maxPosX = 20.0f;
				
				minPosZ = 2.0f;
				maxPosZ = 9.0f;
				
				minZoomDistance = 7.0f;
				maxZoomDistance = 15.0f;
				
				
				break;
		
		case 6:
				minPosX = 5.0f;
				maxPosX = 12.0f;
				
				minPosZ = 4.0f;
				maxPosZ = 12.0f;
				
				minZoomDistance = 6.0f;
				maxZoomDistance = 15.0f;
				
				break;
		
		case 7:
				minPosX = 5.0f;
				maxPosX = 12.0f;
				
				minPosZ = 5.0f;
				maxPosZ = 10.0f;
				
				minZoomDistance = 8.0f;
				maxZoomDistance = 15.0f;
				
				break;
		
		case 8:
				minPosX = 9.0f;
				maxPosX = 14.0f;
				
				minPosZ = 7.0f;
				maxPosZ = 14.0f;
				
				minZoomDistance = 7.0f;
				maxZoomDistance = 15.0f;
				
				break;
		
		// Level 9 caps the zoom-out distance at 12 rather than 15, which also shrinks extraDist
		// for a given z.
		case 9:
				minPosX = 4.0f;
				maxPosX = 20.0f;
				
				minPosZ = 9.0f;
				maxPosZ = 11.0f;
				
				minZoomDistance = 7.0f;
				maxZoomDistance = 12.0f;
				
				break;
		
		case 10:
				minPosX = 9.0f;
				maxPosX = 19.0f;
				
				minPosZ = 9.0f;
				maxPosZ = 14.0f;
				
				minZoomDistance = 7.0f;
				maxZoomDistance = 15.0f;
				
				break;
		
		}
	}
}
