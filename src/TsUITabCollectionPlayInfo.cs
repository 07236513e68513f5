/*
 * Shows the user's own profile totals above a list of per-song play records that is fetched in
 * pages. On enable, if no profile is cached, the code clears the totals, requests the profile, and
 * the reply fills the totals and asks for the first page. Otherwise it reuses the rows it already
 * has. Each page of up to 30 rows is appended at an offset equal to the current row count, and
 * dragging past the list's end asks for the next page. m_setTweenAlpha controls whether rows fade
 * in when they are bound.
 */
using static SGT;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TsUITabCollectionPlayInfo : MonoBehaviour, IMessageBase
{
	private const int MAX_CALLCOUNT = 30;
	private bool m_init;
	private user.getProfileReturn m_profileReturn;
	private bool m_setTweenAlpha = true;
	private AssetLoader m_assetLoader = new AssetLoader();
	private List<user.getProfileMusicRetDataInfo> m_list = new List<user.getProfileMusicRetDataInfo>();
	[SerializeField]
	private CUIListView m_listView;
	[SerializeField]
	private TsUIPlayInfo m_playInfo;

	private void OnDragFinished()
	{
		Vector3 vector = this.m_listView.Panel.CalculateConstrainOffset(this.m_listView.ScrollView.bounds.min, this.m_listView.ScrollView.bounds.max);
		// A negative y constrain offset is what triggers loading the next page.
		if (vector.y < 0f)
		{
			this.ReqGetProfileMusic(false, true);
		}
	}

	private void InitData()
	{
		if (this.m_profileReturn == null || this.m_profileReturn.Data == null)
		{
			this.m_playInfo.ClearData();
			this.m_playInfo.DisableContent(0f);
			this.ReqGetProfile_Mine();
		}
		else
		{
			this.ReqGetProfileMusic(true, true);
		}
	}

	private void InitListView()
	{
		if (!this.m_init)
		{
			this.m_listView.OnUpdateItem = new Action<int, GameObject>(this.OnUpdateItem);
			this.m_listView.OnGetItemCount = new Func<int>(this.OnGetItemCount);
			this.m_listView.onDragFinished = new UIScrollView.OnDragNotification(this.OnDragFinished);
			this.m_listView.OnRefreshEnd = delegate()
			{
				this.m_setTweenAlpha = true;
			};
			this.m_listView.Init();
			this.m_init = true;
		}
		this.m_listView.Refresh();
	}

	private int OnGetItemCount()
	{
		if (this.m_list == null)
		{
			return 0;
		}
		return this.m_list.Count;
	}

	private void OnRecvGetProfileMusic(user.getProfileMusicReturn reponse)
	{
		if (reponse.Data != null)
		{
			this.m_list.AddRange(reponse.Data);
		}
		// The refresh that follows a page arriving binds rows without the fade; the OnRefreshEnd
		// callback sets the flag back to true.
		this.m_setTweenAlpha = false;
		this.InitListView();
		SGT.UIMain.ActivateWaiting(false);
	}

	private void OnErrorGetProfileMusic(common.errorRetCode errCode, bool isPopup)
	{
		// On error the rows are unchanged, so a later drag asks again from the same offset.
		SGT.UIMain.ActivateWaiting(false);
	}

	private void OnUpdateItem(int index, GameObject go)
	{
		if (this.m_listView == null)
		{
			return;
		}
		TsUIItemCollectionPlayInfo component = go.GetComponent<TsUIItemCollectionPlayInfo>();
		if (component != null)
		{
			MusicInfoData musicInfoData = TsUtil.GetMusicInfoData(this.m_list[index].Music_idx);
			component.Index = index;
			// A song with no music info gets an empty title.
			component.SetInfo(this.m_list[index], (musicInfoData != null) ? musicInfoData.strMusicTitle : string.Empty);
			if (this.m_setTweenAlpha)
			{
				component.DisableContent(0f);
				component.EnableContent(0f, 1f, 0.3f);
			}
			this.SetItemTexture(component);
		}
	}

	private void OnEnable()
	{
		this.m_setTweenAlpha = true;
		this.InitData();
	}

	private void ReqGetProfile_Mine()
	{
		SGT.UIMain.ActivateWaiting(true);
		SGT.API.ReqGetProfile_Mine(new Action<user.getProfileReturn>(this.OnRecvReqGetProfile_Mine), new Action<common.errorRetCode, bool>(this.OnErrorReqGetProfile_Mine), false);
	}

	private void ReqGetProfileMusic(bool init = false, bool waitPanelCheck = true)
	{
		// While the waiting panel is up a request is assumed to be in flight, so repeated drags do
		// not send duplicate page requests.
		if (waitPanelCheck && SGT.UIMain.m_panelWaiting.activeSelf)
		{
			return;
		}
		int num = this.OnGetItemCount();
		// On re-enable with rows already loaded, the code refreshes without a network call.
		if (init && num != 0)
		{
			this.m_listView.Refresh();
			SGT.UIMain.ActivateWaiting(false);
		}
		else
		{
			TsUtil.Log("[ReqGetProfileMusic] CallCount : " + num.ToString(), new object[0]);
			SGT.UIMain.ActivateWaiting(true);
			// The offset is the current row count: for example, with 60 rows loaded the request
			// asks for rows 60 onward, 30 at most.
			SGT.API.ReqGetProfileMusic(SGT.API.UserSeq, (long)num, 30L, new Action<user.getProfileMusicReturn>(this.OnRecvGetProfileMusic), new Action<common.errorRetCode, bool>(this.OnErrorGetProfileMusic), false);
		}
	}

	private void OnRecvReqGetProfile_Mine(user.getProfileReturn response)
	{
		this.m_profileReturn = response;
		if (this.m_profileReturn != null && this.m_profileReturn.Data != null)
		{
			this.m_playInfo.SetInfo((long)this.m_profileReturn.Data.Single_score, (long)this.m_profileReturn.Data.Single_cnt, (long)this.m_profileReturn.Data.Multi_score, (long)this.m_profileReturn.Data.Multi_cnt, (long)this.m_profileReturn.Data.Master_cnt);
			this.m_playInfo.EnableContent(0f, 1f, 1f);
		}
		// The panel check is skipped here because the profile request's waiting panel is still
		// active.
		this.ReqGetProfileMusic(true, false);
	}

	private void OnErrorReqGetProfile_Mine(common.errorRetCode errCode, bool isPopup)
	{
		SGT.UIMain.ActivateWaiting(false);
		// m_profileReturn stays unset, so the next enable requests the profile again.
		this.m_playInfo.ClearData();
	}

	private void SetItemTexture(TsUIItemCollectionPlayInfo item)
	{
		if (item == null)
		{
			return;
		}
		MusicData musicData = TsUtil.GetMusicData(this.m_list[item.Index].Music_idx);
		if (musicData == null)
		{
			return;
		}
		// Each bound row loads its wide album image through this tab's shared loader.
		this.m_assetLoader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Music_WIDEIMG, musicData.strCDNPath, delegate(string str, Texture texture)
		{
			item.SetTexture(str, texture);
		}, SGT.Global.ResourceLoadType);
	}

	public void Refresh()
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		// Only rebinds the rows that are already loaded; no data is fetched.
		this.m_listView.Refresh();
	}
}
