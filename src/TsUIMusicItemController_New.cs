/*
 * Drives one row of an NGUI song list: it shows a music entry's thumbnail, title, musician,
 * difficulty bar, "new" badge and per-difficulty results, and animates the row's selected state. A
 * list owner calls SetInfo (or InitSongItem) with a TsMusicItemData, which is kept in
 * m_cMusicItemData and read by almost every other method. SetPurchaseType must run before
 * TitleColorSetting, because it picks the gold or silver colours that the title tweens use.
 * Thumbnails load asynchronously through SGT.Data, and the load is deferred until OnEnable while
 * the row is inactive. Taps either forward the row to OnMessageItem or open the play popup and
 * clear the song's "new" flag.
 */
using System;
using System.Collections;
using UnityEngine;

public class TsUIMusicItemController_New : MonoBehaviour, ISongListItem
{
    /// <summary>
    /// Receives this row's GameObject when NGUI delivers OnClick to it.
    /// </summary>
    public Action<GameObject> OnMessageItem { get; set; }

	public delegate void OnClickNewMusicDelegate();
	/// <summary>
	/// Static, so every listener hears about a "new" flag being cleared on any row.
	/// </summary>
	public static event OnClickNewMusicDelegate OnClickNewMusicEvent;

	[SerializeField] protected UISprite m_selectBgSprite;

	[SerializeField] private UISprite m_uiGoodsType;

	/// <summary>
	/// Colour tweens that DifficultColorSetting drives, all with the same timing.
	/// </summary>
	[SerializeField] private TweenColor[] m_twDifficulty;



	private UIButton m_btnItem;

	private TweenScale m_selectBgTweener;


	/// <summary>
	/// Set by SetPurchaseType and used for the button's hover and pressed tint.
	/// </summary>
	private Color m_colorSelectionBar;

	/// <summary>
	/// The four colours below are chosen in SetPurchaseType and read by TitleColorSetting.
	/// </summary>
	private Color m_colorTitleSel;
	private Color m_colorMusicionSel;

	private Color m_colorTitleNonSel;
	private Color m_colorMusicionNonSel;

	public GameObject m_goTypeMusic;
	public GameObject m_goTypeAchievement;
	public GameObject m_goTypeGoToStore;
	public GameObject m_goTypeLogin;
	public GameObject m_goTypeEvent_1;
	public GameObject m_goSelected;
	public GameObject m_goResult;
	public GameObject m_goButtons;
	public GameObject m_goDifficulty;
	public GameObject m_goAchievement;
	public GameObject m_goAchievementButtonGet_Complete;
	public GameObject m_goAchievementButtonGet_Incomplete;
	public UILabel m_labelNum;
	public UISprite m_spriteLock;
	public UITexture m_textureThumbnail;
	public UILabel m_labelTitle;
	public UILabel m_labelMusicion;
	public UISlider m_sliderDifficulty;
	public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Basic;
	public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Pro;
	public TsUIMusicItemResultController m_cTsUIMusicItemResultController_Legend;
	public GameObject m_goNew;
	public UILabel m_labelAchievementTooltip;
	public UISlider m_sliderAchievementRequirement;
	public UILabel m_labelAchievementRequirement;
	public UIButton m_buttonPlayable;
	public UIButton m_buttonNeedGoods_2;
	public UILabel m_labelNeedGoods_2_Count;
	public UIButton m_buttonNeedGoods_3;
	public UILabel m_labelNeedGoods_3_Count;
	public UIButton m_buttonRequiredLevel;
	public UILabel m_labelRequiredLevel_Count;



	/// <summary>
	/// Index passed in by InitSongItem, kept apart from the recycled row's position.
	/// </summary>
	public int m_realIndex { get; private set; } 

	public bool m_isSelected { get; private set; } 



	public void ShowEnter()
	{
		if (m_selectBgSprite != null)
		{
			m_selectBgSprite.fillAmount = 0.0f;
		}
	}

	public void InitSongItem(int realIndex, TsMusicItemData songInfo)
	{
		// A row that is not selected has its highlight reset to zero scale, so a reused row does
		// not show an old highlight.
		if (m_isSelected == false)
		{
			m_selectBgTweener.ResetAndDisable();
			m_selectBgTweener.transform.localScale = Vector3.zero;
		}

		// The true flag snaps both tweens to their unselected end colours without animating.
		DifficultColorSetting(false,true);
		TitleColorSetting(false, true);

		m_isSelected = false;
		m_realIndex = realIndex;

		SyncUIs(songInfo);
	}

