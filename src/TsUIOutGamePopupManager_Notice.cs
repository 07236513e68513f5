/*
 * Builds a paged carousel of notices under a grid and advances it automatically. The grid is
 * filled from the notice table when online. In offline mode, with no network, or with a missing or
 * empty table, it gets one item with null data instead. OnEnable subscribes to the static item
 * events and to the centering callback, then rebuilds the list and centers index 0. OnDisable
 * removes those subscriptions. m_iCurrentIndex changes only when the centering component reports a
 * child. Prev, Next and Update all move through CenterOnNoticeItem, which wraps the index. Item
 * clicks go to a web URL, the store or an in-game panel, and the popup is then cancelled.
 */
using UnityEngine;
using System.Collections.Generic;


public class TsUIOutGamePopupManager_Notice : TsUIOutGamePopupManager_Base
{
	public UIScrollView		m_scNoticeList;
	public UIGrid			m_UIGrid;
	public UICenterOnChild	m_UICenterOnChild;
	public GameObject		m_pfNoticeItem;

	public GameObject		m_goButtonPrev;
	public GameObject		m_goButtonNext;

	private float			m_fNextNoticeGap	= 10f;	// 10초마다 전환
	/// <summary>
	/// Time of the last page change. Initialize, OnEventPrev and OnEventNext reset it, so
	/// auto-advance always counts from the latest move.
	/// </summary>
	private float			m_fPrevTime			= 0f;
	/// <summary>
	/// Index of the centered grid child, set by OnCenterNoticeItem and read by Prev/Next to pick
	/// their target.
	/// </summary>
	private int				m_iCurrentIndex		= 0;


	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void OnEnable()
	{
		AddEvent();

		Initialize();
	}
	private void OnDisable()
	{
		RemoveEvent();
	}
	private void AddEvent()
	{
		// These events are static, so a subscription stays in force after this popup is disabled
		// until RemoveEvent takes it away; the two methods must stay paired.
		TsUINoticeItemController.OnClickNoticeEvent			+= OnClickNotice;
		TsUINoticeItemController.OnLogNoticeViewEvent		+= OnLogNotice_View;
		TsUINoticeItemController.OnLogNoticeClickEvent		+= OnLogNotice_Click;

		m_UICenterOnChild.onCenter += OnCenterNoticeItem;
	}
	private void RemoveEvent()
	{
		TsUINoticeItemController.OnClickNoticeEvent			-= OnClickNotice;
		TsUINoticeItemController.OnLogNoticeViewEvent		-= OnLogNotice_View;
		TsUINoticeItemController.OnLogNoticeClickEvent		-= OnLogNotice_Click;

		m_UICenterOnChild.onCenter -= OnCenterNoticeItem;
	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void Initialize()
	{
		// Resetting the timer here gives the first notice a full gap before the first
		// auto-advance.
		m_fPrevTime = Time.time;
		m_iCurrentIndex = 0;

		InitNoticeList();

		CenterOnNoticeItem(m_iCurrentIndex);
	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	private void Update()
	{
		// 시간이 지나면 다음 공지로 자동전환
		if (Time.time - m_fPrevTime >= m_fNextNoticeGap)
		{
			// OnEventNext resets m_fPrevTime, so this fires once per gap: with the previous time
			// at 20.0 and a gap of 10, it advances at 30.0 and then waits until 40.0.
			OnEventNext();
		}
	}
	//---------------------------------------------------
	//---------------------------------------------------
	//---------------------------------------------------
	public override void SetPopup(System.Action _onOK = null, System.Action _onCancel = null, System.Action _onExtend_1 = null)
	{
		// The new callbacks are stored in base-class fields between the two ActivateMine calls.
		ActivateMine(false);

		m_onOK = _onOK;
		m_onCancel = _onCancel;
		m_onExtend_1 = _onExtend_1;

		ActivateMine(true);
	}

	

	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	private void InitNoticeList()
	{
		Debug.Assert(null != m_UIGrid);

		// 리스트 초기화
		List<Transform> listChild = m_UIGrid.GetChildList();
		// Old items are destroyed first so that reopening the popup does not stack a second copy
		// of the list.
		for (int i=0; i<listChild.Count; ++i)
		{
			Destroy(listChild[i].gameObject);
		}

		m_UIGrid.repositionNow = true;

		// 추가
		if (false == SGT.Global.UseOfflineMode)
		{
			// The table-driven list is used only when offline mode is off and the device reports
			// some reachability; otherwise a single placeholder item is made.
			if (TsUtil.GetInternetReachability() == NetworkReachability.NotReachable)
			{
				SetNoticeList_Offline();
			}
			else
			{
				SetNoticeList_Online();
			}
		}
		else
		{
			SetNoticeList_Offline();
		}

		m_UIGrid.repositionNow = true;

		listChild = m_UIGrid.GetChildList();
		// Scrolling and the prev/next buttons are enabled only for two or more items; a single
		// item stays fixed.
		if (2 <= listChild.Count)
		{
			ActivateScrollNoticeItem(true);
		}
		else
		{
			ActivateScrollNoticeItem(false);
		}
	}

	//-------------------------------------------------------------------------
	private void SetNoticeList_Offline()
	{
		Debug.Assert(null != m_UIGrid);


		// The placeholder gets SetData(null). Clicking it only cancels the popup, and the log
		// handlers ignore it.
		GameObject goNoticeItem = (GameObject)Instantiate(	m_pfNoticeItem,
															Vector3.zero,
															Quaternion.identity,
															m_UIGrid.transform);

		if (null != goNoticeItem)
		{
			// Scale is reset to one after parenting under the grid, so the item keeps its prefab
			// size.
			goNoticeItem.transform.localScale = Vector3.one;

			TsUINoticeItemController cNoticeItem = goNoticeItem.GetComponent<TsUINoticeItemController>();
			if (null != cNoticeItem)
			{
				cNoticeItem.SetData(null);
			}
		}
	}

	//-------------------------------------------------------------------------
	private void SetNoticeList_Online()
	{
		Debug.Assert(null != m_UIGrid);


		NoticeTable cNoticeTable = SGT.Table.GetTable<NoticeTable>();
		// A missing table, a missing dictionary, or a count of zero all fall back to the single
		// offline placeholder.
		if (null			== cNoticeTable ||
			null			== cNoticeTable.DicNoticeTable ||
			0				>= cNoticeTable.DicNoticeTable.Count)
		{
			SetNoticeList_Offline();
			return;
		}


		// Items appear in dictionary enumeration order. Entries without bActivate are skipped, so
		// a table whose entries are all inactive yields an empty grid.
		foreach (KeyValuePair<int, NoticeData> rkPair in cNoticeTable.DicNoticeTable)
		{
			if (false == rkPair.Value.bActivate)
				continue;

			GameObject goNoticeItem = (GameObject)Instantiate(	m_pfNoticeItem,
																Vector3.zero,
																Quaternion.identity,
																m_UIGrid.transform);

			if (null != goNoticeItem)
			{
				goNoticeItem.transform.localScale = Vector3.one;

				TsUINoticeItemController cNoticeItem = goNoticeItem.GetComponent<TsUINoticeItemController>();
				if (null != cNoticeItem)
				{
					cNoticeItem.SetData(rkPair.Value);
				}
			}
		}
	}


	//-------------------------------------------------------------------------
	private void MoveMenu(string _strPanelOutGameMenu)
	{
		// The location string is parsed as a panel name. Enum values without a case here open
		// nothing.
		ePanelOutGame ePanelOutGame = TsUtil.StringToEnum<ePanelOutGame>(_strPanelOutGameMenu);
		
		switch (ePanelOutGame)
		{
		case ePanelOutGame.Store:
			SGT.UIOutGame.OpenStore(TsUIOutGameStoreManager2.eMenu.Home);
			break;

		case ePanelOutGame.MoreGames:
			SGT.UIOutGame.OpenMoreGames();
			break;

		case ePanelOutGame.Settings:
			SGT.UIOutGame.OpenPanelSettings();
			break;

		case ePanelOutGame.Ranking:
			SGT.UIOutGame.OpenRanking();
			break;

		case ePanelOutGame.ChampionsTour:
			SGT.UIOutGame.OpenChampionsTour();
			break;

		case ePanelOutGame.MultiPlay:
			SGT.UIOutGame.OpenMultiPlay();
			break;

		case ePanelOutGame.Collection:
			SGT.UIOutGame.OpenCollection(TsUIOutGameMainManager_Collection.eMenu.PlayInfo);
			break;

		case ePanelOutGame.PostBox:
			SGT.UIOutGame.OpenPostBox();
			break;
		}
	}
	
	//-------------------------------------------------------------------------
	private void CenterOnNoticeItem(int _iTargetIndex)
	{
		Debug.Assert(null != m_UIGrid);

		List<Transform> listChild = m_UIGrid.GetChildList();
		// Out-of-range targets wrap around. With 3 items, -1 becomes 2 (from Prev on the first
		// item) and 3 becomes 0 (from Next on the last).
		int iCount = listChild.Count;

		// 시작
		if (0 > _iTargetIndex)		_iTargetIndex = iCount-1;

		// 끝
		if (iCount <= _iTargetIndex)	_iTargetIndex = 0;


		Transform child = m_UIGrid.GetChild(_iTargetIndex);
		if (null != child)
		{
			// m_iCurrentIndex is not set here; it follows later through the onCenter callback
			// handled by OnCenterNoticeItem.
			m_UICenterOnChild.CenterOn(child);
		}
	}
	//-------------------------------------------------------------------------
	private void ActivateScrollNoticeItem(bool _bActive)
	{
		Debug.Assert(null != m_scNoticeList);
		Debug.Assert(null != m_goButtonPrev);
		Debug.Assert(null != m_goButtonNext);

		// Disabling the scroll view turns off dragging when there is nothing to page through.
		m_scNoticeList.enabled = _bActive;
		TsUtil.Activate(m_goButtonPrev, _bActive);
		TsUtil.Activate(m_goButtonNext, _bActive);
	}


	//-------------------------------------------------------------------------
	private void OnClickNotice(ref NoticeData _cNoticeData)
	{
		// Null data and an empty location both just cancel the popup.
		if (null == _cNoticeData)
		{
			OnUIEventCancel();
			return;
		}

		if (string.IsNullOrEmpty(_cNoticeData.strLocationURL))
		{
			OnUIEventCancel();
			return;
		}

		
		if (_cNoticeData.strLocationURL.StartsWith("http://") ||
			_cNoticeData.strLocationURL.StartsWith("https://"))
		{
			TsUtil.OpenURL(_cNoticeData.strLocationURL);
		}
		else if (_cNoticeData.strLocationURL.Equals("AppStore_TWC"))
		{
			SGT.Global.OpenStore_TWC();
		}
		else
		{
			MoveMenu(_cNoticeData.strLocationURL);
		}


		OnUIEventCancel();
	}


	//-------------------------------------------------------------------------
	private void OnEventDontShowToday()
	{
		// Saves today's year-month-day string through Save_NoticeDontShowDay before cancelling.
		string strToday = TsUtil.GetNowYearMonthDay();
		SGT.Data.Save_NoticeDontShowDay(strToday);

		OnUIEventCancel();
	}


	//-------------------------------------------------------------------------
	private void OnCenterNoticeItem(GameObject centeredObject)
	{
		// The centered object is matched by reference against the grid children; if no child
		// matches, the index keeps its old value.
		Transform tCenteredObject = centeredObject.transform;

		List<Transform> listChild = m_UIGrid.GetChildList();
		for (int i=0; i<listChild.Count; ++i)
		{
			if (tCenteredObject == listChild[i])
			{
				m_iCurrentIndex	= i;
				break;
			}
		}
	}


	//-------------------------------------------------------------------------
	private void OnEventPrev()
	{
		// The wrap at the first item is handled by CenterOnNoticeItem. Resetting the timer makes a
		// manual move hold the page for a full gap.
		CenterOnNoticeItem(m_iCurrentIndex - 1);

		m_fPrevTime	= Time.time;
	}
	//-------------------------------------------------------------------------
	private void OnEventNext()
	{
		CenterOnNoticeItem(m_iCurrentIndex + 1);

		m_fPrevTime	= Time.time;
	}


	/// <summary>
	/// UI Event - OnClick()
	/// </summary>
	public void OnUIEventDontShowToday()
	{
		// These public wrappers exist to be bound to button OnClick events and only forward to the
		// private handlers.
		OnEventDontShowToday();
	}
	/// <summary>
	/// UI Event - OnClick()
	/// </summary>
	public void OnUIEventPrev()
	{
		OnEventPrev();
	}
	/// <summary>
	/// UI Event - OnClick()
	/// </summary>
	public void OnUIEventNext()
	{
		OnEventNext();
	}


	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	private void OnLogNotice_View(ref NoticeData _cNoticeData)
	{
		if (null == _cNoticeData)
			return;

		// The analytics label joins the notice name and the GeoIP country, for example "Event" and
		// "US" give "Event_US".
		string strLabel = string.Format("{0}_{1}", _cNoticeData.strNoticeName, SGT.Global.GeoIPCountry);

		// 로그 보내기
		SGT.Analytics.LogEvent("OutGame", "Notice_View", strLabel);
	}
	//-------------------------------------------------------------------------
	private void OnLogNotice_Click(ref NoticeData _cNoticeData)
	{
		if (null == _cNoticeData)
			return;


		// Uses the same label format as the view log, so view and click counts for a notice can be
		// matched by label.
		string strLabel = string.Format("{0}_{1}", _cNoticeData.strNoticeName, SGT.Global.GeoIPCountry);

		// 로그 보내기
		SGT.Analytics.LogEvent("OutGame", "Notice_Click", strLabel);
	}
}
