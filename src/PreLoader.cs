/*
 * Shares thumbnail textures for music items by reference count, keyed on the bundle/asset path
 * that GetPath builds from the item's thumbnail name. GetThumbnail reuses an existing entry,
 * counting one more reference and calling back either at once or after loading. Otherwise it
 * creates the entry in Loading state and starts an asynchronous load. OnCompleteThumbnail stores
 * the texture and fires every waiting callback once; a failed load calls back with null and drops
 * the entry. Release finds the texture, drops one reference and removes the entry when the count
 * reaches zero.
 */
using static SGT;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PreLoader
{
    public enum State
    {
        None = 0,
        Loading,
        Loaded
    }

    private class TextureLoader
    {
        /// <summary>
        /// Shared by every loader; each constructor bumps it, so IDs start at 1 and grow by one per
        /// new entry.
        /// </summary>
        private static int g_ID = 0;

        public int m_ID { get; private set; }
        public string m_name;
        public State m_state;
        /// <summary>
        /// Counts GetThumbnail calls that share this entry; Release removes the entry when it falls
        /// back to 0.
        /// </summary>
        public int m_refCount { get; private set; }    //참조여부
        public Texture m_texture;
        /// <summary>
        /// Callbacks waiting while the entry is Loading; OnCompleteThumbnail invokes them once and
        /// then sets this to null.
        /// </summary>
        public Action<Texture> m_cbLoaded;

        public TextureLoader()
        {
            this.m_ID = g_ID = g_ID + 1;
        }

        public void Increase()
        {
            ++this.m_refCount;
        }

        public void Decrease()
        {
            --this.m_refCount;
        }
    }

    Dictionary<string, TextureLoader> m_dicTextures = new Dictionary<string, TextureLoader>();

    /// <summary>
    /// Joins bundle name and asset name with a slash, both built from m_strThumbnail;
    /// OnCompleteThumbnail must receive this same string to find the entry.
    /// </summary>
    public static string GetPath(TsMusicItemData itemData)
    {
        return string.Format("{0}/{1}", TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, itemData.m_strThumbnail),
            TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, itemData.m_strThumbnail));
    }

    public void GetThumbnail(TsMusicItemData _cMusicItemData, Action<Texture> cbLoaded)
    {
        string path = GetPath(_cMusicItemData);
        // An empty path is only logged; the request still goes on under the empty key.
        if (path == string.Empty)
            Debug.Log("!");

        if (this.m_dicTextures.ContainsKey(path))
        {
            TextureLoader prev = this.m_dicTextures[path];
            // Loaded: count the new holder and call back at once with the cached texture.
            if (prev.m_state == State.Loaded)
            {
                prev.Increase();
                if(null != cbLoaded)
                    cbLoaded(this.m_dicTextures[path].m_texture);
            }
            else if (prev.m_state == State.Loading)
            {
                // Still loading: count the holder now and queue the callback so it fires with the
                // others when the load ends.
                prev.Increase();
                if(null != cbLoaded)
                    prev.m_cbLoaded += cbLoaded;
            }
            return;
        }

        // First request: the entry starts at one reference and is added to the dictionary before
        // loading starts, so a load that completes at once still finds it.
        TextureLoader loader = new TextureLoader();
        loader.m_name = path;
        loader.m_state = State.Loading;
        loader.m_cbLoaded += cbLoaded;
        loader.Increase();

        this.m_dicTextures.Add(path, loader);

        this.LoadThumbnail(_cMusicItemData);
    }

    public int Count()
    {
        Debug.Log("---------------------------------------------------->>>>" + this.m_dicTextures.Count);

        return this.m_dicTextures.Count;
    }

    /// <summary>
    /// Returns true only when this call drops the last reference and removes the entry. It returns
    /// false for null, an unknown texture, or a texture still held. Example: two GetThumbnail calls
    /// on one path give count 2; the first Release leaves 1 and returns false, and the second
    /// reaches 0, removes the entry and returns true.
    /// </summary>
    public bool Release(Texture texture)
    {
        if (texture == null)
            return false;

        string release = string.Empty;
        var enumerator = this.m_dicTextures.GetEnumerator();
        while (enumerator.MoveNext())
        {
            TextureLoader loader = enumerator.Current.Value;

            if (loader.m_texture == texture)
            {
                loader.Decrease();

                Debug.Log("Decrease------" + loader.m_name + " " + loader.m_refCount);

                if (loader.m_refCount == 0)
                {
                    // Removal waits until after the loop, because changing the dictionary while
                    // enumerating it breaks the enumerator.
                    release = loader.m_name;
                    break;
                }
            }
        }

        //free.
        if (!string.IsNullOrEmpty(release))
        {
            Debug.Log("Decrease------" + release);

            this.m_dicTextures.Remove(release);

            return true;
        }

        return false;
    }


    private void LoadThumbnail(TsMusicItemData _cMusicItemData)
    {
        // Items bundled with the game, and the Local_Resource mode, load from streaming-assets
        // bundles; both asset-bundle modes load from server bundles. For any other mode no load
        // starts and the entry stays Loading.
        if (_cMusicItemData.m_eMusicLoadType == eMusicLoadType.WithTheGame)    //게임에 포함되서 있는 것.
            this.LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
        else
        {
            if (SGT.Global.ResourceLoadType == eResourceLoadType.Local_Resource)
                this.LoadAsyncTexture_StreamingAssetsAssetBundle(_cMusicItemData);
            else if (SGT.Global.ResourceLoadType == eResourceLoadType.Local_AssetBundle)
                this.LoadAsyncTexture_Server(_cMusicItemData);
            else if (SGT.Global.ResourceLoadType == eResourceLoadType.Server_AssetBundle)
                this.LoadAsyncTexture_Server(_cMusicItemData);
        }
    }

    /// <summary>
    /// 스트리핑어셋에서 에셋번들로 로딩한다 - true   텍스쳐 load
    /// </summary>
    private void LoadAsyncTexture_StreamingAssetsAssetBundle(TsMusicItemData _cMusicItemData)
    {
        // The bundled path is built from the music name, while GetPath uses the thumbnail name, so
        // the result is reported under the key for the callback to be found.
        string assetPath_Thumbnail = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strMusicName);
        string bundlePath_Thumbnail = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strMusicName);

        SGT.Data.LoadAsync_AssetBundleByStreamingAssets_GetName<Texture>(bundlePath_Thumbnail, assetPath_Thumbnail, (path, texture) => this.OnCompleteThumbnail(GetPath(_cMusicItemData), texture));
    }

    /// <summary>
    /// 서버 에셋번들에서 텍스쳐 load
    /// </summary>
    private void LoadAsyncTexture_Server(TsMusicItemData _cMusicItemData)
    {
        string assetPath_Thumbnail = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);
        string bundlePath_Thumbnail = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, _cMusicItemData.m_strThumbnail);

        // OnCompleteThumbnail is passed directly, so the path the loader reports becomes the
        // lookup key; m_iMusicVersion goes along with the request.
        SGT.Data.LoadAsync_ForceServerAssetBundle_GetName<Texture>(bundlePath_Thumbnail, assetPath_Thumbnail, this.OnCompleteThumbnail, _cMusicItemData.m_iMusicVersion);
    }

    private void OnCompleteThumbnail(string path, Texture _cTexture)
    {
        TextureLoader loader = null;

        // A reported path that is not in the dictionary is ignored.
        if(this.m_dicTextures.TryGetValue(path, out loader))
        {
            // Failure: waiting callbacks get null and the entry is dropped along with its count,
            // so the next GetThumbnail for this path loads again.
            if(_cTexture == null)
            {
                if(null != loader.m_cbLoaded)
                {
                    loader.m_cbLoaded(null);
                    loader.m_cbLoaded = null;
                }
                this.m_dicTextures.Remove(path);
                return;
            }

            loader.m_name = path;
            loader.m_texture = _cTexture;
            loader.m_state = State.Loaded;

            // Callbacks are cleared after firing, so later calls on this Loaded entry are answered
            // directly in GetThumbnail.
            if (null != loader.m_cbLoaded)
            {
                loader.m_cbLoaded(loader.m_texture);
                loader.m_cbLoaded = null;
            }
        }
    }




}//end of class PreLoader
