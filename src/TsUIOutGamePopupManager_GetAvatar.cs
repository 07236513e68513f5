/*
 * Shows a popup for a newly obtained avatar and closes it automatically. SetPopup stores the
 * avatar data and callbacks and calls ActivateMine. When the object is enabled, Initialize hides
 * the avatar image and starts an async texture load, then schedules OnUIEventCancel after
 * m_fAutoCloseDelay seconds. The texture comes from resources or from a local asset bundle,
 * depending on the avatar's downloadType. OnCompleteAvatar shows the texture when it loads, and on
 * a failed load falls back once to resource avatar 0.
 */
using UnityEngine;


public class TsUIOutGamePopupManager_GetAvatar : TsUIOutGamePopupManager_Base
{
	/// <summary>
	/// Seconds from each enable until OnUIEventCancel is invoked automatically.
	/// </summary>
	public float				m_fAutoCloseDelay = 2.0f;

	// 타이틀
	public UILabel 				m_labelTitle;

	// 설명
	public UILabel 				m_labelDescription;

	// 아바타
	public UITexture			m_textureAvatar;

	// Data
	private TsAvatarItemData			m_cAvatarItemData;

	private bool						m_bDelayedLoadTexture;
	/// <summary>
	/// Flips on each failed load. It is true while the fallback load of avatar 0 is pending.
	/// </summary>
	private bool						m_bLoadingDefaultAvatar;
	
	private void OnEnable ()
	{
		Initialize();
	}
	
	private void OnDisable ()
	{
		// Drops the pending auto-close, so the next enable starts a fresh countdown.
		CancelInvoke("OnUIEventCancel");
	}
	
	private void Initialize ()
	{
		// Uses the data stored by SetPopup. With null data the image stays hidden, but the
		// auto-close is still scheduled.
		SetAvatar(ref m_cAvatarItemData);

		// 오토 클로즈
		CancelInvoke("OnUIEventCancel");
		Invoke("OnUIEventCancel", m_fAutoCloseDelay);
	}

	public override void SetPopup(ref TsAvatarItemData _cAvatarItemData, System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		// Deactivates the popup first. With null data it stays inactive, and the earlier callbacks
		// are not replaced.
		ActivateMine(false);

		// 데이터 셋팅
		m_cAvatarItemData = _cAvatarItemData;
		if (null == m_cAvatarItemData)
		{
			return;
		}

        m_onOK = _onOK;
        m_onCancel = _onCancel;
        m_onExtend_1 = _onExtend_1;

        ActivateMine(true);
	}
	
	private void SetTitle (string _strTitle)
	{
		if (null == m_labelTitle)
		{
			return;
		}
		
		m_labelTitle.text = string.Format("{0}", _strTitle);
	}
	
	private void SetDescription (string _strDescription)
	{
		Debug.Assert(null != m_labelDescription);
		
		m_labelDescription.text = string.Format("{0}", _strDescription);
	}
	
	private void SetAvatar (ref TsAvatarItemData _cTsAvatarItemData)
	{
		Debug.Assert(null != m_textureAvatar);
		// The image stays hidden until a load succeeds, so a previously shown avatar does not
		// appear while the new one loads.
		TsUtil.Activate(m_textureAvatar.gameObject, false);
		
		if (null == _cTsAvatarItemData)
		{
			return;
		}
		
		// A downloadType other than these two starts no load, so the image stays hidden.
		switch (_cTsAvatarItemData.downloadType)
		{
		case eDownloadType.Default:
			LoadAsyncTexture_Resource(_cTsAvatarItemData.iIndex);
			break;
			
		case eDownloadType.Download:
			LoadAsyncTexture_LocalAssetBundle(_cTsAvatarItemData.iIndex);
			break;
		}
	}
	
	private void LoadAsyncTexture_Resource (int _iAvatarIndex)
	{
		string strAssetName = TsPath.GetPathOfAvatarResourceName(_iAvatarIndex);
		SGT.Data.LoadAsync_ForceResources<Texture>
		(
			strAssetName,
			OnCompleteAvatar
		);
	}
	
	private void LoadAsyncTexture_LocalAssetBundle (int _iAvatarIndex)
	{
		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if (null == cAvatarListTable)
		{
			return;
		}
		
		// The asset name comes from the avatar table's resource name for this index, and the
		// bundle name is derived from that asset name. Without the table, nothing is loaded.
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.avatar, TsMusicAssetType.None, cAvatarListTable.GetAvatarResourceName(_iAvatarIndex));
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.avatar, TsMusicAssetType.None, strAssetName);
		
		SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>
		(
			strBundleName,
			strAssetName,
			OnCompleteAvatar
		);
	}
	
	private void OnCompleteAvatar (Texture _cTexture)
	{
		if (null == m_textureAvatar)
		{
			return;
		}
		
		// A failed load falls back to the resource avatar at index 0.
		if (null == _cTexture)
		{
			// 로드 실패시 리소스 다운로드로 변경
			// Avatar 0 is tried once; if it fails too, no further load is issued.
			m_bLoadingDefaultAvatar = !m_bLoadingDefaultAvatar;
			if (m_bLoadingDefaultAvatar)
				LoadAsyncTexture_Resource(0);
			return;
		}
		
		m_textureAvatar.mainTexture = _cTexture;
		// Resetting the flag on success gives the next failed load its own single fallback
		// attempt.
		m_bLoadingDefaultAvatar = false;
		TsUtil.Activate(m_textureAvatar.gameObject, true);
		
		m_bDelayedLoadTexture = false;
	}
}
