/*
 * Shows one page of up to six room slots. Awake numbers and empties the slots, SetInfo fills them
 * from the page's slice of a room list, and Center tweens the page's scale and alpha depending on
 * whether it is the centered page.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class TsUIItemRooms : MonoBehaviour
{
	[SerializeField]
	private TsUIItemMatchRoom[] m_uiRooms;
	int m_index;
	[SerializeField]
	UnityEngine.GameObject m_goClickGuard;
	[SerializeField]
	TweenScale m_twScale;
	[SerializeField]
	TweenAlpha m_twAlpha;
	public int Index { get { return m_index; } set { m_index = value; } }
	public System.Action<int> OnMessageRoom
	{
		set
		{
			for (int i = 0; i < m_uiRooms.Length; ++i)
			{
				m_uiRooms[i].OnMessage = value;
			}
		}
	}
	void Awake()
	{
		for (int i = 0; i < m_uiRooms.Length; ++i)
		{
			m_uiRooms[i].SetSlotNumber(i + 1);
			m_uiRooms[i].SetState(TsUIItemMatchRoom.eRoomState.EMPTY,false);
			// RoomIndx is the slot's position within the page, and it is the value OnMessage
			// receives.
			m_uiRooms[i].RoomIndx = i;
		}
	}

	public void Center(bool center)
	{
		// The tweens start from the current values; only To and To2 set the targets.
		Vector3 CenterScale = center ? new Vector3(0.85f, 0.85f, 0.85f): new Vector3(0.95f, 0.95f, 0.95f);
		Vector3 To = center ? new Vector3(0.95f, 0.95f, 0.95f): new Vector3(0.85f, 0.85f, 0.85f);
		m_twScale.SetStartToCurrentValue();
		m_twScale.to= To;
		m_twScale.duration = 0.1f;
		m_twScale.ResetToBeginning();
		m_twScale.PlayForward();

		float CenterColor = !center ? 1.0f : 0.2f;
		float To2 = center ? 1.0f : 0.2f;
		m_twAlpha.SetStartToCurrentValue();
		m_twAlpha.to = To2;
		m_twAlpha.duration = 0.1f;
		m_twAlpha.ResetToBeginning();
		m_twAlpha.PlayForward();
		// The click guard is active while the page is not centered.
		m_goClickGuard.SetActive(!center);

	}
	public void SetInfo(List<PLAYER_DATA.ROOM_INFO> displayList ,int nowViewPage, int currentMaxPage, System.Action<string,TsUIItemMatchRoom> cbLoad)
	{
		for (int i = 0; i < 6; ++i)
		{
			// Example: page 2, slot 3 reads list index 3 + 12 = 15.
			int index = i + (nowViewPage * 6);
            
			if (index < displayList.Count)
			{
				PLAYER_DATA.ROOM_INFO info = displayList[index];
                if (info != null)
				{
					// Read before SetInfo, which overwrites FolderName, so cbLoad fires only when
					// the folder changes. Null entries inside the list leave the slot unchanged.
					string oldFolderName = m_uiRooms[i].FolderName;
					m_uiRooms[i].SetInfo(info);
					if (oldFolderName.CompareTo(info.folderName) != 0 )
					{
						cbLoad(info.folderName, m_uiRooms[i]);
					}
				}
            }
			else {
				m_uiRooms[i].SetInfo((PLAYER_DATA.ROOM_INFO)null);
			}
		}
	}
}
