/*
 * Loads avatar textures from Resources or a local asset bundle and caches them by path with a
 * reference count. A failed load is replaced by the empty avatar image. SetAvatar resolves the
 * avatar index and path and serves cache hits at once. Otherwise it picks the loader from the
 * avatar's downloadType and passes it _onLoadTexture, which substitutes the empty image on a null
 * texture before _onCacheTexture stores and reports the result. The private helpers and
 * OnComplete_LoadTexture form a second path that reports through the m_callBack field instead of a
 * per-call callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AvatarLoader
{
	public enum LoadType
	{
		Loading,
		Loaded,
		Failed,
	}	
	
	private class LoadedTexture
	{
		public int m_refCount;
		public Texture m_texture;
		public Action<string, Texture> m_callBack;
		public LoadType m_loadingType;
	}
	
	private Action<string, Texture> m_callBack;
	private Dictionary<string, LoadedTexture> m_dicAvatar = new Dictionary<string, LoadedTexture>();
	
	/// <summary>
	/// Returns without any callback when AvatarListTable is missing. For the local user the index
	/// comes from UserInfoTable. If that table is missing, the path stays empty and the data lookup
	/// below is skipped, so nothing is loaded or reported unless an entry for the empty path is
	/// already cached.
	/// </summary>
	public void SetAvatar(bool isMine, int avatarIndex, Action<string, Texture> callBack)
	{
		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if( null == cAvatarListTable )
		{
			return;
		}

		int _iAvatarIndex = 0;
		string _strAvatarPath = string.Empty;
		
		if( false == isMine )
		{
			_iAvatarIndex = avatarIndex;
			_strAvatarPath = TsPath.GetPathOfAvatarResourceName(avatarIndex);
		}
		else
		{
			UserInfoTable cUserInfoTablet = SGT.Table.GetTable<UserInfoTable>();
			if( null != cUserInfoTablet )
			{
				_iAvatarIndex = cUserInfoTablet.GetAvatarIndex();
				_strAvatarPath = TsPath.GetPathOfAvatarResourceName(cUserInfoTablet.GetAvatarIndex());
			}
		}

		LoadedTexture _cLoadedTexture = null;
		if( m_dicAvatar.TryGetValue(_strAvatarPath, out _cLoadedTexture) )
		{
			_cLoadedTexture.m_refCount++;
			if( null != callBack)
			{
				callBack(_strAvatarPath, _cLoadedTexture.m_texture);
			}
			return;
		}

		AvatarListData _avatarListTable = null;
		if( false == isMine )
		{
			_avatarListTable = cAvatarListTable.GetAvatarListData(avatarIndex);
		}
		else
		{
			UserInfoTable cUserInfoTablet = SGT.Table.GetTable<UserInfoTable>();
			if( null != cUserInfoTablet )
			{
				_avatarListTable = cAvatarListTable.GetAvatarListData(cUserInfoTablet.GetAvatarIndex());
			}
		}
		
		if( null != _avatarListTable )
		{
			// Creates or reuses the entry for the reported path, adds one reference per completed
			// load, and passes the stored texture to the caller.
			Action<string, Texture> _onCacheTexture = (loadedAvatarPath, _cTexture) =>
			{
				if( false == m_dicAvatar.TryGetValue(loadedAvatarPath, out _cLoadedTexture) )
				{
					_cLoadedTexture = new LoadedTexture();
				}
				
				_cLoadedTexture.m_refCount++;
				_cLoadedTexture.m_texture = _cTexture;
				m_dicAvatar[ loadedAvatarPath ] = _cLoadedTexture;
				
				if( null != callBack)
				{
					callBack( loadedAvatarPath, _cLoadedTexture.m_texture );
				}
			};

			// 로드 실패 시 빈 아바타 이미지로 대체
			Action<string, Texture> _onLoadTexture = (loadedAvatarPath, _cTexture) =>
			{
				if( null == _cTexture )
				{
					// The fallback result goes straight to _onCacheTexture, so it is cached and
					// reported even if it is null.
					SGT.Data.LoadAsync_ForceResources<Texture>(cAvatarListTable.GetEmptyAvatarResourceName(), _onCacheTexture);
					return;
				}
				
				_onCacheTexture( loadedAvatarPath, _cTexture );
			};

			// Only Default and Download start a load; any other downloadType leaves the request
			// without a callback.
			switch( _avatarListTable.downloadType )
			{
			case eDownloadType.Default:
			{
				SGT.Data.LoadAsync_ForceResources<Texture>(TsPath.GetPathOfAvatarResourceName(_iAvatarIndex), _onLoadTexture);
			}break;
				
			case eDownloadType.Download:
			{
				string _strAssetName = TsPath.GetAssetName(
					eAssetBundleType.avatar,
					TsMusicAssetType.None,
					cAvatarListTable.GetAvatarResourceName( _iAvatarIndex )
					);

				string _strBundleName = TsPath.GetBundleName(
					eAssetBundleType.avatar,
					TsMusicAssetType.None,
					_strAssetName
					);

				SGT.Data.LoadAsync_ForceLocalAssetBundle_GetName<Texture>(
					_strBundleName, _strAssetName
					,_onLoadTexture
					, 0
					);
			}break;
			}
		}
	}

	/// <summary>
	/// Loads the avatar with the given index from its Resources path and passes the result to
	/// _onComplete unchanged.
	/// </summary>
	private void LoadAsyncTexture_Resource_withPath(	int _iAvatarIndex
													, Action<string, Texture> _onComplete)
	{
		string _strResourcePath =  TsPath.GetPathOfAvatarResourceName( _iAvatarIndex );
		SGT.Data.LoadAsync_ForceResources<Texture>(_strResourcePath, _onComplete );
	}

	/// <summary>
	/// Uses the same naming as the Download case in SetAvatar; returns without calling _onComplete
	/// when AvatarListTable is missing.
	/// </summary>
	private void LoadAsyncTexture_LocalAssetBundle_withPath(	int _iAvatarIndex
																, Action<string, Texture> _onComplete)
	{
		AvatarListTable aAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if( null == aAvatarListTable )
		{
			return;
		}
		
		string _strAssetName = TsPath.GetAssetName(
			eAssetBundleType.avatar,
			TsMusicAssetType.None,
			aAvatarListTable.GetAvatarResourceName( _iAvatarIndex )
			);
		string _strBundleName = TsPath.GetBundleName(
			eAssetBundleType.avatar,
			TsMusicAssetType.None,
			_strAssetName
			);
		SGT.Data.LoadAsync_ForceLocalAssetBundle_GetName<Texture>(
					_strBundleName, _strAssetName
					, _onComplete
					, 0
					);
	}

	#region call Backs

	/// <summary>
	/// On a null texture it loads avatar index 0 from Resources with this same method as the
	/// callback. Otherwise it caches the texture and reports it through m_callBack, which is
	/// skipped when that field is null.
	/// </summary>
	private void OnComplete_LoadTexture(string _strLoadedAvatarPath, Texture _cTexture)
	{
		if( null == _cTexture )
		{
			LoadAsyncTexture_Resource_withPath(0, OnComplete_LoadTexture);
			return;
		}
		
		// load된걸 캐싱해둬야함.
		LoadedTexture _cLoadedTexture = null;
		if( false == m_dicAvatar.TryGetValue(_strLoadedAvatarPath, out _cLoadedTexture) )
		{
			_cLoadedTexture = new LoadedTexture();
		}
		
		_cLoadedTexture.m_refCount++;
		_cLoadedTexture.m_texture = _cTexture;
		m_dicAvatar[ _strLoadedAvatarPath ] = _cLoadedTexture;
		
		if( null != m_callBack)
		{
			m_callBack( _strLoadedAvatarPath, _cLoadedTexture.m_texture );
		}
	}


	#endregion

	/// <summary>
	/// Drops one reference and removes the entry at exactly zero; empty or unknown paths are
	/// ignored.
	/// </summary>
	private void ReleaseAvatar( string strAvatarPath )
	{
		if( strAvatarPath == string.Empty )
		{
			return;
		}
		LoadedTexture _cLoadedTexture = null;
		if( m_dicAvatar.TryGetValue(strAvatarPath, out _cLoadedTexture) )
		{
			_cLoadedTexture.m_refCount--;
			
			if( _cLoadedTexture.m_refCount == 0 )
			{
				_cLoadedTexture.m_texture = null;
				m_dicAvatar.Remove(strAvatarPath);
			}
		}
	}
}