	public void ShowExit()
	{
	}

	public virtual void RefreshRankIcons()
	{
	}

	public void SyncUIs(TsMusicItemData info)
	{
		RefreshWidgets(info);
	}

	protected virtual void RefreshWidgets(TsMusicItemData info)
	{
		if (info == null)
		{
			return;
		}
	}

	public virtual void InitSelection(bool selection)
	{
		m_isSelected = selection;

		// Precondition: m_cMusicItemData must already be set through SetInfo, because
		// SetPurchaseType reads it.
		SetPurchaseType(m_cMusicItemData);

		if (m_selectBgTweener != null)
		{
			m_selectBgSprite.color = Color.white;
			// When selecting, the bar grows from 0; when deselecting, it shrinks from its current
			// x scale, so a half-grown bar collapses without jumping.
			m_selectBgTweener.from = new Vector3((selection == false) ? m_selectBgSprite.transform.localScale.x : 0.0f, 1.0f, 1.0f);
			m_selectBgTweener.to = new Vector3((selection) ? 1.0f : 0.0f, 1.0f, 1.0f);
			m_selectBgTweener.PlayWithReset(true);

			DifficultColorSetting(selection);
		}

		TitleColorSetting(selection);
	}

	private void DifficultColorSetting(bool bSelection, bool bDirect = false)
	{
		// Selecting fades the difficulty marks from white to black; deselecting goes from black to
		// white.
		Color From = (bSelection) ? Color.white : Color.black;
		Color To = (bSelection) ? Color.black : Color.white;

		for (int i = 0; i < m_twDifficulty.Length; ++i)
		{
			m_twDifficulty[i].from = From;
			m_twDifficulty[i].to = To;

			// Only the selected case animates: after 0.3 s it runs for 0.5 s.
			m_twDifficulty[i].delay = 0.3f;
			m_twDifficulty[i].duration = 0.5f;

			// Sample(1.0) jumps to the end colour, so a direct call or a deselect shows white at
			// once, and a direct select shows black.
			if (bDirect || !bSelection)
			{
				m_twDifficulty[i].ResetAndDisable();
				m_twDifficulty[i].Sample(1.0f, true);
			}
			else
			{
				m_twDifficulty[i].PlayWithReset(true);
			}
		}
	}

	private void TitleColorSetting(bool bSelection, bool bDirect = false)
	{
		TweenColor T1 = m_labelTitle.GetComponent<TweenColor>();
		if(T1 != null)
		{
			// Colours go from the opposite state to the requested one, and Sample(1.0) at once
			// shows the 'to' colour.
			T1.from = (bSelection) ? m_colorTitleNonSel : m_colorTitleSel;
			T1.to	= (bSelection) ? m_colorTitleSel : m_colorTitleNonSel;
			T1.duration = 0.4f;

			if (bDirect)
			{
				T1.Sample(1.0f, true);

			}
			else
			{
				T1.PlayWithReset(true);
			}

			// The musician label follows the same pattern with its own pair of colours, over the
			// same 0.4 s.
			TweenColor T2 = m_labelMusicion.GetComponent<TweenColor>();

			T2.from = (bSelection) ? m_colorMusicionNonSel : m_colorMusicionSel;
			T2.to =   (bSelection) ? m_colorMusicionSel : m_colorMusicionNonSel;
			T2.duration = 0.4f;

			if (bDirect)
			{
				T2.Sample(1.0f, true);

			}
			else
			{
				T2.PlayWithReset(true);
			}


		}
	}

	public virtual void SetSelect(bool isSelect)
	{
		InitSelection(isSelect);
	}

	private void Awake()
	{
		if (m_selectBgSprite != null)
		{
			// The highlight starts empty, and its scale tween is cached for InitSelection and
			// InitSongItem.
			m_selectBgSprite.fillAmount = 0;

			m_selectBgTweener = m_selectBgSprite.GetComponent<TweenScale>();
			if (m_selectBgTweener != null)
			{
				m_selectBgTweener.ResetAndDisable();
			}
		}
		// SetPurchaseType writes sprite names and tint colours to this cached button.
		m_btnItem = GetComponent<UIButton>();
	}

