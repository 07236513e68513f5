/*
 * Keeps the version text and the Android version code in static fields shared by all instances.
 * GetVersion and GetAndroidBundleVersionCode read these values through TsFileMELRATRA only while
 * the cached field is empty or not positive, and reuse the cached value after that. Start
 * overwrites the text with the application version and routing server, and shows it on the
 * assigned label.
 */
using UnityEngine;

public class VersionController : MonoBehaviour
{
	public static void ClearCachedStaticVersion()
	{
	}

	public static void SetVersion(string version)
	{
		VersionController.VersionText = version;
	}

	public static string GetVersion()
	{
		if (VersionController.VersionText.Length <= 0)
		{
			VersionController.VersionText = global::TsMonoSingleton<global::TsFileMELRATRA>.Instance.Read("build_version");
		}
		return VersionController.VersionText;
	}

	public static int GetAndroidBundleVersionCode()
	{
		if (VersionController.VersionCode <= 0)
		{
			// int.Parse throws if the stored text is not an integer. A stored zero or negative
			// value leaves the guard true, so it is read again on every call.
			VersionController.VersionCode = int.Parse(global::TsMonoSingleton<global::TsFileMELRATRA>.Instance.Read("android_version_code"));
		}
		return VersionController.VersionCode;
	}

	private void Start()
	{
		this.SetBuildVersion();
	}

	private void SetBuildVersion()
	{
		// When the label is missing, the assert only logs, and the text assignment below then
		// throws.
		UnityEngine.Debug.Assert(null != this.m_labelVersion);
		VersionController.VersionText = string.Format("build v{0} ({1})", UnityEngine.Application.version, global::SGT.Router.RoutingServer);
		this.m_labelVersion.text = VersionController.VersionText;
	}

	public UILabel m_labelVersion;

	private bool m_bInit;

	public static string VersionText = string.Empty;

	public static int VersionCode = -1;
}
