/*
 * Renders one genre row and forwards its input. SetInfo stores the data and shows the empty
 * placeholder; for any genre other than None, it starts the banner load and sets the title and
 * subtitle. Banner textures load through coroutines run on SGT.Data, from Resources or from an
 * asset bundle depending on the global load type, and OnCompleteBanner applies the result. A
 * banner requested while the row is inactive is loaded later, in OnEnable. Drags are locked to one
 * axis per press and passed on through static events, as are clicks that open the genre.
 */
using UnityEngine;

using static SGT;

public class TsUIStoreGenreItemController : MonoBehaviour
{
	public UITexture m_textureAlbum;
	public UILabel m_labelTitle;
	public UILabel m_labelMusicion;
	public UISprite m_spriteNew;
	public UIButton	m_buttonGoAlbum;

	public GameObject m_goEmpty;
	public GameObject m_goLoaded;
	
	/// <summary>
	/// Passed by ref, so a handler may replace the item reference stored in this controller.
	/// </summary>
	public delegate void OnClickGenreDelegate(ref TsStoreGenreItemData _cStoreGenreItemData);
	public static event OnClickGenreDelegate OnClickGenreEvent;

	public delegate void OnDragDelegate(Vector2 _v2Delta);
	public static event OnDragDelegate OnDragEvent;

	public delegate void OnDragEndDelegate(Vector2 _v2Delta);
	public static event OnDragEndDelegate OnDragEndEvent;

	/// <summary>
	/// Set by SetInfo and cleared on disable; OnEventOpenGenre expects it to be non-null.
	/// </summary>
	private TsStoreGenreItemData m_cStoreGenreItemData;

	/// <summary>
	/// Set when a banner is requested while the row is inactive; OnEnable retries the load and
	/// OnCompleteBanner clears the flag.
	/// </summary>
	private bool m_bDelayedLoadTexture = false;
	private eGenreType m_eGenreType = eGenreType.None;
	private Vector2 m_v2ScrollDelta = Vector2.zero;
	private eScrollLockType m_eScrollLockType = eScrollLockType.None;
	/// <summary>
	/// The coroutine runs on SGT.Data, not on this component, so StopAllCoroutines here does not
	/// stop it; it is stopped explicitly instead.
	/// </summary>
	private Coroutine m_coLoadTexture = null;
	
//===============================================================
#region Application
//===============================================================
	private void Start()
	{}

	private void OnEnable()
	{
		if (m_bDelayedLoadTexture)
		{
			// The flag can only be true here if SetInfo ran while the row was inactive, because
			// OnDisable resets it.
			SetGenreBanner(m_cStoreGenreItemData);
		}
	}

	private void OnDisable()
	{
		StopAllCoroutines();
		CancelInvoke("OnDelayedDragEnd");
		
		m_cStoreGenreItemData	= null;
		m_bDelayedLoadTexture	= false;

		// Exists is checked before SGT.Data is touched, so disabling a row works even when the
		// data manager is gone.
		if (null != m_coLoadTexture && TsMonoSingleton<TsDataManagerSGT>.Exists)
		{
			SGT.Data.StopCoroutine(m_coLoadTexture);
		}
	}
#endregion

//===============================================================
#region Event
//===============================================================
	public void SetInfo(TsStoreGenreItemData _cStoreGenreItemData)
	{
		// The placeholder shows first. SetInfo swaps it for the loaded view once the genre is
		// known, and OnCompleteBanner does so again when the banner arrives.
		ActivateLoaded(false);
		
		Debug.Assert(null != _cStoreGenreItemData);
		
		m_cStoreGenreItemData = _cStoreGenreItemData;
		m_eGenreType = m_cStoreGenreItemData.m_eGenreType;

		// Entries with genre type None, such as default-constructed ones, keep the placeholder and
		// start no load.
		if (eGenreType.None != m_eGenreType)
		{
			SetGenreBanner(m_cStoreGenreItemData);
			SetTitle(_cStoreGenreItemData.m_strTitle);
			SetSubTitle(_cStoreGenreItemData.m_strSubTitle);
			
			ActivateLoaded(true);
		}
	}
	
	private void SetNew(bool _bIsNew)
	{
		Debug.Assert(null != m_spriteNew);
		
		TsUtil.Activate(m_spriteNew.gameObject, _bIsNew);
	}
#endregion

//===============================================================
#region Custom_UI
//===============================================================
	private void SetGenreBanner(TsStoreGenreItemData _cStoreGenreItemData)
	{
		// Stops any earlier load first so a reused row cannot receive the banner of its previous
		// item.
		if (null != m_coLoadTexture && TsMonoSingleton<TsDataManagerSGT>.Exists)
		{
			SGT.Data.StopCoroutine(m_coLoadTexture);
		}

		if (null == _cStoreGenreItemData)
		{
			return;
		}
		
		Debug.Assert(null != m_textureAlbum);
		
		// Hidden until OnCompleteBanner shows it, so the previous texture does not appear under
		// the new text.
		TsUtil.Activate(m_textureAlbum.gameObject, false);
		
		// LoadAsyncTexture_Server calls StartCoroutine on this component, which Unity refuses on
		// an inactive object, so the load is postponed to OnEnable.
		if (false == gameObject.activeInHierarchy)
		{
			m_bDelayedLoadTexture = true;
			
			return;
		}
		
		// Any other load type starts no load and leaves the texture hidden.
		switch (SGT.Global.ResourceLoadType)
		{
			case eResourceLoadType.Local_Resource:
			{
				m_coLoadTexture = SGT.Data.LoadAsync_ForceResourcesCoroutine<Texture>(_cStoreGenreItemData.GetGenreBannerURL(), OnCompleteBanner);
			}
			break;
			case eResourceLoadType.Local_AssetBundle:
			case eResourceLoadType.Server_AssetBundle:
			{
				// Only the bare banner name is passed; the genre path is added when the bundle
				// name is built.
				LoadAsyncTexture_Server(_cStoreGenreItemData.m_strBannerURL);
			}
			break;
		}
	}
	

	
	private void LoadAsyncTexture_Server(string _strBannerURL)
	{
		// Starts the asset bundle manager's server initialization on every banner load and does
		// not wait for it before requesting the bundle.
		StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());
		