	private void OnEnable()
	{
		// Finishes a thumbnail load that SetThumbnail put off because the row was inactive.
		if (m_bDelayedLoadTexture)
		{
			SetThumbnail(m_cMusicItemData);
		}
	}
	private void OnDisable()
	{
		// Stops this behaviour's coroutines and drops the data; a row that is enabled again needs
		// SetInfo before Refresh.
		StopAllCoroutines();

		m_cMusicItemData = null;
		m_bDelayedLoadTexture = false;
	}

	public void Refresh()
	{
		// Reapplies the type layout and the gold or silver look from the stored data;
		// m_cMusicItemData must not be null.
		SetType(m_cMusicItemData.m_eType);
		SetPurchaseType(m_cMusicItemData);
	}

	public void SetInfo(TsMusicItemData _cMusicItemData)
	{
		Debug.Assert(null != _cMusicItemData);

		// Data is stored first because SetType and SetPurchaseType read it through
		// m_cMusicItemData.
		m_cMusicItemData = _cMusicItemData;

		SetType(m_cMusicItemData.m_eType);
		SetPurchaseType(m_cMusicItemData);
	}

	// 쉬운 골드 or 일반 실버
	private void SetPurchaseType( TsMusicItemData itemData)
	{
		// Both looks use the same title and musician colours; they differ only in the selection
		// bar tint and the sprite names.
		if (itemData.IsDisplayGold())
		{
			m_colorSelectionBar = new Color(255 / 255f, 237 / 255f, 155 / 255f);

			m_colorTitleSel = new Color(45 / 255f, 45 / 255f, 45 / 255f);
			m_colorMusicionSel = new Color(74 / 255f, 74 / 255f, 74 / 255f);

			m_colorTitleNonSel = new Color(1f, 1f, 1f);
			m_colorMusicionNonSel = new Color(202 / 255f, 201 / 255f, 200 / 255f);

			m_uiGoodsType.spriteName = "img_list_gold_1";
			m_selectBgSprite.spriteName = "btn_list_gold_2";

			m_btnItem.normalSprite = "btn_list_gold_2";

			m_btnItem.hover = m_colorSelectionBar;
			m_btnItem.pressed = m_colorSelectionBar;

			
			return;
		}

		// Silver look: a white selection bar and silver sprites.
		m_colorSelectionBar = new Color(255 / 255f, 255 / 255f, 255 / 255f);
		m_colorTitleSel = new Color(45 / 255f, 45 / 255f, 45 / 255f);
		m_colorMusicionSel = new Color(74 / 255f, 74 / 255f, 74 / 255f);

		m_colorTitleNonSel = new Color(1f, 1f, 1f);
		m_colorMusicionNonSel = new Color(202 / 255f, 201 / 255f, 200 / 255f);

		m_uiGoodsType.spriteName = "img_list_silver_1";
		m_selectBgSprite.spriteName = "img_list_silver_2";

		m_btnItem.normalSprite = "img_list_silver_2";

		m_btnItem.hover = m_colorSelectionBar;
		m_btnItem.pressed = m_colorSelectionBar;
	}

	private void SetType(TsMusicItemData.eType _eType)
	{
		// The type's panel is shown first; only the Music type then fills in content, and the
		// other handlers are empty.
		ActivateType(_eType);

		switch (_eType)
		{
			case TsMusicItemData.eType.Music: SetTypeMusic(); break;
			case TsMusicItemData.eType.GoToStore: SetTypeGoToStore(); break;
			case TsMusicItemData.eType.Login: SetTypeLogin(); break;
			case TsMusicItemData.eType.Event_1: SetTypeEvent_1(); break;
		}
	}

	private void ActivateType(TsMusicItemData.eType _eType)
	{
		// Every panel is hidden first, so exactly one is shown, or none for a type with no case,
		// such as Achievement.
		TsUtil.Activate(m_goTypeMusic, false);
		TsUtil.Activate(m_goTypeAchievement, false);
		TsUtil.Activate(m_goTypeGoToStore, false);
		TsUtil.Activate(m_goTypeLogin, false);
		TsUtil.Activate(m_goTypeEvent_1, false);

		switch (_eType)
		{
		case TsMusicItemData.eType.Music: 			TsUtil.Activate(m_goTypeMusic, true); break;
		case TsMusicItemData.eType.GoToStore: 		TsUtil.Activate(m_goTypeGoToStore, true); break;
		case TsMusicItemData.eType.Login:  			TsUtil.Activate(m_goTypeLogin, true); break;
		case TsMusicItemData.eType.Event_1:  		TsUtil.Activate(m_goTypeEvent_1, true); break;
		default: break;
		}
	}

