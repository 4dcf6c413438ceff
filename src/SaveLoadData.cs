using UnityEngine;

/// <summary>
/// Saved strings kept in PlayerPrefs. A key never saved loads as string.Empty.
/// </summary>
public static class SaveLoadData {
	// Lưu giá trị theo khóa. important: game data (equipment, counters, money) is written to disk
	// at once; it never changes the key, so DeleteVar(key) removes it too.
	public static void SaveData(string key, string value, bool important = false){
		PlayerPrefs.SetString (key, value);
		if (important)
			PlayerPrefs.Save ();
	}

	// Lấy giá trị theo khóa. The flag only mirrors SaveData's and does not change the key.
	public static string LoadData(string key, bool important = false){
		return PlayerPrefs.GetString (key, string.Empty);
	}

	// Xóa khóa
	public static void DeleteVar(string key){
		PlayerPrefs.DeleteKey (key);
		PlayerPrefs.Save ();
	}
}
