/*
 * Shows chat lines in a list view whose rows come from m_listChat, with each message stored as
 * several rows: blank filler rows sized from a measured text height, then the row that carries the
 * text. Push builds those rows and trims the oldest message once the line limit is reached.
 * m_removeCount keeps the view's row indices fixed, so a view index equals the list index plus
 * m_removeCount. The list view pulls rows through OnGetItemCount and OnUpdateItem, which
 * InitListView must register before any Push is accepted.
 */
using System.Collections.Generic;
using UnityEngine;


public class TsUIChat : MonoBehaviour
{

    /// <summary>
    /// System rows show the system label without bubble or avatar; UserChat_Me picks the player's
    /// own bubble instead of the normal one.
    /// </summary>
    public enum eTpChat
    {
        UserChat = 0,
        UserChat_Me = 1,
        System = 2,
    }

    AvatarLoader m_avLoader = new AvatarLoader();

    [SerializeField]
    CUIListView m_chatView;

    // 채팅 데이타(1줄씩 담아둔다.)
    List<ChatData> m_listChat = new List<ChatData>();

    // CircleQueue
    CircleQueue<ChatData> m_queue;

    // 채팅내역 갯수 제한
    int m_maxLine = 300;

    // 셀 사이즈 측정용...
    TsUIChatItem m_objTest;

    /// <summary>
    /// Count of rows trimmed from the front of m_listChat since the last reset; adding it to a list
    /// index gives the view index.
    /// </summary>
    int m_removeCount = 0;

    /// <summary>
    /// Serial number of pushed messages; every row of one message carries the same value in
    /// m_chatIndex, which the trimming loop uses to find where the oldest message ends.
    /// </summary>
    int m_chatCount = 0;

    bool m_init = false;

    void OnEnable()
    {
        InitListView();
    }

	// 초기화
	public void InitListView()
    {
        if (m_init)
        {
            return;
        }

        // 이 녀석이 리스트뷰를 초기화(OnUpdateItem, OnGetItemCount)
        m_chatView.OnUpdateItem = OnUpdateItem;
        m_chatView.OnGetItemCount = OnGetItemCount;
        m_chatView.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;
        m_chatView.Init();

        // Test
        m_objTest = Instantiate(m_chatView.m_pfItem).GetComponent<TsUIChatItem>();
        if (null != m_objTest)
        {
            m_objTest.gameObject.transform.parent = gameObject.transform;
            m_objTest.gameObject.transform.position = new Vector3(10.0f, 10.0f, 10.0f);
            m_objTest.gameObject.SetActive(false);
        }

        // The pool holds 50 more entries than the line limit.
        m_queue = new CircleQueue<ChatData>((uint)m_maxLine + 50);

        m_init = true;

    }

    /// <summary>
    /// Before initialization only the limit changes, and InitListView sizes the pool from it; rows
    /// already over a lowered limit are trimmed one message per later Push.
    /// </summary>
    public void MaxChat(int max)
    {
        m_maxLine = max;
        if (m_init)
        {
            m_queue = new CircleQueue<ChatData>((uint)m_maxLine + 50);
        }
    }

    // 대화 출력
	public void Push(int avatarIdx,int titleIdx, string nick, string text, bool itMe, eCountry country)
    {
        // The nick is wrapped in bold markup and the text starts on the next line; itMe selects
        // UserChat_Me.
        Push(avatarIdx,titleIdx, string.Format("[b]{0}:[/b]\r\n{1}", nick, text), itMe ? eTpChat.UserChat_Me : eTpChat.UserChat, country);
    }

    public void PushSystem(string text)
    {
        Push(0,0, text, eTpChat.System, eCountry.NONE);
    }


