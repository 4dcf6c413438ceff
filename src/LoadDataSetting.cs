/*
 * Applies saved settings through Modules and hands the four Inspector-assigned sync prefabs to
 * static Modules fields for other code to use. It then reads the cached game link from
 * PlayerPrefs. If none is cached, a coroutine posts a form to the server and caches a usable reply
 * for later launches.
 */
using UnityEngine;
using System.Collections;

public class LoadDataSetting : MonoBehaviour
{
    public GameObject photonHeroSysn;
    public GameObject unityHeroSysn;
    public GameObject photonBulletSysn;
    public GameObject unityBulletSysn;

	void Start ()
    {
        Modules.LoadSettingSound();
        Modules.LoadSettingSpeedLight();
        Modules.LoadSettingLanguage();
        Modules.LoadSettingTypeFog();
        Modules.LoadSettingReduceEffect();
        Modules.LoadSettingShowHealth();
        Modules.LoadSettingAllowMove();
        Modules.LoadSettingOnOffline();
        Modules.LoadSettingRegionServer();

        Modules.photonHeroSysn = photonHeroSysn;
        Modules.unityHeroSysn = unityHeroSysn;

        Modules.photonBulletSysn = photonBulletSysn;
        Modules.unityBulletSysn = unityBulletSysn;

        Modules.urlGame = PlayerPrefs.GetString("MenuLinkGame", string.Empty);
        if (Modules.urlGame == string.Empty)
        {
            StartCoroutine(GetLinkUrl());
        }
	}

    public IEnumerator GetLinkUrl()
    {
        // The address is built from Modules.urlServer, so it follows whatever server Modules holds
        // at this point.
        string urlGetLink = Modules.urlServer + "portal.example/GetLink.php";
        WWWForm form = new WWWForm();
        form.AddField("PLATFORM", "ANDROID");
        form.AddField("nameGame", "FunnyMercenary");
        WWW _resuilt = new WWW(urlGetLink, form);
        // Polls every 0.01 seconds until the request completes, then yields the finished request
        // once more before reading it.
        while (!_resuilt.isDone)
        {
            yield return new WaitForSeconds(0.01f);
        }
        yield return _resuilt;
        // An empty reply or the literal text "null" is not cached, so the request runs again on
        // the next launch.
        if (_resuilt.text != string.Empty && _resuilt.text != "null")
        {
            Modules.urlGame = _resuilt.text;
            PlayerPrefs.SetString("MenuLinkGame", Modules.urlGame);
            PlayerPrefs.Save();
        }
    }
}
