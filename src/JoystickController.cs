using UnityEngine;

/// <summary>
/// Virtual joystick: the thumb follows the touch inside a circle and moves this object on the x/z
/// plane in proportion to the offset.
/// </summary>
public class JoystickController: MonoBehaviour {

	// Use this for initialization
	public Texture joyBackground; // Joystick background
	public Texture joyThumb; // Joystick thumb
	public float radius = 90f; // Độ xa nhất của bán kính
	public float giaSoSpeed = 0.01f;

	public Rect location = new Rect ();
	public Vector2 sizeThumb;
	Rect locaBackground, locaThumb, localOld;
	Vector2 deltaPoint; // Vector chạy
	Vector2 tyLe;				// Độ phân giải kích thước màn hình hiện hành so với availableSize
	bool anLy = false;
	Vector2 nowPoint;
	Vector2 centerPoint;

	void Start(){
		tyLe = Modules.GetPercentageScenes ();
		location = Modules.SetPercentageRect (location);
		locaBackground = location;
		// The thumb rect is centred in the background and scaled by the screen ratios; it is the
		// rest position.
		localOld = new Rect(locaBackground.x + (locaBackground.width / 2) - (sizeThumb.x / 2 * tyLe.x), locaBackground.y + (locaBackground.height / 2) - (sizeThumb.y / 2 * tyLe.y), sizeThumb.x * tyLe.x, sizeThumb.y * tyLe.y);
		locaThumb = localOld;
		centerPoint = new Vector2 (locaBackground.x + (locaBackground.width / 2), locaBackground.y + (locaBackground.height / 2));
		nowPoint = centerPoint;
	}

	void OnGUI(){
		if (joyBackground != null)
			GUI.DrawTexture (locaBackground, joyBackground);
		if (joyThumb != null)
			GUI.DrawTexture (locaThumb, joyThumb);
	}

	void FixedUpdate () { // Gọi hàm run
		// Move đối tượng
		MoveDoiTuong();
		// Update button position
		anLy = false;
		if (Input.GetMouseButton (0)) {
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			// A touch outside the pad is taken only while the stick is already deflected, so a
			// drag can leave the pad without dropping.
			if(!locaBackground.Contains(mouse) && !GetWorkStatus())
				return;
			// Điều hướng
			float bX = mouse.x;
			float bY = mouse.y;
			// Kiểm tra giới hạn
			// 1. X
			if(bX > centerPoint.x + radius * tyLe.x) // bên phải
				bX = centerPoint.x + radius * tyLe.x;
			if(bX < centerPoint.x - radius * tyLe.x) // bên trái
				bX = centerPoint.x - radius * tyLe.x;
			// 2. Y
			if(bY > centerPoint.y + radius * tyLe.y) // bên trên
				bY = centerPoint.y + radius * tyLe.y;
			if(bY < centerPoint.y - radius * tyLe.y) // bên dưới
				bY = centerPoint.y - radius * tyLe.y;
			// Tính khoảng cách từ tâm
			float l = Vector2.Distance(centerPoint, new Vector2(bX, bY));
			// kiểm tra lớn hơn bán kính
			if(l > radius * tyLe.x || l > radius * tyLe.y){
				// ở các góc
				// 1. Góc trên bên phải
				if(bX > centerPoint.x && bY <= centerPoint.y){
					float o = Mathf.Abs(centerPoint.y - bY);
					float goc = Mathf.Asin(o / l);
					bX = centerPoint.x + radius * Mathf.Cos(goc) * tyLe.x;
					bY = centerPoint.y - radius * Mathf.Sin(goc) * tyLe.y;
				}
				// 2. Góc trên bên trái
				if(bX <= centerPoint.x && bY < centerPoint.y){
					float o = Mathf.Abs(centerPoint.x - bX);
					float goc = Mathf.Asin(o / l);
					bX = centerPoint.x - radius * Mathf.Sin(goc) * tyLe.x;
					bY = centerPoint.y - radius * Mathf.Cos(goc) * tyLe.y;
				}
				// 3. Góc dưới bên trái
				if(bX < centerPoint.x && bY >= centerPoint.y){
					float o = Mathf.Abs(centerPoint.y - bY);
					float goc = Mathf.Asin(o / l);
					bX = centerPoint.x - radius * Mathf.Cos(goc) * tyLe.x;
					bY = centerPoint.y + radius * Mathf.Sin(goc) * tyLe.y;
				}
				// 4. Góc dưới bên phải
				if(bX >= centerPoint.x && bY > centerPoint.y){
					float o = Mathf.Abs(centerPoint.x - bX);
					float goc = Mathf.Asin(o / l);
					bX = centerPoint.x + radius * Mathf.Sin(goc) * tyLe.x;
					bY = centerPoint.y + radius * Mathf.Cos(goc) * tyLe.y;
				}
			}
			// Gán lại
			nowPoint = new Vector2(bX - (sizeThumb.x / 2 * tyLe.x), bY - (sizeThumb.y / 2 * tyLe.y));
			// Offset from centre in screen pixels; screen y grows downward, so MoveDoiTuong
			// subtracts it from z.
			deltaPoint = new Vector2(bX - centerPoint.x, bY - centerPoint.y); // Hướng di chuyển của delta
			anLy = true;
		}

		// Kiêm tra update
		if (anLy) {
			locaThumb.x = nowPoint.x;
			locaThumb.y = nowPoint.y;
		} else {
			locaThumb = localOld;
			nowPoint = centerPoint;
			deltaPoint = new Vector2(0, 0);
		}
	}

	// Phương thức kiểm tra coi là nó có đang cho phép bay hay không
	public bool GetWorkStatus(){
		if (nowPoint == centerPoint)
			return false;
		return true;
	}

	// Phương thúc gọi lên thể hiện độ di chuyển
	public Vector2 DeltaPointion(){
		// Dividing by the screen ratios makes speed the same at every resolution.
		return new Vector2(deltaPoint.x / tyLe.x, deltaPoint.y / tyLe.y);
	}

	void MoveDoiTuong(){
		transform.position = new Vector3 (transform.position.x + this.DeltaPointion().x * giaSoSpeed, transform.position.y, transform.position.z - this.DeltaPointion().y * giaSoSpeed);
	}


	// Phương thức lấy vị trí ngoài cùng
	public Rect GetLocationDeath(){
		return location;
	}
}
