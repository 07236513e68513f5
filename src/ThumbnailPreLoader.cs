/*
 * Keeps a window of thumbnails loaded around a selected position in a music list, with one slot
 * per list item, over a PreLoader shared by all instances. LoadBaseItems sizes the slots and the
 * window. RequireNewThumbnailIndex loads slots around the new index and hands references back to
 * the PreLoader for slots on the side being left. GetThumbnail2 fills one slot, and Clear releases
 * every slot so LoadBaseItems can run again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 곡들 로딩 관리하기
/// </summary>
public class ThumbnailPreLoader
{
    public enum State
    {
        None = 0,
        Loading,
        Loaded
    }

    private class TextureInfo
    {
        public Texture m_texture;
        public ThumbnailPreLoader.State m_state;
        /// <summary>
        /// Callbacks waiting on this slot's load, called with the slot index and cleared after they
        /// fire.
        /// </summary>
        public Action<int, Texture> m_cbLoaded;

        public TextureInfo()
        {
            
        }

        /// <summary>
        /// None means the slot holds no texture and has no pending request.
        /// </summary>
        public bool IsFree()
        {
            return this.m_state == ThumbnailPreLoader.State.None;
        }

        public void Release()
        {
            this.m_texture = null;
            this.m_state = ThumbnailPreLoader.State.None;
            this.m_cbLoaded = null;
        }
    }

    /// <summary>
    /// Static, so every ThumbnailPreLoader shares one PreLoader and its reference counts.
    /// </summary>
    public static PreLoader m_textureMgr = null;

    /// <summary>
    /// Window size; half of it is how far a forward or backward move loads.
    /// </summary>
    int m_initVol;
    private bool m_isInited = false;
    List<TextureInfo> m_loadedTexture = new List<TextureInfo>();
    /// <summary>
    /// Index from the previous RequireNewThumbnailIndex call; it is -1 before the first call and
    /// after Clear, which makes the next call load from 0 up to the index.
    /// </summary>
    int m_lastChangeIndex = -1;

    public ThumbnailPreLoader()
    {
        if (null == m_textureMgr)
            m_textureMgr = new PreLoader();
    }

    /// <summary>
    /// Runs only once until Clear and adds one free slot per list item, so slot i matches list item
    /// i.
    /// </summary>
    public void LoadBaseItems<T>(List<T> listMsicItemDataList, int initVol, bool onlyOneInit = false) where T : TsMusicItemData
    {
        if (this.m_isInited)
            return;

        this.m_initVol = initVol;

        for (int i = 0; i < listMsicItemDataList.Count; i++)
        {
            this.m_loadedTexture.Add(new TextureInfo());
        }

        this.m_isInited = true;
    }

    public void Clear()
    {
        for (int i = 0; i < this.m_loadedTexture.Count; i++)
        {
            // PreLoader.Release returns false for a null texture, so free or still-loading slots
            // are only reset here.
            m_textureMgr.Release(this.m_loadedTexture[i].m_texture);

            this.m_loadedTexture[i].Release();
        }
        this.m_lastChangeIndex = -1;

        this.m_isInited = false;
    }

    /// <summary>
    /// Example with m_initVol 10 (half 5) and 30 items: moving forward from 11 to 12 loads slots
    /// 12–16 and releases 4 down to 0. Moving back from 12 to 11 loads 6–11 and releases 22 up to
    /// 29. Only the requested index reaches cbTexture; the other slots are prefetched with empty
    /// callbacks.
    /// </summary>
    public void RequireNewThumbnailIndex<T>(List<T> listMsicItemDataList, int index, Action<int, Texture> cbTexture) where T : TsMusicItemData
    {
        int start = 0;
        int end = index + 1;    //가운데 포함 초기 범위 1/2
        int free = 0;
        int half = this.m_initVol / 2;

        //최초 실행시
        if (this.m_lastChangeIndex == -1)
        {
            start = 0;
            end = index + 1;
            free = 0;
        }
        else
        {
            //양쪽으로 다 해줌.
            if (index < this.m_lastChangeIndex)
            {//밀림
                start = Mathf.Max(0, index - half);
                end = index + 1;
                free = Mathf.Min(end + this.m_initVol, listMsicItemDataList.Count - 1);
            }
            else
            {
                start = index;
                end = Mathf.Min(index + half, listMsicItemDataList.Count);
                free = Mathf.Max(0, start - 8);
            }
        }

        //need.
        for (int i = start; i < end; i++)
        {
            if (i == index)
            {
                this.GetThumbnail2(i, listMsicItemDataList[i], (loadedIdx, texture) =>
                {
                    if (null != cbTexture)
                        cbTexture(loadedIdx, texture);
                });
            }
            else
            {
                this.GetThumbnail2(i, listMsicItemDataList[i], (loadedIdx, texture) =>
                {
                });
            }
        }

        //not need.
        if (index > this.m_lastChangeIndex || index == this.m_loadedTexture.Count - 1)
        {
            for (int i = free; i >= 0; i--)
            {
                if (this.m_loadedTexture[i].IsFree())
                    continue;
                if (index == i)
                    continue;
                // If other holders still share the texture, its count drops but this slot keeps
                // the texture.
                if(m_textureMgr.Release(this.m_loadedTexture[i].m_texture))
                    this.m_loadedTexture[i].Release();
            }
        }
        else if(index < this.m_lastChangeIndex || index == 0)
        {
            for (int i = free; i < listMsicItemDataList.Count; i++)
            {
                if (this.m_loadedTexture[i].IsFree())
                    continue;
                if (index == i)
                    continue;
                if (m_textureMgr.Release(this.m_loadedTexture[i].m_texture))
                    this.m_loadedTexture[i].Release();
            }
        }

        this.m_lastChangeIndex = index;

        // Only logs the PreLoader entry count.
        m_textureMgr.Count();
    }

    /// <summary>
    /// A Loaded slot answers at once, a Loading slot queues cbLoaded, and a free slot is marked
    /// Loading and requested from the PreLoader.
    /// </summary>
    public void GetThumbnail2(int index, TsMusicItemData _cMusicItemData, Action<int, Texture> cbLoaded)
    {
        if (!this.m_loadedTexture[index].IsFree())
        {
            if (this.m_loadedTexture[index].m_state == ThumbnailPreLoader.State.Loaded)
            {
                if (null != cbLoaded)
                    cbLoaded(index, this.m_loadedTexture[index].m_texture);
            }
            else if (this.m_loadedTexture[index].m_state == ThumbnailPreLoader.State.Loading)
            {
                this.m_loadedTexture[index].m_cbLoaded += cbLoaded;
            }
        }
        else
        {
            this.m_loadedTexture[index].m_cbLoaded += cbLoaded;

            this.m_loadedTexture[index].m_state = ThumbnailPreLoader.State.Loading;
            m_textureMgr.GetThumbnail(_cMusicItemData, (txture) =>
            {
                // A null texture returns the slot to None so a later call retries it; queued
                // callbacks fire either way, with the texture or with null.
                this.m_loadedTexture[index].m_state = (txture == null ? ThumbnailPreLoader.State.None : ThumbnailPreLoader.State.Loaded);
                this.m_loadedTexture[index].m_texture = txture;

                if (null != this.m_loadedTexture[index].m_cbLoaded)
                {
                    this.m_loadedTexture[index].m_cbLoaded(index, txture);
                    this.m_loadedTexture[index].m_cbLoaded = null;
                }
            });
        }
    }
}//end of class ThumbnailPreLoader