	private void SetTypeMusic()
	{
		Debug.Assert(null != m_cMusicItemData);

		// Fills in every music widget from the stored data, then looks up the player's own record
		// by music index.
		SetSelected(false);
		SetThumbnail(m_cMusicItemData);
		SetTitle(m_cMusicItemData.m_strTitle);
		SetMusician(m_cMusicItemData.m_strMusician);
		SetMusicLevel(m_cMusicItemData.m_iAvgDifficulty);
		SetNew(m_cMusicItemData.m_bMySongNewStatus);

		UserMusicTable cUserMusicTable = SGT.Table.GetTable<UserMusicTable>();
		UserMusicData cUserMusicData = cUserMusicTable.GetUserMusicData(m_cMusicItemData.m_iMusicIndex);

		SetResult(cUserMusicData);
	}

	private void SetTypeGoToStore()
	{
	}

	private void SetTypeLogin()
	{
	}

	private void SetTypeEvent_1()
	{
	}

	private void SetNum(int _iNum)
	{
		Debug.Assert(null != m_labelNum);

		TsUtil.Activate(m_labelNum.gameObject, true);

		// NGUI bold markup; D1 pads to at least one digit, so 5 becomes "[b]5[/b]".
		m_labelNum.text = string.Format("[b]{0:D1}[/b]", _iNum);
	}

	private void SetLock(TsMusicItemData.eButtonType _eButtonType)
	{
		Debug.Assert(null != m_spriteLock);
		Debug.Assert(null != m_labelNum);

		bool bResult = false;

		// Only Playable, or a type not listed, shows the number; the other types show the lock
		// instead.
		switch (_eButtonType)
		{
			case TsMusicItemData.eButtonType.Playable: 		bResult = false; break;
			case TsMusicItemData.eButtonType.NeedGoods_GP: 	bResult = true; break;
			case TsMusicItemData.eButtonType.NeedGoods_CP: 	bResult = true; break;
			case TsMusicItemData.eButtonType.RequiredLevel:	bResult = true; break;
		}

		TsUtil.Activate(m_labelNum.gameObject, !bResult);
		TsUtil.Activate(m_spriteLock.gameObject, bResult);
	}

	private void SetThumbnail(TsMusicItemData _cMusicItemData)
	{
		Debug.Assert(null != m_textureThumbnail);

		// The old thumbnail is hidden until OnCompleteThumbnail supplies the new one.
		TsUtil.Activate(m_textureThumbnail.gameObject, false);

		// A load started while the row is inactive is skipped and flagged, and OnEnable starts it
		// again.
		if (!gameObject.activeInHierarchy)				//	직접적으로 바인드 딜레이 되려하면 대잔치 >< activeInHierarchy
		{
			m_bDelayedLoadTexture = true;

			return;
		}

		// Asset-type music always reads from the bundles in StreamingAssets, whatever the global
		// load mode.
		if (_cMusicItemData.m_eMusicLoadType == eMusicLoadType.Asset)
		{
			LoadAsyncTexture_StreamingAssetsAssetBundle();

			return;
		}

		switch (SGT.Global.ResourceLoadType)
		{
			// Local_Resource mode also uses StreamingAssets bundles; both bundle modes use the
			// local loader, and any other mode loads nothing, so the thumbnail stays hidden.
			case eResourceLoadType.Local_Resource:
				{
					LoadAsyncTexture_StreamingAssetsAssetBundle();
				}
				break;

			case eResourceLoadType.Local_AssetBundle:		
			case eResourceLoadType.Server_AssetBundle:		
				{
					LoadAsyncTexture_LocalAssetBundle();
				}
				break;
		}
	}

	IEnumerator LoadAsyncTexture_Server(TsMusicItemData _cMusicItemData)
	{
		// Waits for the server bundle manager to finish starting before it asks for the texture.
		yield return StartCoroutine(TsMonoSingleton<TsAssetBundleManagerSGT>.Instance.Initialize_Server());

		// The asset name is the image prefix plus the thumbnail name, and the bundle path nests
		// that asset name under a folder named after the thumbnail.
		string strAssetName = string.Format("{0}{1}", TsPath.GetPrefixInMusic(TsMusicAssetType.Image), _cMusicItemData.m_strThumbnail);
		string strBundleName = string.Format("{0}/{1}/{2}", TsPath.GetPathOfMusic(), _cMusicItemData.m_strThumbnail, strAssetName);

		SGT.Data.LoadAsync_ForceServerAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
	}

