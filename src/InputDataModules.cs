using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copies inspector assets into Modules' static fields at Start, so they are available only after
/// this object has started.
/// </summary>
public class InputDataModules : MonoBehaviour {
	// Use this for initialization
	public List<Font> fontList = new List<Font> (); // fonst
	public Texture2D bgVScrollbar; // Biến cho background Vscollbar
	public Texture2D bgTVScrollbar; // Biến cho background Vscollbar có hiệu ứng chuyển động
	public Shader shaderNormal, shaderInvisible; // Set active shader

	void Start () {
		Modules.bgVScrollbar = bgVScrollbar; // gán biến bên ngoài vào bên trong nguon goc
		Modules.bgTVScrollbar = bgTVScrollbar; // gán biến bên ngoài vào bên trong nguon goc

		// Setting
		Modules.shaderNormal = shaderNormal;
		Modules.shaderInvisible = shaderInvisible;
		Modules.fontList = fontList;
	}
}
