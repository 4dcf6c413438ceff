// The hero construction scene: PageHeroConstruction on the main camera with the catalogue (ChaConstruction)
// and the message box its menus and dialogs use; the backdrops behind the previews are blank prefabs.
using UnityEngine;

public static partial class Scenes
{
	static void BuildHeroConstruction ()
	{
		GameObject cam = MainCamera (new Vector3 (0f, 1f, -8f), Vector3.zero);
		AddCatalogue (cam);
		Add<MessageBox> (cam);
		PageHeroConstruction page = Add<PageHeroConstruction> (cam);
		page.objectBackHero = Host.Prefab (new GameObject ("BackHero"));
		page.objectBackBodys = Host.Prefab (new GameObject ("BackBodys"));
		page.objectBackItems = Host.Prefab (new GameObject ("BackItems"));
		page.objectBackHorses = Host.Prefab (new GameObject ("BackHorses"));
		page.objectBackSkills = Host.Prefab (new GameObject ("BackSkills"));
		cam.SetActive (true);
	}
}
