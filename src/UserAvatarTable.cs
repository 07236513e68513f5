using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The avatars the player owns, keyed by avatar index (AvatarListTable holds every avatar). Filled
/// from the server, cached in PlayerPrefs; every change is saved at once.
/// </summary>
public class UserAvatarTable : TsBaseTable
{
	private Dictionary<int, UserAvatarData> m_dicUserAvatarTable = new Dictionary<int, UserAvatarData>();

	public Dictionary<int, UserAvatarData> DicUserAvatarTable { get { return m_dicUserAvatarTable; } }

	public override void Initialize()
	{
		m_dicUserAvatarTable.Clear();
	}

	public override bool IsLoadTable()
	{
		return (0 != m_dicUserAvatarTable.Count);
	}

	/// <summary>
	/// Byte layout: a count, then one avatar index per owned avatar.
	/// </summary>
	public override bool? LoadBytesTable(byte[] arrBytes)
	{
		if (null == arrBytes || 0 >= arrBytes.Length)
		{
			return false;
		}

		UnitySerializer cSerializer = new UnitySerializer(arrBytes);
		m_dicUserAvatarTable.Clear();

		int iCount = cSerializer.DeserializeInt();
		for (int i = 0; i < iCount; ++i)
		{
			AddUserAvatar(cSerializer.DeserializeInt());
		}

		return true;
	}

	public override byte[] GetBytesTable()
	{
		if (0 == m_dicUserAvatarTable.Count)
		{
			return null;
		}

		UnitySerializer cSerializer = new UnitySerializer();
		cSerializer.Serialize(m_dicUserAvatarTable.Count);
		foreach (KeyValuePair<int, UserAvatarData> kvp in m_dicUserAvatarTable)
		{
			cSerializer.Serialize(kvp.Key);
		}

		return cSerializer.ByteArray;
	}

	/// <summary>
	/// The login reply names only the avatar in use; it is added to the owned ones.
	/// </summary>
	public bool LoadServerData(user.userLoginReturn _userLoginReturn)
	{
		if (null == _userLoginReturn || null == _userLoginReturn.Data || null == _userLoginReturn.Data.User)
		{
			return false;
		}

		AddUserAvatar(_userLoginReturn.Data.User.U_avatar);
		SaveTable();

		return true;
	}

	/// <summary>
	/// The avatar list reply is the whole set of owned avatars and replaces the table.
	/// </summary>
	public bool LoadServerData(user.userAvatarListReturn _userAvatarListReturn)
	{
		if (null == _userAvatarListReturn || null == _userAvatarListReturn.Data)
		{
			return false;
		}

		m_dicUserAvatarTable.Clear();
		for (int i = 0; i < _userAvatarListReturn.Data.Count; ++i)
		{
			AddUserAvatar(_userAvatarListReturn.Data[i]);
		}
		SaveTable();

		return true;
	}

	/// <summary>
	/// An avatar bought or received from the server.
	/// </summary>
	public void AddUserAvatar_Server(int _iAvatarIndex)
	{
		AddUserAvatar(_iAvatarIndex);
		SaveTable();
	}

	private void AddUserAvatar(int _iAvatarIndex)
	{
		UserAvatarData cData = new UserAvatarData();
		cData.iIndex = _iAvatarIndex;
		m_dicUserAvatarTable[_iAvatarIndex] = cData;
	}

	public bool ContainsKey(int _iAvatarIndex)
	{
		return m_dicUserAvatarTable.ContainsKey(_iAvatarIndex);
	}

	private void SaveTable()
	{
		SGT.Data.SaveTable_PlayerPrefs(TsDataManagerSGT.eKey.Key_UserAvatarTable);
	}
}
