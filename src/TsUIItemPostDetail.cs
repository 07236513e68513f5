/*
 * Fills one entry of a post's item list from an item type and value. The value is resolved through
 * TsUtil.GetItemData, and the item type is handed to SetItemIcon. The display type then picks one
 * of four layouts: avatar, title, music or pattern, or a plain text entry. Avatar, title and music
 * images arrive later through callbacks on the AssetLoader passed in, which write into this
 * widget's textures when loading finishes.
 */
using System;
using UnityEngine;

public class TsUIItemPostDetail : TsUIItemPostBase
{
    [SerializeField] private UISprite m_spItemIcon;
    [SerializeField] private UITexture m_txAvatarIcon;

    [SerializeField] private UILabel m_lbItemInfo;
    [SerializeField] private UILabel m_lbTitle;
    [SerializeField] private UILabel m_lbMusicName;
    [SerializeField] private UILabel m_lbMusicNameExtra;

    public void SetItemInfo(post.itemList itemInfo, AssetLoader loader)
    {
        // Unpacks a received item entry into type and value.
        SetItemInfo(itemInfo.Item_type, itemInfo.Item_value, loader);
    }

    public void SetItemInfo(Int16 itemType, Int64 itemValuie, AssetLoader loader)
    {
        var itemData = TsUtil.GetItemData(itemType, itemValuie, null);

        SetItemIcon(itemData.m_type);

        if (itemData.m_displayType == TsUtil.eTypeItem.Avatar)
        {
            // Avatar entries clear the sprite and the text labels, so only the texture set by the
            // loader callback shows the item.
            m_spItemIcon.spriteName = string.Empty;
            m_lbItemInfo.text = string.Empty;
            m_lbTitle.text = string.Empty;
            loader.SetAvatar(false, (int)itemData.m_index, (path, texture) =>
                {
                    m_txAvatarIcon.mainTexture = texture;
                });
        }
        else if (itemData.m_displayType == TsUtil.eTypeItem.TITLE)
        {
            m_spItemIcon.spriteName = string.Empty;
            m_lbItemInfo.text = string.Empty;
            m_lbTitle.text = string.Empty;
            m_lbUserTitle.text = itemData.m_displayText;
            TitleListTable t = SGT.Table.GetTable<TitleListTable>();
            // With no title table or no resource name, only the title text is shown and no texture
            // is loaded.
            if (t != null)
            {
                string res = t.GetTitleResourceName((int)itemData.m_index);
                if (string.IsNullOrEmpty(res) == false)
                {
                    loader.ResoruceLoadAssetName(AssetLoader.AssetBundleType.Title, res, (str, texture) =>
                        {
                            m_txTitle.mainTexture = texture;
                        }, SGT.Global.ResourceLoadType);
                }
                            
            }
        }
        else if(itemData.m_displayType == TsUtil.eTypeItem.Music || itemData.m_displayType == TsUtil.eTypeItem.PATTERN)
        {
            m_spItemIcon.spriteName = string.Empty;
            m_lbItemInfo.text = string.Empty;
            m_lbTitle.text = TsUtil.GetAssetItemName(itemData.m_displayType);
            m_lbMusicName.text = itemData.m_displayText;
            m_lbMusicNameExtra.text = itemData.m_displayText;

            MusicTable t = SGT.Table.GetTable<MusicTable>();
            if (t == null)
                return;

            // The music row is looked up by the raw item value, not by the index from the item
            // data. A missing table or row leaves the labels set but loads no image.
            MusicData d = t.GetMusicData((int)itemValuie);
            if (d == null)
                return;

            string strCDNPath = TsPath.GetAssetName(eAssetBundleType.music, TsMusicAssetType.Image, d.strCDNPath);
            string strBundleID = TsPath.GetBundleName(eAssetBundleType.music, TsMusicAssetType.Image, d.strCDNPath);

            // The same loaded image is assigned to both the music and the pattern texture.
            loader.ResoruceLoadAssetName(strBundleID, strCDNPath, (str, texture) =>
                {
                    m_txMusic.mainTexture = texture;
                    m_txPattern.mainTexture = texture;
                }, SGT.Global.ResourceLoadType);
        }
        else
        {
            // Unlike the other branches, this one does not clear m_spItemIcon, and the label
            // colour depends on the display type.
            m_lbTitle.text = TsUtil.GetAssetItemName(itemData.m_displayType);
            m_lbItemInfo.text = (itemData.m_displayText);
            m_lbItemInfo.color = TsUtil.GetAssetLabelColor(itemData.m_displayType);
        }
    }
}
