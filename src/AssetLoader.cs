/*
 * Loads textures for avatars, title images and package images from Resources or asset bundles, and
 * keeps them in one reference-counted cache keyed by path. Each loader first looks up its key in
 * m_dicAvatar. A hit adds a reference and calls back at once; a miss starts an asynchronous load
 * through SGT.Data, whose callback creates or reuses the entry, adds a reference, stores the
 * texture and calls back. The static helpers GetAssetBundlePath and GetAssetName turn an
 * AssetBundleType and a child name into the bundle file path and asset name that the enum overload
 * of ResoruceLoadAssetName passes on. ReleaseAvatar drops one reference, and ReleaseForceAll
 * empties the cache whatever the counts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AssetLoader
{
	public enum AssetBundleType
	{
		Store,
		Store_Notice,
		Package,
		Skin,
		Music,
		Music_IMG,
		Music_WIDEIMG,
		Title,
		Special,
	}
	public enum LoadType
	{
		Loading,
		Loaded,
		Failed,
	}

	/// <summary>
	/// Cache entry: m_refCount counts each request served for its key, whether from the cache or
	/// from a finished load, and m_texture is the texture all those requests share.
	/// </summary>
	private class LoadedTexture
	{
		public int m_refCount;
		public Texture m_texture;
		public Action<string, Texture> m_callBack;
		public LoadType m_loadingType; 
	}
	
	/// <summary>
	/// Shared by every loader in this class, not only avatars; lookups use the avatar resource
	/// path, a combined bundle/asset key or a raw path, depending on the caller.
	/// </summary>
	private Dictionary<string, LoadedTexture> m_dicAvatar = new Dictionary<string, LoadedTexture>();

	/// <summary>
	/// Builds a bundle file path under the folder TsPath gives for the type, e.g. Package with
	/// "abc" gives "&lt;package folder&gt;/abc.ab" and Music with "abc" gives "&lt;music
	/// folder&gt;/abc/abc.ab". The Music image types name the file after the TsPath asset name for
	/// that music. Skin and any other unlisted type give an empty string.
	/// </summary>
	public static string GetAssetBundlePath(AssetBundleType bundleType, string childPath = "")
	{
		switch( bundleType )
		{
		case AssetBundleType.Store:
			return string.Format("{0}/product.ab", TsPath.GetPathOfStore());
		case AssetBundleType.Store_Notice:
			return string.Format("{0}/notice.ab", TsPath.GetPathOfStore());
		case AssetBundleType.Package:
			return string.Format("{0}/{1}.ab", TsPath.GetPathOfPackage(), childPath);
		case AssetBundleType.Music:
			return string.Format("{0}/{1}/{1}.ab", TsPath.GetPathOfMusic(), childPath);
		case AssetBundleType.Music_WIDEIMG:
			return string.Format("{0}/{1}/{2}.ab", TsPath.GetPathOfMusic(), childPath, TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, childPath));
		case AssetBundleType.Music_IMG:
			return string.Format("{0}/{1}/{2}.ab", TsPath.GetPathOfMusic(), childPath, TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, childPath));
		case AssetBundleType.Title:
			return string.Format("{0}/{1}.ab", TsPath.GetPathOfTitle(), childPath);
		case AssetBundleType.Special:
			return string.Format("{0}/special.ab", TsPath.GetPathOfCollection(), childPath);
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Only the two Music image types map to a TsPath asset name; every other type uses childPath
	/// unchanged as the asset name.
	/// </summary>
	public static string GetAssetName(AssetBundleType bundleType, string childPath = "")
	{
		switch( bundleType )
		{
		case AssetBundleType.Music_WIDEIMG:
			return TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.WideImage, childPath);
		case AssetBundleType.Music_IMG:
			return TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, childPath);
		default:
			return childPath;
		}
	}

	/// <summary>
	/// Always returns an empty string.
	/// </summary>
	public string GetThumbnailWidePath()
	{
		return string.Empty;
	}

	/// <summary>
	/// Cache hits call back synchronously with the cached texture. A missing AvatarListTable or
	/// avatar entry calls back with a null texture and caches nothing. Otherwise the avatar's
	/// downloadType picks Resources (Default) or a local asset bundle (Download); any other value
	/// starts no load and never calls back.
	/// </summary>
	public void SetAvatar(bool isMine, int avatarIndex, Action<string, Texture> callBack)
	{
		string strAvatarPath = string.Empty;
		
		// For the local user the avatar is the user's own, whatever avatarIndex says.
		if( isMine == false )
		{
			strAvatarPath = TsPath.GetPathOfAvatarResourceName(avatarIndex);
		}
		else
		{
			// If the user info table is missing, strAvatarPath stays empty and the passed
			// avatarIndex is used for the lookups below.
			UserInfoTable cUserInfoTablet = SGT.Table.GetTable<UserInfoTable>();
			if( null != cUserInfoTablet )
			{
				avatarIndex = cUserInfoTablet.GetAvatarIndex();
				strAvatarPath = TsPath.GetPathOfAvatarResourceName(avatarIndex);
			}
		}

		LoadedTexture _cLoadedTexture = null;
		if( m_dicAvatar.TryGetValue(strAvatarPath, out _cLoadedTexture) )
		{
			_cLoadedTexture.m_refCount++;
			if( null != callBack)
			{
				callBack(strAvatarPath, _cLoadedTexture.m_texture);
			}
			return;
		}

		AvatarListTable cAvatarListTable = SGT.Table.GetTable<AvatarListTable>();
		if( null == cAvatarListTable )
		{
			if( null != callBack)
			{
				callBack(strAvatarPath, null);
			}
			return;
		}
		AvatarListData _avatarListTable = cAvatarListTable.GetAvatarListData( avatarIndex );
		if( null == _avatarListTable )
		{
			if( null != callBack)
			{
				callBack(strAvatarPath, null);
			}
			return;
		}
		
		if( _avatarListTable.downloadType == eDownloadType.Default )
		{
			SGT.Data.LoadAsync_ForceResources<Texture>(strAvatarPath
			                                           ,(loadedAvatarPath, _cTexture) =>
			                                           {
				// The entry is looked up again because another request for the same path may have
				// finished first; each completion adds its own reference.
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
			});
		}
		else if( _avatarListTable.downloadType == eDownloadType.Download )
		{
			// The asset name comes from the avatar's resource name and the bundle name is derived
			// from that asset name, so both follow TsPath's avatar naming.
			string _strAssetName = TsPath.GetAssetName(
				eAssetBundleType.avatar,
				TsMusicAssetType.None,
				cAvatarListTable.GetAvatarResourceName( avatarIndex )
				);
			string _strBundleName = TsPath.GetBundleName(
				eAssetBundleType.avatar,
				TsMusicAssetType.None,
				_strAssetName
				);

			SGT.Data.LoadAsync_ForceLocalAssetBundle_GetName<Texture>(_strBundleName, _strAssetName
			                                                          ,(loadedAvatarPath, _cTexture) =>
			                                                          {
				// Same merge as the Resources branch: reuse any entry that appeared while loading
				// and add one reference for this request.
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
			}
			, 0);
		}
	}

	#region for Title

	/// <summary>
	/// Resolves the bundle path and asset name from the type, e.g. Title with "abc" gives bundle
	/// "&lt;title folder&gt;/abc.ab" and asset "abc", then delegates to the string overload.
	/// </summary>
	public void ResoruceLoadAssetName(AssetBundleType bunleType, string strAssetName, Action<string, Texture> callBack, eResourceLoadType resourceLoadType)
	{
		ResoruceLoadAssetName(GetAssetBundlePath(bunleType, strAssetName), GetAssetName(bunleType, strAssetName), callBack, resourceLoadType);
	}

	public void ResoruceLoadAssetName(string strBundleName, string strAssetName, Action<string, Texture> callBack, eResourceLoadType resourceLoadType)
	{
		// The cache key joins bundle and asset name, so the same asset name in different bundles
		// stays separate; the new entry itself is stored under the path the loader reports back.
		string _strAssetName = string.Format("{0}/{1}", strBundleName, strAssetName);
		LoadedTexture _cLoadedTexture = null;
		if( m_dicAvatar.TryGetValue(_strAssetName, out _cLoadedTexture) )
		{
			_cLoadedTexture.m_refCount++;
			if( null != callBack)
			{
				callBack(_strAssetName, _cLoadedTexture.m_texture);
			}
			return;
		}
		
		// Resources loads use only the asset name. Local and server bundle types both go through
		// the server-bundle loader, and any other load type does nothing and never calls back.
		if( eResourceLoadType.Resourecs == resourceLoadType )
		{
			SGT.Data.LoadAsync_ForceResourcesCoroutine<Texture>(strAssetName
			                                            ,(loadedAvatarPath, _cTexture) =>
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
			});
		}
		else if( ( eResourceLoadType.Local_AssetBundle == resourceLoadType ) || ( eResourceLoadType.Server_AssetBundle == resourceLoadType ) )
		{
			SGT.Data.LoadAsync_ForceServerAssetBundle_GetName<Texture>(strBundleName, strAssetName
			                                                             ,(loadedAvatarPath, _cTexture) =>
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
			}
			, 0);
		}
	}

	#endregion
	
	#region for Package

	// strAssetName : 3JPN0600
	public void ResoruceLoadAssetName(string strAssetName, Action<string, Texture> callBack)
	{
		// Bundle path and asset name both come from the one package name, e.g. "abc" gives bundle
		// "<package folder>/abc.ab" and cache key "<package folder>/abc.ab/abc".
		string _strBundleName = string.Format("{0}/{1}.ab", TsPath.GetPathOfPackage(), strAssetName);
		
		string _strAssetName = string.Format("{0}/{1}", _strBundleName, strAssetName);
		LoadedTexture _cLoadedTexture = null;
		if( m_dicAvatar.TryGetValue(_strAssetName, out _cLoadedTexture) )
		{
			_cLoadedTexture.m_refCount++;
			if( null != callBack)
			{
				callBack(_strAssetName, _cLoadedTexture.m_texture);
			}
			return;
		}
		
		SGT.Data.LoadAsync_ForceServerAssetBundle_GetName<Texture>(_strBundleName, strAssetName
		                                                 ,(loadedAvatarPath, _cTexture) =>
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
		}
		, 0);
	}
	#endregion

	#region for Title Image

	/// <summary>
	/// Checks the cache by the raw path, then runs a server bundle load and a Resources load for
	/// the same path side by side.
	/// </summary>
	public void ResoruceLoad(string path, Action<string, Texture> callBack)
	{
		LoadedTexture _cLoadedTexture = null;
		if( m_dicAvatar.TryGetValue(path, out _cLoadedTexture) )
		{
			_cLoadedTexture.m_refCount++;
			if( null != callBack)
			{
				callBack(path, _cLoadedTexture.m_texture);
			}
			return;
		}

		string _strAssetName = string.Format("{0}", path);
		
		string _strBundleName = string.Format("{0}/{1}.ab", TsPath.GetPathOfPackage(), _strAssetName);

		// Shared by both callbacks: the first non-null texture sets it, and later or null results
		// are dropped, so one request adds at most one reference. If both loads give null, the
		// callback is never called.
		bool _bDone = false;
		SGT.Data.LoadAsync_ForceServerAssetBundle_GetName<Texture>(_strBundleName, _strAssetName
		                                                 ,(loadedAvatarPath, _cTexture) =>
		                                                 {
			if( _bDone || null == _cTexture )
			{
				return;
			}
			_bDone = true;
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
		}
		, 0);

		// This also loads the path from Resources; only the first usable result calls back and
		// adds a reference.
		SGT.Data.LoadAsync_ForceResources<Texture>(path, (loadedAvatarPath, _cTexture) =>
		{
			if( _bDone || null == _cTexture )
			{
				return;
			}
			_bDone = true;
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
		});
	}
	#endregion

	/// <summary>
	/// Drops one reference; the entry is removed and its texture cleared only when the count
	/// reaches exactly zero. Empty or unknown paths are ignored.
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

	/// <summary>
	/// Empties the cache regardless of reference counts, nulling each entry's texture before the
	/// dictionary is cleared.
	/// </summary>
	public void ReleaseForceAll()
	{
		IDictionaryEnumerator _enume = m_dicAvatar.GetEnumerator();
		while( _enume.MoveNext() )
		{
			// The non-generic enumerator yields each value as object, hence the cast.
			LoadedTexture _loadedTexture = (LoadedTexture) _enume.Value;
			_loadedTexture.m_texture = null;
		}
		
		m_dicAvatar.Clear();
	}
}
