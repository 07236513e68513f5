/*
 * Shows one reward slot of a collection item: a song, an avatar, a title, or an empty slot.
 * SetInfo turns null data into an empty slot and otherwise casts the server's item type, value and
 * buy count into SetItem. SetItem first hides every sub-view, then enables the views for that
 * type, fills them, starts an async texture load and shows the purchased mark if the user already
 * owns the item. A click is reported only while the purchased mark is hidden.
 */
using System;
using UnityEngine;

public class TsUIItemCollectionSpecialDetail : TsUIItemBase<main.getCollectionItem>
{
	[SerializeField]
	private GameObject m_goPurchased;
	[SerializeField]
	private GameObject m_goActiveItem;
	[SerializeField]
	private GameObject m_goEmpty;
	[SerializeField]
	private GameObject m_goMusicAvatarRoot;
	[SerializeField]
	private GameObject m_goTitleRoot;
	[SerializeField]
	private UITexture m_txItem;
	[SerializeField]
	private UILabel m_lbItemPoint;
	[SerializeField]
	private UILabel m_lbMusicTitle;
	[SerializeField]
	private UILabel m_lbRequirePiece;
	[SerializeField]
	private UITexture m_txTitle;
	[SerializeField]
	private UILabel m_lbTitleTitle;
	[SerializeField]
	private UILabel m_lbTitleEventPoint;
	public AssetLoader AssetLoader
	{
		get;
		set;
	}
	public void SetItem(TsUtil.eTypeItem itemType, int index, int requirePiece)
	{
		// Every sub-view is reset first because a reused cell may still show views from its
		// previous item type.
		this.m_goEmpty.SetActive(false);
		this.m_goActiveItem.gameObject.SetActive(true);
		this.m_goMusicAvatarRoot.gameObject.SetActive(false);
		this.m_lbMusicTitle.gameObject.SetActive(false);
		this.m_lbItemPoint.gameObject.SetActive(false);
		this.m_goTitleRoot.gameObject.SetActive(false);
		this.m_goPurchased.SetActive(false);
		// The required-piece label is optional on some prefabs. For example, 5 shows as "5 <system
		// string>".
		if (this.m_lbRequirePiece != null)
		{
			this.m_lbRequirePiece.text = string.Format("{0} {1}", requirePiece, TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000224));
		}
		switch (itemType)
		{
		case TsUtil.eTypeItem.Music:
		{
			this.m_goMusicAvatarRoot.gameObject.SetActive(true);
			MusicInfoData musicInfoData = TsUtil.GetMusicInfoData(index);
			MusicData musicData = TsUtil.GetMusicData(index);
			UserMusicData userMusicData = null;
			// Ownership of a song is decided by the multi-song lookup.
			if (TsUtil.IsMultiMySong(index, out userMusicData))
			{
				this.m_goPurchased.SetActive(true);
			}
			this.m_lbMusicTitle.gameObject.SetActive(true);
			this.m_lbMusicTitle.text = musicInfoData.strMusicTitle;
			this.AssetLoader.ResoruceLoadAssetName(global::AssetLoader.AssetBundleType.Music_IMG, musicData.strCDNPath, delegate(string str, Texture texture)
			{
				this.m_txItem.mainTexture = texture;
			}, SGT.Global.ResourceLoadType);
			break;
		}
		case TsUtil.eTypeItem.Avatar:
		{
			this.m_goMusicAvatarRoot.gameObject.SetActive(true);
			UserAvatarTable table = SGT.Table.GetTable<UserAvatarTable>();
			// Avatar ownership means that the index is a key in the user's avatar table.
			if (table != null && table.ContainsKey(index))
			{
				this.m_goPurchased.SetActive(true);
			}
			AvatarListTable table2 = SGT.Table.GetTable<AvatarListTable>();
			if (table2 == null)
			{
				// With no avatar list table, the slot keeps its purchased mark but shows no point
				// label or texture.
				return;
			}
			AvatarListData avatarListData = table2.GetAvatarListData(index);
			this.m_lbItemPoint.gameObject.SetActive(true);
			this.m_lbItemPoint.text = string.Format("+ {0} {1}", TsUtil.GetSystemString(eSystemStringType.ZenvaLor_13000094), avatarListData.iEventPoint);
			this.AssetLoader.SetAvatar(false, index, delegate(string path, Texture texture)
			{
				this.m_txItem.mainTexture = texture;
			});
			break;
		}
		case TsUtil.eTypeItem.TITLE:
		{
			this.m_goTitleRoot.gameObject.SetActive(true);
			TitleListTable table3 = SGT.Table.GetTable<TitleListTable>();
			if (table3 != null)
			{
				// FindIndex returns -1 when the user does not own the title, so 0 or more means
				// owned.
				int num = SGT.API.UserTitleListReturn.Data.Title.FindIndex((int x) => 
				{
					return x == index;
				});
				if (num >= 0)
				{
					this.m_goPurchased.SetActive(true);
				}
				TitleListData titleListData = table3.GetTitleListData(index);
				if (titleListData != null)
				{
					this.m_lbTitleTitle.text = titleListData.GetTitle();
					// This label uses a fixed English prefix rather than a system string.
					this.m_lbTitleEventPoint.text = string.Format("+ EVENT POINT {0}", titleListData.iEventPoint);
					if (!string.IsNullOrEmpty(titleListData.strResourceName))
					{
						this.AssetLoader.ResoruceLoadAssetName(global::AssetLoader.AssetBundleType.Title, titleListData.strResourceName, delegate(string str, Texture texture)
						{
							this.m_txTitle.mainTexture = texture;
						}, SGT.Global.ResourceLoadType);
					}
				}
			}
			break;
		}
		// A type value not handled above leaves the active item shown with every sub-view hidden.
		case TsUtil.eTypeItem.None:
			this.m_goActiveItem.gameObject.SetActive(false);
			this.m_goEmpty.SetActive(true);
			break;
		}
	}
	public override void OnClickMessage()
	{
		// Owned items do not send a click message.
		if (this.m_goPurchased.activeSelf)
		{
			return;
		}
		if (this.OnMesssage != null)
		{
			this.OnMesssage(base.Index, string.Empty, string.Empty);
		}
	}
	public override void SetInfo(main.getCollectionItem info)
	{
		if (info == null)
		{
			// An empty slot passes -1 as the piece count, and the current Index is kept.
			this.SetItem(TsUtil.eTypeItem.None, base.Index, -1);
		}
		else
		{
			this.SetItem((TsUtil.eTypeItem)info.Item_type, (int)info.Item_value, (int)info.Buy_cnt);
		}
	}
}
