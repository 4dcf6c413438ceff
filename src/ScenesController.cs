using UnityEngine;

/// <summary>
/// Drag handler of a page camera. A drag on the open scene pans the camera over the map. While
/// Modules.allowMoveBut is on, dragging a Buttons, BoardInforSetting or MapController marked
/// activeMove moves it, and a two-finger pinch on one marked activeZoom resizes it; the new place
/// is saved on release.
/// </summary>
public class ScenesController : MonoBehaviour {
	public float giaSoMoveMap = 0.01f;		// Hệ số kéo bản đồ (0: nền đứng yên)
	public float giaSoMoveOther = 1f;		// Hệ số di chuyển nút, bảng, bản đồ nhỏ
	public float giaSoZoomOther = 0.005f;	// Hệ số phóng to khi chụm hai ngón

	private Component dragTarget;			// Đối tượng đang kéo (null: kéo bản đồ)
	private bool dragMap = false;			// Kéo bắt đầu ở vùng trống
	private bool dragging = false;			// Đã vượt bán kính click
	private Vector2 mouseDown, mouseOld;	// Tọa độ chuột (y hướng lên)
	private Component zoomTarget;			// Đối tượng đang phóng to
	private bool pinching = false;
	private float touchDistanceOld;			// Khoảng cách hai ngón (đơn vị thiết kế)

	void Update () {
		// Không nhận khi đang chuyển trang, mở hộp thoại hay chat
		if (!Modules.EffectPageIsDone (transform) || Modules.MessageBoxIsShow (transform) || Modules.chatShow) {
			EndDrag ();
			EndPinch ();
			return;
		}
		// Hai ngón: phóng to
		if (Input.touchCount >= 2) {
			EndDrag ();
			HandlePinch ();
			return;
		}
		EndPinch ();

		if (Input.GetMouseButtonDown (0)) {
			mouseDown = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			mouseOld = mouseDown;
			dragging = false;
			dragTarget = Modules.allowMoveBut ? FindTarget (ToGuiPoint (mouseDown), true) : null;
			// The map pans only from a press that no 2D element took.
			dragMap = dragTarget == null && !Modules.CheckClickButton (Input.mousePosition, transform);
		}
		else if (Input.GetMouseButton (0)) {
			if (dragTarget == null && !dragMap)
				return;
			Vector2 mouseNow = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			// Moves within the click radius stay a tap, so they move nothing.
			if (!dragging) {
				if (Vector2.Distance (mouseNow, mouseDown) <= Modules.GetRadiusClick ())
					return;
				dragging = true;
			}
			Vector2 tyLe = Modules.GetPercentageScenes ();
			// Delta in design units, y up.
			Vector2 delta = new Vector2 ((mouseNow.x - mouseOld.x) / tyLe.x, (mouseNow.y - mouseOld.y) / tyLe.y);
			mouseOld = mouseNow;
			if (dragTarget != null)
				MoveTarget (dragTarget, new Vector2 (delta.x, -delta.y) * giaSoMoveOther);
			else if (dragMap)
				PanMap (delta);
		}
		else if (Input.GetMouseButtonUp (0))
			EndDrag ();
	}

	// Kéo camera ngược hướng ngón tay (x theo x, z theo chiều lên như joystick)
	void PanMap(Vector2 delta){
		if (giaSoMoveMap == 0f || Modules.CheckStatusJoystick (transform))
			return;
		// Following a unit pulls the camera back every frame, so no pan then.
		CameraController cameraController = GetComponent<CameraController> ();
		if (cameraController != null && cameraController.moveFollow)
			return;
		transform.position -= new Vector3 (delta.x, 0f, delta.y) * giaSoMoveMap;
	}

	void HandlePinch(){
		Touch touchZero = Input.GetTouch (0);
		Touch touchOne = Input.GetTouch (1);
		float distance = Vector2.Distance (touchZero.position, touchOne.position) / Modules.GetPercentageScenes ().x;
		if (!pinching) {
			// The target is the element under the middle of the two fingers.
			pinching = true;
			touchDistanceOld = distance;
			Vector2 middle = (touchZero.position + touchOne.position) / 2f;
			zoomTarget = Modules.allowMoveBut ? FindTarget (ToGuiPoint (middle), false) : null;
			return;
		}
		if (zoomTarget == null || distance == touchDistanceOld)
			return;
		// Fingers apart grow it, together shrink it: 100 units apart with 0.005 gives 1.5 times.
		ZoomTarget (zoomTarget, 1f + (distance - touchDistanceOld) * giaSoZoomOther);
		touchDistanceOld = distance;
	}

	void EndDrag(){
		if (dragTarget != null && dragging)
			SaveTarget (dragTarget);
		dragTarget = null;
		dragMap = false;
		dragging = false;
	}

	void EndPinch(){
		if (zoomTarget != null)
			SaveTarget (zoomTarget);
		zoomTarget = null;
		pinching = false;
	}

	// Input (y up) to GUI (y down)
	Vector2 ToGuiPoint(Vector2 point){
		return new Vector2 (point.x, Screen.height - point.y);
	}

	// The topmost (lowest zIndex) movable or zoomable element at the point. Boards are moved by
	// their title bar, so their sliders still drag.
	Component FindTarget(Vector2 point, bool move){
		Component target = null;
		int zIndex = int.MaxValue;
		foreach (Buttons b in GetComponents<Buttons>()) {
			if (b.showAway && (move ? b.activeMove : b.activeZoom) && b.zIndex < zIndex && b.GetLocationDeath ().Contains (point)) {
				target = b;
				zIndex = b.zIndex;
			}
		}
		foreach (BoardInforSetting b in GetComponents<BoardInforSetting>()) {
			Rect area = move ? b.GetLocationAttack () : b.GetLocationDeath ();
			if ((move ? b.activeMove : b.activeZoom) && b.zIndex < zIndex && area.Contains (point)) {
				target = b;
				zIndex = b.zIndex;
			}
		}
		foreach (MapController m in GetComponents<MapController>()) {
			if ((move ? m.activeMove : m.activeZoom) && m.zIndex < zIndex && m.GetLocationDeath ().Contains (point)) {
				target = m;
				zIndex = m.zIndex;
			}
		}
		return target;
	}

	// Move by delta (design units); the size stays.
	void MoveTarget(Component target, Vector2 delta){
		Rect r = GetStandard (target);
		SetLocation (target, new Rect (r.x + delta.x, r.y + delta.y, r.width, r.height), false, true);
	}

	// Resize by scale from the top-left corner; the position stays.
	void ZoomTarget(Component target, float scale){
		Rect r = GetStandard (target);
		SetLocation (target, new Rect (r.x, r.y, r.width * scale, r.height * scale), true, false);
	}

	Rect GetStandard(Component target){
		if (target is Buttons)
			return ((Buttons)target).GetLocationStandard ();
		if (target is BoardInforSetting)
			return ((BoardInforSetting)target).GetLocationStandard ();
		return ((MapController)target).GetLocationStandard ();
	}

	void SetLocation(Component target, Rect location, bool zoom, bool move){
		if (target is Buttons)
			((Buttons)target).UpdateButton (location, zoom, move);
		else if (target is BoardInforSetting)
			((BoardInforSetting)target).UpdateBoard (location, zoom, move);
		else
			((MapController)target).UpdateMiniMap (location, zoom, move);
	}

	void SaveTarget(Component target){
		if (target == null)
			return;
		if (target is Buttons)
			((Buttons)target).SaveLocation ();
		else if (target is BoardInforSetting)
			((BoardInforSetting)target).SaveLocation ();
		else
			((MapController)target).SaveLocation ();
	}
}
