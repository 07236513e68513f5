/*
 * Same static version cache as VersionController, kept in separate fields of its own. The text and
 * the Android version code are read through TsFileMELRATRA only while the text is empty or the
 * code is not positive. Start overwrites the text according to the current server type and shows
 * it on the assigned label.
 */
using UnityEngine;

public class VersionController_Settings : MonoBehaviour
{
	public static void ClearCachedStaticVersion()
	{
	}

	public static void SetVersion(string version)
	{
		VersionController_Settings.m_strVersionText = version;
	}

	public static string GetVersion()
	{
		if (VersionController_Settings.m_strVersionText.Length <= 0)
		{
			VersionController_Settings.m_strVersionText = global::TsMonoSingleton<global::TsFileMELRATRA>.Instance.Read("build_version");
		}
		return VersionController_Settings.m_strVersionText;
	}

	public static int GetAndroidBundleVersionCode()
	{
		if (VersionController_Settings.m_iVersionCode <= 0)
		{
			// int.Parse throws if the stored text is not an integer. A stored value of zero or
			// below is read again on every call.
			VersionController_Settings.m_iVersionCode = int.Parse(global::TsMonoSingleton<global::TsFileMELRATRA>.Instance.Read("android_version_code"));
		}
		return VersionController_Settings.m_iVersionCode;
	}

	private void Start()
	{
		this.SetBuildVersion();
	}

	private void SetBuildVersion()
	{
		UnityEngine.Debug.Assert(null != this.m_labelVersion);
		// On the real server type the label shows only the application version, for example
		// "1.2.0". Any other type appends its enum name in parentheses with no space, for example
		// "1.2.0(name)".
		if (global::SGT.Global.ServerType == TsServerRouterSGT.eRoutingServerType.real)
		{
            VersionController_Settings.m_strVersionText = string.Format("{0}", UnityEngine.Application.version);
		}
		else
		{
			VersionController_Settings.m_strVersionText = string.Format("{0}({1})", UnityEngine.Application.version, global::SGT.Global.ServerType.ToString());
		}
		this.m_labelVersion.text = VersionController_Settings.m_strVersionText;
	}

	public UILabel m_labelVersion;

	private bool m_bInit;

	public static string m_strVersionText = string.Empty;

	public static int m_iVersionCode = -1;
}
