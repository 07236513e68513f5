using System.Collections;
using UnityEngine;

/// <summary>
/// The object of the first scene (eScene.Main). It brings up the managers the Main scene held, keeps
/// them across scene loads, lets their Start run, then starts the flow to Splash.
/// </summary>
public class TsMainManagerSGT : TsMonoSingleton<TsMainManagerSGT>
{
	public override void OnInitialize()
	{
		SetDontDestroy();
	}

	public override void OnFinalize()
	{
	}

	private IEnumerator Start()
	{
		// The SDK answers the object it knows by name, so it is held under that name.
		new GameObject(ZenvaLorSDK.Constants.ZENVALOR_RECV_OBJECT).AddComponent<ZenvaLorSDK.ZenvaLorController>();

		MonoBehaviour[] arrManager =
		{
			SGT.Global, SGT.Data, SGT.Table, SGT.Router, SGT.Network, SGT.API, SGT.NE, SGT.PP,
			TsMonoSingleton<TsPPIAPManager>.Instance, SGT.Analytics, SGT.Timer, SGT.ACTK, SGT.LocalPush,
			SGT.Hibernation, SGT.Bundle, SGT.File, SGT.Sound, SGT.Effect, SGT.ObjectPool, SGT.RecentMusic,
			SGT.ADDownloadMusic, SGT.Credit, SGT.UIMain, TsMonoSingleton<TsUILoadingManagerSGT>.Instance, SGT.Scene,
		};
		foreach (MonoBehaviour cManager in arrManager)
		{
			DontDestroyOnLoad(cManager.transform.root);
		}
		// The Main scene's setting: songs and art come as asset bundles from the file server.
		SGT.Global.ResourceLoadType = eResourceLoadType.Server_AssetBundle;

		// One frame so the managers' Start (settings, version check) runs before Splash reads them.
		yield return null;

		SGT.Global.InitAllSettings();
		SGT.Scene.MoveScene(eScene.Main, eScene.Splash, false);
	}

	/// <summary>
	/// Shows or hides the shared UI root (waiting panel and message box); in-game hides it while
	/// playing and shows it again before any popup.
	/// </summary>
	public void ActivateUIMain(bool _bActive = true)
	{
		TsUtil.Activate(SGT.UIMain.gameObject, _bActive);
	}
}
