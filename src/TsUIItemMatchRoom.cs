/*
 * Shows one room slot of a room list, turning room data into labels, colors and visibility through
 * SetInfo and SetState. SetState records the state that OnClick's delayed coroutine checks. A
 * click shows a global waiting indicator and waits two seconds; only if the room is still waiting
 * for users does it pass RoomIndx to OnMessage and replay the effect. OnDisable stops the
 * coroutine and clears the indicator it may have left on.
 */
using UnityEngine;
using System.Collections;
using System;
using static SGT;

public class TsUIItemMatchRoom : MonoBehaviour
{
	public enum eRoomState
	{
		EMPTY,           // 슬롯 비어있음
		WAITUSER,        // 유저 대기중
		FULL,		// 인원 꽉참
		PLAYING,
		NOROOM			,// 데이터가 없는 상태 텅빈것도 아니여
	}
	[SerializeField]
	private UILabel m_lbRoomName;
	[SerializeField]
	private UILabel m_lbMasterName;
	[SerializeField]
	private UILabel m_lbUserCount;
	[SerializeField]
	private UILabel m_lbRoomNumber;
	[SerializeField]
	private UITexture m_txRoomImage;
	[SerializeField]
	private GameObject m_goEmptyRoom;
	[SerializeField]
	private GameObject[] m_goState;
	[SerializeField]
	private GameObject m_goEffect;
    [SerializeField]
    private GameObject m_goPassRoom;
	System.Action<int> m_onMessage = null;
	int m_roomIndx = 0;
	string m_folderName = string.Empty;
    [SerializeField]
    UIWidget m_wgBase;

    eRoomState m_roomState = eRoomState.EMPTY;
	bool m_isWaiting = false;
	public System.Action<int> OnMessage { get { return m_onMessage; } set { m_onMessage = value; } }
	public int RoomIndx { get { return m_roomIndx; } set { m_roomIndx = value; } }
	public string FolderName { get { return m_folderName; } set { m_folderName = value; } }
	void Awake()
	{
		m_goEffect.SetActive(false);
	}

	void OnDisable()
	{
		StopAllCoroutines();
		// Stopping the coroutine skips its own cleanup, so the waiting indicator is turned off
		// here.
		if (m_isWaiting)
		{
			m_isWaiting = false;
			SGT.UIMain.ActivateWaiting(false);
		}
	}
	public void SetInfo(string roomName, string masterName, int userCount, int totalUserCount, string folderName)
	{
		m_lbRoomName.text = string.Format("{0}", roomName);
		m_lbMasterName.text = masterName;
		FolderName = folderName;
		SetUserCount(userCount, totalUserCount);
	}
	public void SetInfo(PLAYER_DATA.ROOM_INFO roomInfo)
	{
		// A null room deactivates the whole slot through the NOROOM state.
		if (roomInfo == null)
		{
			SetState(eRoomState.NOROOM,false);
			return;
		}
		// The room capacity is fixed at 6 here, and room numbers are shown one-based.
		SetInfo(roomInfo.roomName,roomInfo.roomMasterName,roomInfo.userCount,6, roomInfo.folderName);
		SetSlotNumber(roomInfo.roomNumber+1);
		// A room with users is WAITUSER while isWaiting is set and PLAYING otherwise; zero users
		// gives EMPTY without the password icon.
		if(roomInfo.userCount != 0)
		{
			if(roomInfo.isWaiting)
			{
				SetState(eRoomState.WAITUSER, roomInfo.isRoomPass);
			}
			else
			{
				SetState(eRoomState.PLAYING, roomInfo.isRoomPass);
			}
		}
		else
		{
			SetState(eRoomState.EMPTY,false);
		}
	}
	public void SetTexture(Texture texture)
	{
		m_txRoomImage.mainTexture = texture;
	}
	public void SetUserCount(int userCount,int totalUserCount)
	{
		// Red when the room is full and green otherwise, with channels given on a 0–255 scale.
		// Example: 6/6 is red, 5/6 is green.
		if(userCount == totalUserCount)
		{
			m_lbUserCount.color =  new Color(255 / 255f, 69 / 255f, 69 / 255f);
		}
		else
		{
			m_lbUserCount.color = new Color(131 / 255f, 255/ 255f, 143/ 255f);
		}
		
		m_lbUserCount.text = string.Format("{0}/{1}", userCount, totalUserCount);
	}
	public void SetSlotNumber(int roomNumber)
	{
		m_lbRoomNumber.text = roomNumber.ToString();
	}
	public void SetState(eRoomState type, bool isPass)
	{
		// NOROOM deactivates the object, but the rest still runs and sets the contents as for a
		// filled room.
		gameObject.SetActive(type != eRoomState.NOROOM);

        // m_goState needs at least two elements: index 0 marks waiting and index 1 marks playing.
        m_goState[0].SetActive(type == eRoomState.WAITUSER);
        m_goState[1].SetActive(type == eRoomState.PLAYING);
        
		if (type == eRoomState.EMPTY)
		{
			Clear();
            m_wgBase.alpha = 1.0f;
		}
		else
		{
            m_goPassRoom.SetActive(isPass);
			m_goEmptyRoom.gameObject.SetActive(false);
			m_lbRoomName.gameObject.SetActive(true);
			m_lbMasterName.gameObject.SetActive(true);
			m_lbUserCount.gameObject.SetActive(true);
			m_lbRoomNumber.transform.parent.gameObject.SetActive(true);
			m_txRoomImage.gameObject.SetActive(true);

            // Playing rooms are dimmed to 40% opacity.
            m_wgBase.alpha = (type == eRoomState.PLAYING) ? 0.4f : 1.0f;
		}
        
		m_roomState = type;
	}
    public void Clear()
	{
		m_goPassRoom.SetActive(false);
		m_goEmptyRoom.gameObject.SetActive(true);
		m_lbRoomName.gameObject.SetActive(false);
		m_lbMasterName.gameObject.SetActive(false);
		m_lbUserCount.gameObject.SetActive(false);
		m_lbRoomNumber.transform.parent.gameObject.SetActive(false);
		m_txRoomImage.gameObject.SetActive(false);
		// Clears every state marker, not just the first two.
		for (int i = 0; i < m_goState.Length; ++i)
		{
			m_goState[i].SetActive(false);
		}
	}

	IEnumerator DelayedOnClick()
	{
		SGT.UIMain.ActivateWaiting(true);
		m_isWaiting = true;
		
		yield return new WaitForSeconds(2);
		
		// The state is read after the delay, so a room that changed state meanwhile sends no
		// message.
		if (m_roomState == eRoomState.WAITUSER)
		{
			if (m_onMessage != null)
			{
				m_onMessage(m_roomIndx);
			}
			// Deactivated first so the activation takes effect again if the effect was still
			// active.
			m_goEffect.SetActive(false);
			m_goEffect.SetActive(true);
		}

		m_isWaiting = false;
		SGT.UIMain.ActivateWaiting(false);
	}

	public void OnClick()
	{
		// The string-based stop matches the string-based start, so a repeated click restarts the
		// two-second delay. The indicator left on by the stopped run is cleared when the new run
		// finishes.
		StopCoroutine("DelayedOnClick");
		StartCoroutine("DelayedOnClick");
	}
}