		string strAssetName = string.Format("{0}", _strBannerURL);
		// Example: banner b gives asset name b and bundle name "<genre path>/b.ab".
		string strAssetBundleName = string.Format("{0}/{1}.ab", TsPath.GetPathOfGenre(), strAssetName);
		
		m_coLoadTexture = SGT.Data.LoadAsync_ForceServerAssetBundleCoroutine<Texture>(strAssetBundleName, strAssetName, OnCompleteBanner);
	}	
	
	private void OnCompleteBanner(Texture _cTexture)
	{
		// Clears the handle so that a later SetGenreBanner or OnDisable does not try to stop a
		// finished coroutine.
		if (null != m_coLoadTexture)
		{
			m_coLoadTexture = null;
		}
		
		if (null == m_textureAlbum)
		{
			return;
		}
		
		m_textureAlbum.mainTexture = _cTexture;
		
		TsUtil.Activate(m_textureAlbum.gameObject, true);

		m_bDelayedLoadTexture = false;
		
		// Shows the loaded view again, which SetInfo may already have done; this also reveals a
		// row whose load was deferred.
		ActivateLoaded(true);
	}
	
	private void ActivateLoaded(bool _bActive)
	{
		Debug.Assert(null != m_goLoaded);
		Debug.Assert(null != m_goEmpty);
		
		TsUtil.Activate(m_goLoaded, _bActive);
		// The two objects are toggled opposite to each other, so after this call exactly one of
		// them is active.
		TsUtil.Activate(m_goEmpty, !_bActive);
	}
	
	private void SetTitle(string _strTitle)
	{
		Debug.Assert(null != m_labelTitle);
		m_labelTitle.text = string.Format("[b]{0}[/b]", _strTitle);
	}
	
	private void SetSubTitle(string _strSubTitle)
	{
		Debug.Assert(null != m_labelMusicion);
		// The subtitle goes into the label field named for the musician; the [b] tags make the
		// text bold in the label.
		m_labelMusicion.text = string.Format("[b]{0}[/b]", _strSubTitle);
	}
#endregion

//===============================================================
#region Custom_UIEvent
//===============================================================
	private void OnEventOpenGenre()
	{
		Debug.Assert(null != m_cStoreGenreItemData);
		
		if (null != OnClickGenreEvent)
		{
			OnClickGenreEvent(ref m_cStoreGenreItemData);
		}
	}

	private void OnPress(bool _isDown)
	{
		if (_isDown)
		{
			// Each press resets the axis lock and the stored delta, so every new drag picks its
			// axis afresh.
			m_v2ScrollDelta = Vector2.zero;
			m_eScrollLockType = eScrollLockType.None;
		}
	}
	
	private void OnDrag(Vector2 _v2Delta)
	{
		if (eScrollLockType.None == m_eScrollLockType)
		{
			// The first drag event after a press decides the lock. When vertical movement is at
			// least as large as horizontal, the Horizontal lock is chosen, and it zeroes x below.
			// Example: delta (3, 5) locks Horizontal and forwards (0, 5); later drags keep that
			// lock until the next press.
			if (Mathf.Abs(_v2Delta.x) <= Mathf.Abs(_v2Delta.y))
			{
				m_eScrollLockType = eScrollLockType.Horizontal;
			}
			else
			{
				m_eScrollLockType = eScrollLockType.Vertical;
			}
		}
		
		switch (m_eScrollLockType)
		{
			case eScrollLockType.Horizontal:
			{
				_v2Delta.x = 0;
			}
			break;
				
			case eScrollLockType.Vertical:
			{
				_v2Delta.y = 0;
			}
			break;
		}
		
		// Only the latest filtered delta is kept, and OnDragEnd passes it to OnDragEndEvent.
		m_v2ScrollDelta = _v2Delta;
		
		if (null != OnDragEvent)
		{
			OnDragEvent(_v2Delta);
		}
	}
	
	private void OnDragEnd()
	{
		if (null != OnDragEndEvent)
		{
			OnDragEndEvent(m_v2ScrollDelta);
		}
	}

	/// <summary>
	/// Does the same as OnDragEnd; OnDisable cancels any pending Invoke of it by name.
	/// </summary>
	private void OnDelayedDragEnd()
	{
		if (null != OnDragEndEvent)
		{
			OnDragEndEvent(m_v2ScrollDelta);
		}
	}	
#endregion

//===============================================================
#region UI_Event
//===============================================================
	public void OnUIEventOpenGenre()
	{
		Debug.Log("OnUIEventOpenGenre()");
		
		SGT.Sound.PlayOneShotSoundEffect(eSoundID.SoundEffect_btn_common);
		// Plays the common button sound first, then raises OnClickGenreEvent through
		// OnEventOpenGenre.
		OnEventOpenGenre();
	}
	
	public void OnUIEventDrag(float _fDelta)
	{
	}
#endregion
}
