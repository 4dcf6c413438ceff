/*
 * Shows a 3D model as part of the GUI. It builds an orthographic camera at pointHandle that draws
 * one layer into a sub-rectangle of the screen, and parents a front model and a back model under
 * that camera. UpdateModel, called from Start, destroys the previous camera and builds a new one.
 * It then sets the viewport through ChangeLocation and places the models through ChangeObject,
 * which parents to cameraShow and so must run after the camera exists. FixedUpdate can spin the
 * front model around the vertical axis through pointHandle.
 */
using UnityEngine;

public class ShowGuiModel : MonoBehaviour  {
	
	public string guiName = "ShowGuiModel";
	
	
	public GameObject objectInput;
	public GameObject objectBack;
	
	public Vector3 pointHandle = new Vector3(0f, 25f, 0f);
	
	public Rect locationShow = new Rect(0f, 0f, 0f, 0f);
	
	public Vector3 pointObject = new Vector3(0f, -1f, 0f);
	public Vector3 rotateObject = new Vector3(0f, 180f, 0f);
	
	public Vector3 pointObjectBack = new Vector3(0f, -1f, 0.5f);
	public Vector3 rotateObjectBack = new Vector3(0f, 180f, 0f);
	
	public bool autoRotate = false;
	
	public float sizeCamera = 1f;
	public int depthCamera = 1;
	public Vector2 nearFarCamera = new Vector2(-1f, 1f);
	public string layerShow = "Default";
	public CameraClearFlags camFlags = CameraClearFlags.Depth;
	
	public float speedRotate = 30f;
	
	public bool useInstantiateObject = true;
	public bool useInstantiateObjectBack = true;
	
	/// <summary>
	/// These are the camera root and the front and back models placed under it; destroying
	/// cameraShow takes its children with it.
	/// </summary>
	private GameObject cameraShow;
	private GameObject objectShow;
	private GameObject objectHide;
	
	
	void Start (){
		this.UpdateModel();
	}
	
	public void UpdateModel (){
		this.RemoveModel();
		cameraShow = new GameObject();
		cameraShow.name = guiName;
		cameraShow.transform.position = pointHandle;
		Camera cameraComponent = cameraShow.AddComponent<Camera>();
		cameraComponent.clearFlags = camFlags;
		// The camera renders the named layer alone.
		cameraComponent.cullingMask = 1 << LayerMask.NameToLayer(layerShow);
		cameraComponent.orthographic = true;
		cameraComponent.orthographicSize = sizeCamera;
		cameraComponent.nearClipPlane = nearFarCamera.x;
		cameraComponent.farClipPlane = nearFarCamera.y;
		cameraComponent.depth = depthCamera;
		this.ChangeLocation(locationShow);
		this.ChangeObject(objectInput, objectBack, true);
	}
	
	void FixedUpdate (){
		if(autoRotate == true && objectShow != null){
			// Turns speedRotate degrees per second, so 30 with a 0.02 s fixed step gives 0.6
			// degrees per call.
			objectShow.transform.RotateAround(pointHandle, Vector3.up, speedRotate * Time.fixedDeltaTime);
		}
	}
	
	public void ChangeObject (GameObject newObject, GameObject newObjectBack, bool resetAngles){
		if(newObject != null){
			objectInput = newObject;
			// With no previous model the angles default to rotateObject. With one, its current
			// local angles are kept, so a swap with resetAngles false holds the turned pose.
			Vector3 objAngles = rotateObject;
			if(objectShow != null){
				objAngles = objectShow.transform.localEulerAngles;
				Destroy(objectShow);
			}
			if(useInstantiateObject == true){
				objectShow = Instantiate(newObject, Vector3.zero, Quaternion.identity) as GameObject;
			} else {
				// The passed object itself is moved under the camera, so the next change destroys
				// that object.
				objectShow = newObject;
			}
			objectShow.transform.parent = cameraShow.transform;
			objectShow.transform.localPosition = pointObject;
			if(resetAngles == true){
				objectShow.transform.localEulerAngles = rotateObject;
			} else {
				objectShow.transform.localEulerAngles = objAngles;
			}
		}
		if(newObjectBack != null){
			objectBack = newObjectBack;
			Vector3 objAngles = rotateObjectBack;
			if(objectHide != null){
				objAngles = objectHide.transform.localEulerAngles;
				Destroy(objectHide);
			}
			if(useInstantiateObjectBack == true){
				objectHide = Instantiate(newObjectBack, Vector3.zero, Quaternion.identity) as GameObject;
			} else {
				objectHide = newObjectBack;
			}
			objectHide.transform.parent = cameraShow.transform;
			objectHide.transform.localPosition = pointObjectBack;
			if(resetAngles == true){
				objectHide.transform.localEulerAngles = rotateObjectBack;
			} else {
				objectHide.transform.localEulerAngles = objAngles;
			}
		}
	}
	
	public void ChangeLocation (Rect newLocation){
		if(cameraShow != null){
			Camera cameraComponent = cameraShow.gameObject.GetComponent<Camera>();
			if(cameraComponent != null){
				// locationShow keeps the layout rect; the viewport rect is worked out from it.
				locationShow = newLocation;
				// Divides by Modules.GetKTCScenes() to get normalized values and flips y, because
				// the layout counts from the top while Camera.rect starts at the bottom. For
				// example, (100, 50, 200, 150) over (800, 600) gives width 0.25, height 0.25, x
				// 0.125 and y 1 - 0.083 - 0.25 = 0.667.
				Rect viewport = newLocation;
				viewport.width = viewport.width / Modules.GetKTCScenes().x;
				viewport.height = viewport.height / Modules.GetKTCScenes().y;
				viewport.x = viewport.x / Modules.GetKTCScenes().x;
				viewport.y = 1f - viewport.y / Modules.GetKTCScenes().y - viewport.height;
				cameraComponent.rect = viewport;
			}
		}
	}
	
	public void RemoveModel (){
		if(cameraShow != null){
			Destroy(cameraShow);
		}
	}
	
}
