using UnityEngine;

/// <summary>
/// Build information shipped with the player: one text asset under Resources per key (for example
/// "build_version", "android_version_code").
/// </summary>
public class TsFileMELRATRA : TsMonoSingleton<TsFileMELRATRA>
{
	public override void OnInitialize()
	{
	}

	public override void OnFinalize()
	{
	}

	/// <summary>
	/// The asset's text without surrounding white space; empty when there is no such asset.
	/// </summary>
	public string Read(string _strKey)
	{
		TextAsset cText = Resources.Load(_strKey) as TextAsset;
		return (null == cText) ? string.Empty : cText.text.Trim();
	}
}
