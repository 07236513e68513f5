/*
 * Holds one avatar entry for display and sorting: nine catalogue fields copied from an
 * AvatarListData, plus two per-player flags for owned and selected. The one-argument constructor
 * and SetData copy the fields and clear both flags. The three-argument constructor and ReloadData
 * also derive the flags, so the same instance can be refilled in place as the list changes.
 * GetAvatarPath joins the avatar directory with strResourceName.
 */
using UnityEngine;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1649:FileMustBeginWithLicenseHeader", Justification = "Reviewed. Suppression is OK here.")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented", Justification = "Reviewed. Suppression is OK here.")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1602:PropertyMustHaveValidDoc", Justification = "Reviewed. Suppression is OK here.")]
public class TsAvatarItemData
{
	/// <summary>
	/// Identity of the avatar; it is compared against the selected index, used as a sort key and
	/// sent in update and buy requests.
	/// </summary>
	public int			iIndex			= 0;
	public string		strResourceName	= string.Empty;
	
    /// <summary>
    /// Chooses which purchase button the item controller shows when the avatar is not owned, and is
    /// the first key of the purchase-type sort.
    /// </summary>
    public eAvatarPurchaseType avatarPurchaseType;
	/// <summary>
	/// Printed on the GP or CP price label; other purchase types do not display it.
	/// </summary>
	public int					iPrice				= 0;
	public int					iValue				= 0;
	
	public eAvatarPurchaseType	avatarPurchaseType2;
	public int					iPrice2					= 0;
	
	public eDownloadType		downloadType;
	/// <summary>
	/// When true, the controller shows Select or Selected instead of any purchase button.
	/// </summary>
	public bool					bRetainAvatar			= false;
	public bool					bSelectedAvatar			= false;
    public int                  iEventPoint             = 0;

    public TsAvatarItemData()
    {
    }

	public TsAvatarItemData(AvatarListData _cAvatarListData)
	{
		iIndex					= _cAvatarListData.iIndex;
		avatarPurchaseType		= _cAvatarListData.avatarPurchaseType;
		iPrice					= _cAvatarListData.iPrice;
		iValue					= _cAvatarListData.iValue;
		avatarPurchaseType2		= _cAvatarListData.avatarPurchaseType2;
		iPrice2					= _cAvatarListData.iPrice2;
		downloadType			= _cAvatarListData.downloadType;
		strResourceName			= _cAvatarListData.strResourceName;
        iEventPoint = _cAvatarListData.iEventPoint;


        bSelectedAvatar = false;
		bRetainAvatar	= false;
	}

	public TsAvatarItemData(AvatarListData _cAvatarListData, int _iSelectedAvatarIndex, bool _bRetainAvatar)
	{
		iIndex					= _cAvatarListData.iIndex;
		avatarPurchaseType		= _cAvatarListData.avatarPurchaseType;
		iPrice					= _cAvatarListData.iPrice;
		iValue					= _cAvatarListData.iValue;
		avatarPurchaseType2		= _cAvatarListData.avatarPurchaseType2;
		iPrice2					= _cAvatarListData.iPrice2;
		downloadType			= _cAvatarListData.downloadType;
		strResourceName			= _cAvatarListData.strResourceName;
        iEventPoint             = _cAvatarListData.iEventPoint;


        // Example: with _iSelectedAvatarIndex 3, only the item whose iIndex is 3 gets true; an
        // index that matches no entry leaves every item unselected.
        bSelectedAvatar			= (iIndex == _iSelectedAvatarIndex) ? true : false;
		bRetainAvatar			= _bRetainAvatar;
	}

	public void SetData(AvatarListData _cAvatarListData)
	{
		iIndex					= _cAvatarListData.iIndex;
		avatarPurchaseType		= _cAvatarListData.avatarPurchaseType;
		iPrice					= _cAvatarListData.iPrice;
		iValue					= _cAvatarListData.iValue;
		avatarPurchaseType2		= _cAvatarListData.avatarPurchaseType2;
		iPrice2					= _cAvatarListData.iPrice2;
		downloadType			= _cAvatarListData.downloadType;
		strResourceName			= _cAvatarListData.strResourceName;
		iEventPoint             = _cAvatarListData.iEventPoint;


		bSelectedAvatar	= false;
		bRetainAvatar	= false;
	}

	public void ReloadData(AvatarListData _cAvatarListData, int _iSelectedAvatarIndex, bool _bRetainAvatar)
	{
		iIndex					= _cAvatarListData.iIndex;
		avatarPurchaseType		= _cAvatarListData.avatarPurchaseType;
		iPrice					= _cAvatarListData.iPrice;
		iValue					= _cAvatarListData.iValue;
		avatarPurchaseType2		= _cAvatarListData.avatarPurchaseType2;
		iPrice2					= _cAvatarListData.iPrice2;
		downloadType			= _cAvatarListData.downloadType;
		strResourceName			= _cAvatarListData.strResourceName;
		iEventPoint             = _cAvatarListData.iEventPoint;


		bSelectedAvatar			= (iIndex == _iSelectedAvatarIndex) ? true : false;
		bRetainAvatar			= _bRetainAvatar;
	}
	
	public string GetAvatarPath()
	{
		// The result is the avatar directory, a slash, then the resource name, so an empty
		// strResourceName yields a path ending in a slash.
		return string.Format("{0}/{1}", TsPath.GetPathOfAvatar(), strResourceName);
	}
}
