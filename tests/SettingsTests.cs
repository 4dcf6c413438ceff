// The settings board (BoardInforSetting) as the menu's Option entry opens it: its controls, saving and the
// reload at the next start. Places are GUI coordinates of the board at its first place (233,57,335,365).
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	/// <summary>
	/// Rows and the column of the board's controls. BarY1 and BarY2 are the two slider rows on
	/// either page, and ButX is the column of the toggle buttons. LanguageY, FogY, ReduceY and
	/// HealthY are toggle rows, and on page one the LanguageY row switches the moving of menu
	/// buttons.
	/// </summary>
	const float BarY1 = 144f, BarY2 = 183f, ButX = 496f, LanguageY = 221f, FogY = 260f, ReduceY = 298f, HealthY = 337f;

	static void OpenBoard ()
	{
		// The menu's Option entry; the assert fails the test at once if no board came up.
		Game.Click (234f, 240f);
		Assert.NotNull (Object.FindObjectOfType<BoardInforSetting> ());
	}
	/// <summary>
	/// Both clicks assume the board is still at its first place; once the board is dragged, a test
	/// must aim at the moved button.
	/// </summary>
	static void NextPage () { Game.Click (507f, 390f); }
	static void CloseBoard () { Game.Click (520f, 80f); }

	/// <summary>
	/// Press, ten evenly spaced moves, release, then half a second so the frames can handle the
	/// gesture; Drag (430, 144, 481, 144) moves the pointer in steps of 5.1.
	/// </summary>
	static void Drag (float x1, float y1, float x2, float y2)
	{
		Input.QueueMouse (true, x1, y1);
		for (int i = 1; i <= 10; i++) Input.QueueMove (x1 + (x2 - x1) * i / 10f, y1 + (y2 - y1) * i / 10f);
		Input.QueueMouse (false, x2, y2);
		Game.Run (0.5f);
	}

	static AudioSource Music () { return Camera.main.GetComponent<AudioSource> (); }
	static Light MenuLight () { return Object.FindObjectOfType<PageMenu> ().lightSetting; }
	/// <summary>
	/// The first drawn line whose text is exactly the label followed by " @ " and its place; null
	/// if that label is not on screen.
	/// </summary>
	static string Shown (string text) { return GUI.ScreenLines ().FirstOrDefault (l => l.StartsWith (text + " @ ")); }

	// Quits and starts again on the same saved data, with the static state of a fresh process.
	static void Restart ()
	{
		// Saving comes first and the reload follows the static reset, so the fresh Modules statics
		// read what was saved.
		PlayerPrefs.Save ();
		typeof (Modules).TypeInitializer.Invoke (null, null);
		PlayerPrefs.Reload ();
		Scenes.Start ();
		Game.RunTo (Scenes.Splash);
		Game.RunTo ("Menu");
	}

	[Fact]
	public void SettingsAreSavedAndTheNextStartShowsThem ()
	{
		Game.Start ();
		Game.RunTo ("Menu");
		OpenBoard ();
		// Music slider from 430 to 481 sets the music volume to 0.5, checked below.
		Drag (430f, BarY1, 481f, BarY1);
		Game.Click (ButX, LanguageY);
		Game.Click (ButX, FogY);
		NextPage ();
		// Second slider of page one, set to 512, gives the menu light an intensity of 1.5.
		Drag (430f, BarY2, 512f, BarY2);
		Game.Click (ButX, LanguageY);
		// Drags the board by its title bar, which shifts it by (-100, +40).
		Drag (300f, 80f, 200f, 120f);
		Assert.Equal (0.5f, Music ().volume);
		Assert.Equal (1.5f, MenuLight ().intensity, 3);
		Game.Click (422f, 131f);	// the close button, moved with the board
		// The single language toggle at the start has switched the menu's text, so this label
		// appears.
		Assert.NotNull (Shown ("Cài đặt"));

		Restart ();
		Assert.Equal (0.5f, Music ().volume);
		Assert.Equal (1.5f, MenuLight ().intensity, 3);
		Assert.True (Modules.allowMoveBut);
		Game.Click (234f, 240f);
		// After the restart the board opens at its first place on page zero, so the toggles show
		// their saved states there.
		Assert.StartsWith ("VIỆT NAM @ 352,244", Shown ("VIỆT NAM"));
		Assert.StartsWith ("TẮT @ 352,283", Shown ("TẮT"));
		Assert.Contains ("[image] ScreenRect @ 323,171,58,26", GUI.ScreenLines ());
	}

	[Fact]
	public void LanguageTogglesBackAndTheMenuFollowsOnClose ()
	{
		Game.Start ();
		Game.RunTo ("Menu");
		for (int i = 0; i < 2; i++) {
			OpenBoard ();
			Game.Click (ButX, LanguageY);
			CloseBoard ();
			// The language flips 0, then 1, then back to 0; it is saved as its number's text and
			// the menu label follows once the board closes.
			Assert.Equal (i == 0 ? 1 : 0, Modules.language);
			Assert.Equal (Modules.language.ToString (), SaveLoadData.LoadData ("SettingLanguage"));
			Assert.NotNull (Shown (i == 0 ? "THOÁT" : "QUIT"));
		}
	}

	[Fact]
	public void TheOptionEntryLightsUpOnItsClickAndFadesBack ()
	{
		Game.Start ();
		Game.RunTo ("Menu");
		TextMesh option = Object.FindObjectOfType<PageMenu> ().textOption;
		float rest = option.color.a;
		// The entry rests partly transparent, so any brightening shows up as a higher alpha.
		Assert.True (rest < 1f);
		Input.QueueMouse (true, 234f, 240f);
		Input.QueueMouse (false, 234f, 240f);
		bool lit = false;
		// Up to ten single frames, stopping on the first one that is brighter than the rest value.
		for (int i = 0; i < 10 && !lit; i++) { Host.Step (Program.FrameTime); lit = option.color.a > rest; }
		Assert.True (lit);
		Game.Run (0.5f);
		Assert.Equal (rest, option.color.a);
	}

	[Fact]
	public void SlidersStopAtTheirEnds ()
	{
		Game.Start ();
		Game.RunTo ("Menu");
		OpenBoard ();
		// Dragging past either end clamps: the music slider stops at 0, which also silences the
		// camera's AudioSource.
		Drag (480f, BarY1, 419f, BarY1);
		Assert.Equal (0f, Modules.volumeBMusic);
		Assert.Equal (0f, Music ().volume);
		Drag (450f, BarY2, 542.5f, BarY2);
		Assert.Equal (1f, Modules.volumeASound);
		NextPage ();
		// On page one, the first slider tops out at a time scale of 1.5 and the second bottoms out
		// at a light intensity of 0.
		Drag (450f, BarY1, 542.5f, BarY1);
		Assert.Equal (1.5f, Time.timeScale);
		Drag (450f, BarY2, 419f, BarY2);
		Assert.Equal (0f, MenuLight ().intensity, 3);
	}

	[Fact]
	public void ResetLayoutPutsAMovedButtonAndTheBoardBackAndPageOneHidesPageZeroToggles ()
	{
		Game.Start ();
		Game.RunTo ("Menu");
		Buttons diamond = Object.FindObjectOfType<PageMenu> ().GetComponents<Buttons> ().First (b => b.btnName == "MenuButGetDiamond");
		// Moving is still off, so this drag leaves the diamond button at its standard place.
		Drag (50f, 430f, 150f, 300f);
		Assert.Equal (new Rect (20f, 400f, 60f, 60f), diamond.GetLocationStandard ());
		OpenBoard ();
		NextPage ();
		// Page one: allow moving buttons, turn reduceEffect off and turn showHealthMana on.
		Game.Click (ButX, LanguageY);
		Game.Click (ButX, ReduceY);
		Game.Click (ButX, HealthY);
		Assert.False (Modules.reduceEffect);
		Assert.True (Modules.showHealthMana);
		CloseBoard ();
		// Now the drag moves the button by (100, -130): from (20, 400) it is saved as
		// "120;270;60;60".
		Drag (50f, 430f, 150f, 300f);
		Assert.Equal ("120;270;60;60", SaveLoadData.LoadData ("MenuButGetDiamond"));
		OpenBoard ();
		NextPage ();
		// Moves the board by (-100, -20), saved as "133;37;335;365".
		Drag (350f, 70f, 250f, 50f);	// the board by its title bar
		Assert.Equal ("133;37;335;365", SaveLoadData.LoadData ("MenuBoardSetting"));
		// The reset button, aimed with the same (-100, -20) offset as the moved board; it clears
		// the diamond's save to an empty string and puts both the button and the board back.
		Game.Click (ButX - 100f, FogY - 20f);
		Assert.Equal (string.Empty, SaveLoadData.LoadData ("MenuButGetDiamond"));
		Assert.Equal (new Rect (20f, 400f, 60f, 60f), diamond.GetLocationStandard ());
		CloseBoard ();	// the board is back at its first place, where it closes
		Assert.Equal ("233;57;335;365", SaveLoadData.LoadData ("MenuBoardSetting"));
	}
}
