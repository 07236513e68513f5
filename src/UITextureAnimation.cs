/*
 * Plays a frame sequence by swapping the Texture2D shown by the attached UITexture. Preload loads
 * textures from Resources by rising index until one is missing. Play turns playback on and
 * activates the GameObject. Update then shows the next texture each time the frame interval runs
 * out, wrapping to the first. Preload must run before frames appear, because Update does nothing
 * while the list is empty; OnDestroy unloads the loaded textures.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 通过修改图片实现序列帧动画，通常用于特效，性能较差
/// </summary>
[RequireComponent(typeof(UITexture))]
public class UITextureAnimation : MonoBehaviour
{
    [SerializeField]
    private bool m_playOnStart = false;       // 是否脚本运行后就立即开始播放

    [SerializeField]
    private string m_resPath;          // 资源路径

    [SerializeField]
    private string m_resFormat;      // 资源图片命名规则
    private UITexture _mainTex;        // 依附的Texture
    [SerializeField]
    private float m_frameInterval = 0.016f;// 两帧之间的间隔，单位：秒

    private System.Text.StringBuilder m_sb = new System.Text.StringBuilder();
    private List<Texture2D> _animTextures = new List<Texture2D>();    // 序列图片列表

    private int _curIndex;  // 当前动画索引
    private float _remainInterval = 0.0f;   // 当前索引已维持的时间
    private bool _isPlaying;    // 是否正在播放

    private GameObject _cachedGO;          // 自己的gameObject，用于控制动画的开始和暂停

    public UITexture texture
    {
        get
        {
            return _mainTex;
        }
    }

    void Awake()
    {
        _mainTex = GetComponent<UITexture>();      // 获取Texture组件
        _cachedGO = this.gameObject; // 获取自身gameobject
        // Unless playing on start, Init hides the object at once; only Play makes it visible again.
        if (!m_playOnStart)
        {
            Init();
        }
    }

    // Use this for initialization
    void Start()
    {
        if (m_playOnStart)
        {
            Preload();
            Play();
        }
    }

    /// <summary>
    /// 初始化，先让Texture不可见
    /// </summary>
    public void Init()
    {
        if (_cachedGO != null)
        {
            // Deactivating the GameObject also stops this component's Update until Play activates
            // it again.
            _cachedGO.SetActive(false);
        }
    }

    [ContextMenu("Preload")]
    public void Preload()
    {
        Preload(m_resPath, m_resFormat);
    }

    public void Preload(string resPath, string resFormat)
    {
        // The parameterless overload passes the stored path and format, so it reloads only when
        // the list is empty.
        if (_animTextures != null && _animTextures.Count > 0 && m_resPath == resPath && m_resFormat == resFormat)   // 如果已经预加载过则不在加载
        {
            return;
        }

        ReleaseAll();
        _animTextures = new List<Texture2D>();
        _curIndex = 0;
        m_resFormat = resFormat;
        m_resPath = resPath;
        int index = 0;
        // Loads path + format(index) for index 0, 1, 2 and so on, stopping at the first name
        // Resources.Load can't find, so frames after a gap in the numbering are never loaded.
        while (true)
        {
            // Chained assignment empties the builder: Length is set to 0 first, then Capacity.
            m_sb.Capacity = m_sb.Length = 0;;
            m_sb.Append(m_resPath);
            m_sb.Append(string.Format(m_resFormat, index));
            Texture2D t = Resources.Load<Texture2D>(m_sb.ToString());
            if (t == null)
            {
                break;
            }
            _animTextures.Add(t);
            ++index;
        }
    }

    [ContextMenu("Play")]
    public void Play()
    {
        _isPlaying = true;
        if (_cachedGO != null)
        {
            _cachedGO.SetActive(true);
        }
    }

    public void Pause()
    {
        // Keeps _curIndex and the timer, so a later Play continues from the same frame.
        _isPlaying = false;
    }

    public void SetInterval(float interval)
    {
        // Takes effect after the current wait, because _remainInterval is refilled from
        // m_frameInterval only after a swap.
        m_frameInterval = interval;
    }


    void Update()
    {
        if (!_isPlaying)
        {
            return;
        }
        if (_animTextures == null || _animTextures.Count == 0)
        {
            return;
        }
        // _remainInterval starts at 0, so the first Update after Play swaps a texture at once.
        _remainInterval -= Time.deltaTime;
        if (_remainInterval > 0)
        {
            return;
        }

        // If this entry is null, the index and timer stay unchanged and the same slot is tried
        // again on the next Update.
        Texture2D t = _animTextures[_curIndex];
        if (t != null)
        {
            _mainTex.mainTexture = t;
            ++_curIndex;
            /// 索引越界以后自动复位为0
            if (_curIndex >= _animTextures.Count)
            {
                _curIndex = 0;
            }
            // The timer restarts from the full interval and any overshoot is dropped, so at most
            // one frame shows per Update: an interval of 0.016 with 0.033-second frames still
            // advances one texture per frame.
            _remainInterval = m_frameInterval;   // 重置延迟时间
        }
    }

    Texture2D LoadTexture(int index)
    {
        m_sb.Capacity = m_sb.Length = 0;
        m_sb.Append(m_resPath);
        m_sb.Append(string.Format(m_resFormat, index));

        Texture2D texture = Resources.Load<Texture2D>(m_sb.ToString());
        return texture;
    }

    void ReleaseAll()
    {
        if (_animTextures == null || _animTextures.Count == 0)
        {
            return;
        }

        for (int i = 0; i < _animTextures.Count; ++i)
        {
            Resources.UnloadAsset(_animTextures[i]);
        }
        _animTextures.Clear();
        // A null list makes Update return early until Preload builds a new one.
        _animTextures = null;
    }

    void OnDestroy()
    {
        ReleaseAll();       // 释放所有已加载的内存
    }

}
