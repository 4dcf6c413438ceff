using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a scene in the background and draws a progress bar, sending nameFunction on this object
/// once loading is ready.
/// </summary>
public class LoadController : MonoBehaviour {
	// Use this for initialization
	public int guiDepth;
	public string nameSceneLoad = "MainGame"; // Tên scene muốn chuyển
	public string nameFunction = "LoadSceneDone"; // Tên hàm gọi khi điều đó thực hiện
	public Rect location; // Khu vực dùng để bao bọc
	public Rect locationRun; // Khu vực dùng để chạy
	public Texture2D backgroundProgressbar; // Background progressbar
	public Texture2D backgroundProgressbarFront; // Background phía trước progressbar
	private AsyncOperation async; // Kiểm tra máy chạy scene bên ngoài
	private float valueRun = 0f; // Vị trí giá trị của nó chạy tới đâu

	// Hàm khởi tạo
	void Start(){
		// Tạo lại thành vị trí chung
		locationRun.x += location.x;
		locationRun.y += location.y;
		location = Modules.SetPercentageRect (location);
		locationRun = Modules.SetPercentageRect (locationRun);
		// Khởi tạo vật đó
		async = Application.LoadLevelAsync(nameSceneLoad);
		// With activation held back, progress stops at 0.9, which is why 0.9 counts as finished
		// and isDone is not expected to become true.
		async.allowSceneActivation = false; // cho phép hay không
		StartCoroutine(LoadLevelRealProgress());
	}

	IEnumerator LoadLevelRealProgress(){
		while(!async.isDone){
			valueRun = async.progress;
			if(async.progress >= 0.9f){ // Nếu như 0.9f
				valueRun = 1f;
				transform.SendMessage(nameFunction); // Send message done
				yield break;
			}
			// Delay run
			yield return new WaitForSeconds(1f);
		}
	}

	// Draw GUI
	void OnGUI () {
		// check bugs
		if (async != null) {
			// set depth
			GUI.depth = guiDepth;

			// 1. Draw background
			if (backgroundProgressbar != null && backgroundProgressbarFront != null) {
				GUI.DrawTexture (location, backgroundProgressbar);
				// The fill width is progress times the bar width, drawn between the back and front
				// textures.
				Modules.DrawScreenRect(new Rect(locationRun.x, locationRun.y, locationRun.width * valueRun, locationRun.height), new Color(1f, 0f, 0f, 0.5f));
				// 2. Draw background Front
				GUI.DrawTexture (location, backgroundProgressbarFront);
			}
		}
	}
}
