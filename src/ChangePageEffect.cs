using UnityEngine;

/// <summary>
/// Full-rect colour overlay that fades its alpha in or out in steps, used to cover page changes.
/// </summary>
public class ChangePageEffect : MonoBehaviour {
	// Use this for initialization
	private float runColor = 0f; // Biến chạy màu
	private int runTime = 0; // Biến chỉ đến thời gian
	private Texture2D textureColor; // Hình màu khi chạy
	private Rect location = new Rect(0, 0, 800, 480); // Cho background áp dụng
	private bool runEffect = false; // Cho phép chạy hiệu ứng hay chưa
	private Color colorChange = Color.black; // Màu của nó chuyển thành
	private int speedChange = 10; // Phân đoạn thay đổi (Truyền vào) mặc định là 10
	private int duraEffect = 300; // Thời gian tóm lại cho hiệu ứng (Mặc định là ~ 5p để cho animation)
	private float stepColorA = 1f; // Chia màu xem share màu cho độ dài hiệu ứng (Alpha)
	private int depthGui = 1; // Thuộc tính depth của nó
	private bool runOpen = true; // Biến chạy vào hoặc chạy ra

	// Khởi tạo hình màu (Nếu gây lỗi hãy chế ra địa chỉ 1 pixel)
	void ChangeColor(Color newColor){
		// The texture is created once and repainted in place on each colour change.
		if (textureColor == null)
			textureColor = new Texture2D (1, 1);
		textureColor.SetPixel (0, 0, newColor);
		textureColor.Apply ();
	}

	// Phương thức gọi thực hiện hiệu ứng
	public void StartEffect(Rect loca, bool typeRun, Color color, int speed, int dura, int depth){
		// Kiểm tra coi nó đang run hay không
		if (runEffect)
			return;
		// Set lại vị trí
		location = loca;
		location = Modules.SetPercentageRect (location);
		runOpen = typeRun; // kiểu run in or out
		colorChange = color;
		// Nếu chạy in thì nó đặt ban đầu sẽ trong suốt
		if (runOpen == true)
			runColor = 0f;
		else
			runColor = colorChange.a; // Nếu out thì màu sẽ là màu đó luôn
		ChangeColor (new Color (colorChange.r, colorChange.g, colorChange.b, runColor)); // Set nó
		speedChange = speed; // speed run
		duraEffect = dura; // duration run
		depthGui = depth; // the seft tag index
		// Khởi tạo lại cho mà run
		runTime = 0;
		// Alpha change per step. Full alpha 1 over a duration of 300 gives about 0.0033 per step,
		// and each step waits speedChange+1 ticks, so a fade takes about dura*(speed+1) ticks.
		stepColorA = colorChange.a / duraEffect;
		// Thiết lập give me run animation
		runEffect = true;
	}

	// Update is called once per frame
	void FixedUpdate () {
		// Kiểm tra coi có chạy run hay không
		if (runEffect) {
			// Xem phân đoạn time có tới hay không
			if(runTime >= speedChange){
				runTime = 0; // reset
				// Kiểm tra type role (Chạy từ ngoài vào hay thu hẹp)
				if(runOpen){ // Nếu là run vào
					// Kiểm tra rùi ngừng
					if(runColor >= colorChange.a){
						// Clamped because the last step can overshoot the target alpha.
						runColor = colorChange.a;
						runEffect = false;
					} else
						runColor += stepColorA;
				} else { // nếu là run ra
					if(runColor <= 0){
						runColor = 0f;
						runEffect = false;
					} else
						runColor -= stepColorA;
				}
				// Set màu cho nó
				ChangeColor (new Color (colorChange.r, colorChange.g, colorChange.b, runColor));
			} else
				runTime++; // tăng lên
		}
	}

	// Phương thức check có đang hiện xong effect hay chưa
	public bool IsDone(){
		return !runEffect;
	}

	// Vẽ ra GUI (khi mà không hiện lên thôi)
	void OnGUI () {
		GUI.depth = depthGui;
		// The overlay is drawn even after the fade ends, so a finished fade-in keeps the screen
		// covered.
		GUI.DrawTexture (location, textureColor);
	}
}