    void Push(int avatarIdx,int titleIdx, string text, eTpChat type, eCountry country)
    {
        if (m_init == false)
        {
            return;
        }

        // 맨뒤꺼는...
        int last = m_listChat.Count;

        // 최대라인 제한
        ChatData emptyData = null;

        // Removes every leading row that shares the first row's m_chatIndex, which is exactly one
        // whole message. Example: with a limit of 300, 300 rows, and an oldest message of 3 rows,
        // all 3 go and m_removeCount rises by 3.
        if (m_maxLine <= m_listChat.Count)
        {

            // 첫번째 데이타
            emptyData = m_listChat[0];

            int indexTemp = m_listChat[0].m_chatIndex;
            while(true)
            {
                if (indexTemp != m_listChat[0].m_chatIndex)
                {
                    break;
                }
                m_listChat.RemoveAt(0);
                m_removeCount++;
            }
        }

        emptyData = m_queue.Get();

        emptyData.m_text = text;
        emptyData.m_chatType = type;
        emptyData.m_avatarIdx = avatarIdx;
        emptyData.m_country = country;
        emptyData.m_titleIdx = titleIdx;
        emptyData.m_chatIndex = m_chatCount;

        // 라인수는 채팅박스를 만들어서 체크하자. size
        int cellCountByLine = (type == eTpChat.System) ? (int)(m_objTest.TestGetSystemHeight(text) / 10.0f) : (int)(m_objTest.TestGetHeight(text) / 10.0f) + 1;

        for (int i = 0; i < cellCountByLine; ++i)
        {
            ChatData emptyData2 = m_queue.Get();
            emptyData2.Clear();
            emptyData2.m_chatIndex = m_chatCount;
            m_listChat.Add(emptyData2);
        }

        // The text row goes last so it sits at the bottom of its message's block.
        m_listChat.Add(emptyData);

        m_chatView.Refresh();
        // Focuses the newest row, whose view index is the list's last index shifted by
        // m_removeCount.
        m_chatView.SetFocus(m_listChat.Count + m_removeCount - 1);

        m_chatCount++;

    }

    // 내용 지우기
	public void Clear()
    {
        // m_removeCount is reset, so view indices start again from zero.
        m_listChat.Clear();
        m_removeCount = 0;
        m_chatView.Refresh();
    }

	

	// 셀 업데이트(여기서~)
    public void OnUpdateItem(int index, GameObject go)
    {
        if (null == m_listChat)
        {
            return;
        }

        TsUIChatItem ui = go.GetComponent<TsUIChatItem>();
        if (null != ui)
        {
            // Converts a view index back to a list index by subtracting the trimmed rows.
            int indexReal = index - m_removeCount;

            ui.SetText(index.ToString(), m_listChat[indexReal].m_text, m_listChat[indexReal].m_chatType, m_listChat[indexReal].m_country);

            if (m_listChat[indexReal].m_chatType != TsUIChat.eTpChat.System)
            {
                // An index of -1 leaves the avatar texture unchanged.
                if (m_listChat[indexReal].m_avatarIdx != -1)
                    SetAvatar(ui, m_listChat[indexReal].m_avatarIdx);
            }
        }
    }

    // 아바타 이미지.
    

    void SetAvatar(TsUIChatItem itemChar, int avatarIdx)
    {
        // The texture is applied to the item passed in whenever the loader calls back.
        m_avLoader.SetAvatar(false, avatarIdx, delegate (string str, Texture texture)
        {
            itemChar.SetTexture(texture);
        });
    }

    // 셀 갯수 After OnReceive

    public int OnGetItemCount()
    {
        if (null == m_listChat)
        {
            return 0;
        }

        // 지웠다는걸 알아야 한다.
        return m_listChat.Count + m_removeCount;
    }

    public void OnUpdateScrollViewDragging(int _iIndex)
    {
        // Fires once dragging reaches rows older than the newest m_maxLine view indices. Example:
        // 300 rows with m_removeCount 120 give 420 view rows, so index 119 or less triggers it;
        // afterwards view indices equal list indices.
        if (_iIndex <= (m_listChat.Count + m_removeCount - 1) - m_maxLine)
        {
            if(0 != m_removeCount)
            {
                // 강때로 맨 위로 보내고 m_removeCount = 0;을 한다.
                m_removeCount = 0;
                m_chatView.Reset();
                m_chatView.SetFocus(0);

                
            }
        }
    }
}
