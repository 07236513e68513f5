/*
 * Holds one chat message; Clear sets the indexes to -1 and the text to empty, leaving country and
 * type unchanged.
 */
using UnityEngine;

public class ChatData
{
	public int m_chatIndex;
	public int m_avatarIdx;
	public int m_titleIdx;
	public string m_text;
	public eCountry m_country;
	public TsUIChat.eTpChat m_chatType;

	public void Clear()
	{
		m_chatIndex = -1;
		m_avatarIdx = -1;
		m_titleIdx = -1;
		m_text = string.Empty;
	}
}