	private void LoadAsyncTexture_StreamingAssetsAssetBundle()
	{
		// Bundle and asset names come from the music name, not from m_strThumbnail.
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, m_cMusicItemData.m_strMusicName);
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, m_cMusicItemData.m_strMusicName);

		SGT.Data.LoadAsync_AssetBundleByStreamingAssets<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
	}

	private void LoadAsyncTexture_LocalAssetBundle()
	{
		string strAssetName = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, m_cMusicItemData.m_strMusicName);
		string strBundleName = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, m_cMusicItemData.m_strMusicName);

		SGT.Data.LoadAsync_ForceLocalAssetBundle<Texture>(strBundleName, strAssetName, OnCompleteThumbnail);
	}

	private void OnCompleteThumbnail(Texture _cTexture)
	{
		// Shared callback for every loader; it does nothing if the texture widget is gone.
		if (null == m_textureThumbnail)
		{
			return;
		}

		m_textureThumbnail.mainTexture = _cTexture;

		TsUtil.Activate(m_textureThumbnail.gameObject, true);

		// Clearing the flag stops OnEnable from loading the same thumbnail again.
		m_bDelayedLoadTexture = false;
	}

	private void SetTitle(string _strTitle)
	{
		Debug.Assert(null != m_labelTitle);

		m_labelTitle.text = string.Format("{0}", _strTitle);
	}

	private void SetMusician(string _strMusician)
	{
		Debug.Assert(null != m_labelMusicion);

		m_labelMusicion.text = string.Format("{0}", _strMusician);
	}

	private void SetMusicLevel(int _iMusicLevel)
	{
		Debug.Assert(null != m_sliderDifficulty);
		// Maps the level onto the slider by tenths, so level 7 gives 0.7 and level 10 fills the
		// bar.
		m_sliderDifficulty.value = _iMusicLevel * 0.1f;
	}

	private void SetResult(UserMusicData _cUserMusicData)
	{
		Debug.Assert(null != m_cTsUIMusicItemResultController_Basic);
		Debug.Assert(null != m_cTsUIMusicItemResultController_Pro);
		Debug.Assert(null != m_cTsUIMusicItemResultController_Legend);

		// With no user record, all three difficulties show the ungraded state.
		if (_cUserMusicData != null)
		{
			m_cTsUIMusicItemResultController_Basic.SetResult(_cUserMusicData.eMusicCompleteGrade_1, _cUserMusicData.eMusicComboGrade_1);
			m_cTsUIMusicItemResultController_Pro.SetResult(_cUserMusicData.eMusicCompleteGrade_2, _cUserMusicData.eMusicComboGrade_2);
			m_cTsUIMusicItemResultController_Legend.SetResult(_cUserMusicData.eMusicCompleteGrade_3, _cUserMusicData.eMusicComboGrade_3);
		}
		else
		{
			m_cTsUIMusicItemResultController_Basic.SetResult(eGrade.None, eComboGrade.None);
			m_cTsUIMusicItemResultController_Pro.SetResult(eGrade.None, eComboGrade.None);
			m_cTsUIMusicItemResultController_Legend.SetResult(eGrade.None, eComboGrade.None);
		}
	}

	private void SetNew(bool _bNewStatus)
	{
		TsUtil.Activate(m_goNew, _bNewStatus);
	}

	private void SetButtons(TsMusicItemData.eButtonType _eButtonType, float _fRequiredCount)
	{
		Debug.Assert(null != m_buttonPlayable);
		Debug.Assert(null != m_buttonNeedGoods_2);
		Debug.Assert(null != m_buttonNeedGoods_3);
		Debug.Assert(null != m_buttonRequiredLevel);

		Debug.Assert(null != m_labelNeedGoods_2_Count);
		Debug.Assert(null != m_labelNeedGoods_3_Count);
		Debug.Assert(null != m_labelRequiredLevel_Count);

		// All four buttons are hidden first, and at most one is shown again.
		TsUtil.Activate(m_buttonPlayable.gameObject, false);
		TsUtil.Activate(m_buttonNeedGoods_2.gameObject, false);
		TsUtil.Activate(m_buttonNeedGoods_3.gameObject, false);
		TsUtil.Activate(m_buttonRequiredLevel.gameObject, false);

		switch (_eButtonType)
		{
			case TsMusicItemData.eButtonType.Playable:
				TsUtil.Activate(m_buttonPlayable.gameObject, true);
				break;
			case TsMusicItemData.eButtonType.NeedGoods_GP:
				TsUtil.Activate(m_buttonNeedGoods_2.gameObject, true);
				// Default float formatting gives "x3" for 3f and "x2.5" for 2.5f.
				m_labelNeedGoods_2_Count.text = string.Format("x{0}", _fRequiredCount);
				break;
			case TsMusicItemData.eButtonType.NeedGoods_CP:
				TsUtil.Activate(m_buttonNeedGoods_3.gameObject, true);
				m_labelNeedGoods_3_Count.text = string.Format("x{0}", _fRequiredCount);
				break;
			case TsMusicItemData.eButtonType.RequiredLevel:
				TsUtil.Activate(m_buttonRequiredLevel.gameObject, true);
				m_labelRequiredLevel_Count.text = string.Format("Level {0} required", _fRequiredCount);
				break;
		}
	}

	private void SetSelected(bool _bActive)
	{
		TsUtil.Activate(m_goSelected, _bActive);
	}

	private void CheckAndInActiveNewStatus()
	{
		if(m_cMusicItemData == null)
		{
			return;
		}

		// Runs only while the flag is set, so the table update and the event happen once per song.
		if (m_cMusicItemData.m_bMySongNewStatus)
		{
			// Clears the flag on the shared data object, then copies the change into the badge and
			// into MusicTable.
			m_cMusicItemData.m_bMySongNewStatus = false;

			SetNew(m_cMusicItemData.m_bMySongNewStatus);

			MusicTable cMusicTable = SGT.Table.GetTable<MusicTable>();

			cMusicTable.ActivateMySongNewStatus(m_cMusicItemData.m_iMusicIndex, m_cMusicItemData.m_bMySongNewStatus);

			if (OnClickNewMusicEvent != null)
			{
				OnClickNewMusicEvent();
			}
		}
	}

	private void OnEventGoToStore()
	{
		SGT.UIOutGame.TryOpenStore(TsUIOutGameStoreManager2.eMenu.Home);
	}


	public void OnUIEventPlay()
	{
		Debug.Log("OnUIEventPlay()");

		// The data goes by ref to the select-music popup, with OnEventPlayMusic as the confirm
		// callback; the "new" flag is cleared after the popup opens.
		SGT.UIOutGame.OpenPopup(TsUIOutGamePopupManager.eOutGamePopup.SelectMusic, ref m_cMusicItemData, OnEventPlayMusic, null, null);

		CheckAndInActiveNewStatus();
	}

	public void OnUIEventGoToStore()
	{
		Debug.Log("OnUIEventGoToStore()");
		OnEventGoToStore();
	}

	public void OnUIEventReceive()
	{
		Debug.Log("OnUIEventReceive()");
	}

	public void OnUIEventLogin()
	{
		Debug.Log("OnUIEventLogin()");
	}

	/// <summary>
	/// Message NGUI sends on a tap; it passes the row to the list owner without opening anything.
	/// </summary>
	void OnClick()
	{
		if(OnMessageItem != null)
			OnMessageItem(this.gameObject);
	}


	public TsMusicItemData GetItemData
	{
		get
		{
			return m_cMusicItemData;
		}
	}

	void OnEventPlayMusic()
	{
		// Will not start a song without data or a title.
		if (m_cMusicItemData == null || string.IsNullOrEmpty(m_cMusicItemData.m_strTitle))
			return;

		// The chosen song is stored globally before the play request, and that stored value is
		// what is passed on.
		SGT.Global.MusicItemData = m_cMusicItemData;

        SGT.UIOutGame.OnEventPlayMusic(SGT.Global.MusicItemData);
    }

	private TsMusicItemData m_cMusicItemData;
 	private bool m_bEnabled;
 	/// <summary>
 	/// Set when a thumbnail load is put off; cleared by OnCompleteThumbnail and OnDisable.
 	/// </summary>
 	private bool m_bDelayedLoadTexture;

}
