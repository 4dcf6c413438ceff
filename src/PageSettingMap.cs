/*
 * Runs the map settings page. Start scales layout values to the screen, opens the page with an
 * effect, starts looping music and, unless Modules.checkAds is already set, polls for an
 * interstitial ad. OnGUI draws the background and a localized version label each frame. ClickNext
 * attaches a LoadController for "MapDota". ClickBack and LoadSceneDone start the close effect and
 * store a target in nameClick, which FixedUpdate acts on once ChangePageEffect reports done.
 */
using System;
using UnityEngine;

public class PageSettingMap : MonoBehaviour
{
	public Texture bgFullTexture;
	public Rect bgFullLoca = new Rect(0f, 0f, 800f, 480f);
	public Transform networkManager;
	public AudioClip backgroundMusic;
	public Texture2D backgroundProgressbar;
	public Texture2D backgroundProgressbarFront;
	public Rect localVersion = new Rect(600f, 0f, 200f, 50f);
	public Font fontLabel;
	public int textSizeLabel = 14;
	public FontStyle fontStyleLabel;
	public Color colorLabel = Color.white;
	public TextAnchor textAnchorLabel = TextAnchor.MiddleLeft;
	public RectOffset marginLabel;
	public RectOffset paddingLabel;
	public float outlineLabel;
	public Color colorOutlineLabel = Color.black;
	private Vector2 tyLe = new Vector2(1f, 1f);
	/// <summary>
	/// Empty means no pending navigation; otherwise holds "nextPage" or "backPage".
	/// </summary>
	private string nameClick = string.Empty;
	private void Start()
	{
		this.tyLe = Modules.GetPercentageScenes();
		this.bgFullLoca = Modules.SetPercentageRect(this.bgFullLoca);
		this.localVersion = Modules.SetPercentageRect(this.localVersion);
		// Font size and outline use the smaller axis ratio so text scales evenly; for example,
		// ratios (1.5, 1.2) turn size 14 into 14 * 1.2 = 16.8, which rounds to 17.
		float tyLeMin = this.tyLe.x;
		if (this.tyLe.y < this.tyLe.x)
		{
			tyLeMin = this.tyLe.y;
		}
		this.textSizeLabel = Mathf.RoundToInt((float)this.textSizeLabel * tyLeMin);
		if (this.marginLabel == null)
		{
			this.marginLabel = new RectOffset(0, 0, 0, 0);
		}
		if (this.paddingLabel == null)
		{
			this.paddingLabel = new RectOffset(0, 0, 0, 0);
		}
		// Margins and padding scale per axis: left and right by the x ratio, top and bottom by the
		// y ratio.
		this.marginLabel = new RectOffset(Mathf.RoundToInt((float)this.marginLabel.left * this.tyLe.x), Mathf.RoundToInt((float)this.marginLabel.right * this.tyLe.x), Mathf.RoundToInt((float)this.marginLabel.top * this.tyLe.y), Mathf.RoundToInt((float)this.marginLabel.bottom * this.tyLe.y));
		this.paddingLabel = new RectOffset(Mathf.RoundToInt((float)this.paddingLabel.left * this.tyLe.x), Mathf.RoundToInt((float)this.paddingLabel.right * this.tyLe.x), Mathf.RoundToInt((float)this.paddingLabel.top * this.tyLe.y), Mathf.RoundToInt((float)this.paddingLabel.bottom * this.tyLe.y));
		this.outlineLabel *= tyLeMin;
		Modules.EffectOpenPage(base.transform);
		Modules.PlayAudioClipLoop(this.backgroundMusic, base.transform, true);
		if (ADSController.ADS != null && !Modules.checkAds)
		{
			ADSController.ADS.RequestIntertitial(false);
			// The ad may not be loaded yet, so CheckShowAds is polled after half a second.
			base.Invoke("CheckShowAds", 0.5f);
		}
	}
	private void CheckShowAds()
	{
		if (ADSController.ADS != null && ADSController.ADS.AvailibleIntertitial())
		{
			ADSController.ADS.ShowIntertitial();
			// Setting the flag makes later Start calls skip requesting and polling for an ad.
			Modules.checkAds = true;
			return;
		}
		// Re-schedules itself every half second until an ad is available.
		base.Invoke("CheckShowAds", 0.5f);
	}
	private void FixedUpdate()
	{
		// Navigation waits until the close effect finishes, so the page animates out before the
		// scene changes.
		if (!this.nameClick.Equals(string.Empty) && base.transform.gameObject.GetComponent<ChangePageEffect>().IsDone())
		{
			if (this.nameClick.Equals("nextPage"))
			{
				Application.LoadLevel("MapDota");
			}
			else if (this.nameClick.Equals("backPage"))
			{
				// Going back destroys the network manager object before the Menu scene loads.
				UnityEngine.Object.Destroy(this.networkManager.gameObject);
				Application.LoadLevel("Menu");
			}
			// Clearing the target keeps later ticks from loading the scene again.
			this.nameClick = string.Empty;
		}
	}
	private void OnGUI()
	{
		GUI.depth = 2;
		if (this.bgFullTexture != null)
		{
			GUI.DrawTexture(this.bgFullLoca, this.bgFullTexture);
		}
		GUIStyle styleLabel = new GUIStyle(GUI.skin.label);
		if (this.fontLabel != null)
		{
			styleLabel.font = this.fontLabel;
		}
		styleLabel.fontStyle = this.fontStyleLabel;
		styleLabel.fontSize = this.textSizeLabel;
		styleLabel.alignment = this.textAnchorLabel;
		styleLabel.normal.textColor = this.colorLabel;
		styleLabel.margin = this.marginLabel;
		styleLabel.padding = this.paddingLabel;
		// The label prefix comes from settingVersion indexed by Modules.language, followed by the
		// game version.
		string textVersion = AllTextLanguage.settingVersion[Modules.language] + ": " + Modules.versionGame;
		// An outline width of zero or less falls back to a plain label.
		if (this.outlineLabel > 0f)
		{
			ShadowAndOutline.DrawOutline(this.localVersion, textVersion, styleLabel, this.colorOutlineLabel, this.colorLabel, this.outlineLabel, false);
		}
		else
		{
			GUI.Label(this.localVersion, textVersion, styleLabel);
		}
	}
	private void ClickNext()
	{
		// The click is ignored while HandleEffectFinish returns false.
		if (!Modules.HandleEffectFinish(base.transform))
		{
			return;
		}
		if (Modules.networkManager != null)
		{
			ChatManager.OnOffChatBox(false, Modules.networkManager.gameObject, string.Empty);
		}
		LoadController loadController = base.transform.gameObject.AddComponent<LoadController>();
		loadController.location = new Rect(50f, 420f, 700f, 30f);
		loadController.locationRun = new Rect(22f, 12f, 656f, 6f);
		loadController.backgroundProgressbar = this.backgroundProgressbar;
		loadController.backgroundProgressbarFront = this.backgroundProgressbarFront;
		loadController.guiDepth = 0;
		loadController.nameSceneLoad = "MapDota";
	}
	private void ClickBack()
	{
		if (!Modules.HandleEffectFinish(base.transform))
		{
			return;
		}
		Modules.EffectClosePage(base.transform);
		this.nameClick = "backPage";
	}
	private void LoadSceneDone()
	{
		Modules.EffectClosePage(base.transform);
		this.nameClick = "nextPage";
	}
}
