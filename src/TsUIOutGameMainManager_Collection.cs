using UnityEngine;
using System.Collections.Generic;

// 이 스크립트는 컬렉션 메뉴에 있는 각각의 항목에 추가되어 메시지 수신을 처리하도록 한다.
public class TsUIOutGameMainManager_Collection : TsUIOutGameMainManager_Base
{
	public enum eMenu
	{
		PlayInfo	= 0,            // 플레이 정보
		Title,
		Special,					// 스페셜
		Avatar,
	}
	
	[SerializeField] private UIToggle m_togglePlayInfo;
	[SerializeField] private UIToggle m_toggleTitle;
	[SerializeField] private UIToggle m_toggleSpecial;
	[SerializeField] private UIToggle m_toggleAvatar;

	[SerializeField] private GameObject m_goTabPlayInfo;
	[SerializeField] private GameObject m_goTabTitle;
	[SerializeField] private GameObject m_goTabSpecial;
	[SerializeField] private GameObject m_goTabPAvatar;

	// 초기화 완료 여부를 확인
	private bool m_init = false;

    // 각각의 항목별 컴포넌트
    // 이 리스트에 들어있는 것은 자식 게임오브젝트의 컴포넌트이고,OnEnable, OnMessageToggle 내부의 ForceRefresh 호출을 위해 사용한다.
	private List<IMessageBase> m_messageList = new List<IMessageBase>();
	
	/// <summary>
	/// The tab component list is built only on the first enable, because later enables find it
	/// non-empty. A tab object with no IMessageBase adds a null entry, and ForceRefresh skips it.
	/// </summary>
	private void OnEnable()
	{
		if(m_messageList.Count == 0)
		{
			if(null != m_goTabPlayInfo)
				m_messageList.Add(m_goTabPlayInfo.GetComponent<IMessageBase>());
			
			if(null != m_goTabTitle)
				m_messageList.Add(m_goTabTitle.GetComponent<IMessageBase>());
			
			if(null != m_goTabSpecial)
				m_messageList.Add(m_goTabSpecial.GetComponent<IMessageBase>());
			
			if(null != m_goTabPAvatar)
				m_messageList.Add(m_goTabPAvatar.GetComponent<IMessageBase>());
		}

		// The toggle is restored from the saved collection before events and initialization run,
		// so the last chosen tab shows again.
		InitToggle();
		
		AddEvent();
		Initialize();

		// N042 : Analytics
		SGT.Analytics.LogScreen("OutGame", "Collection", "Main");
	}

	private void OnDisable()
	{
		RemoveEvent();
		
		// Pending invokes and coroutines are cancelled so nothing started while shown runs on a
		// hidden screen.
		CancelInvoke();
		StopAllCoroutines();
	}

	private void InitToggle()
	{
		SelectMenu(SGT.Global.CurrentCollection);
	}
	
	private void Update()
	{
		// Only a screen that is active in the hierarchy handles the back key.
		if(null == base.gameObject || false == base.gameObject.activeInHierarchy)
		{
			return;
		}
		// On Escape the screen returns to main only when no popup and no panel with its own
		// back-key handling is open. Otherwise that one handles the key first.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            // 추가적인 Active 된 팝업 혹은 부모 씬이 있을 때 예외 처리
            if (SGT.UIOutGame.IsActiveAnyPopup())
            {
                return;
            }

            // 추가적인 윈도-모바일 하드웨어 백 버튼 예외 처리
            if (SGT.UIOutGame.IsActiveAnyPanelWithHWBackKey())
            {
                return;
            }

            OnActiveMain();
		}
	}

	private void AddEvent()
	{
		
	}
	
	private void RemoveEvent()
	{
		
	}
	
	private void Initialize()
	{

	}

	////////////////////////////////////////////////////////////
	// 메시지 처리
	////////////////////////////////////////////////////////////

    // 툴바 버튼이 바뀔 때
	public void SelectMenu(eMenu menu)
	{
		switch (menu)
		{
		case eMenu.PlayInfo:
			m_togglePlayInfo.value = true;
			break;
		case eMenu.Title:
			m_toggleTitle.value = true;
			break;
		case eMenu.Special:
			m_toggleSpecial.value = true;
			break;
        case eMenu.Avatar:
			m_toggleAvatar.value = true;
            break;
		}
	}

    // 툴바 버튼 및 컨텐츠 활성화
	private void SetMenu(eMenu menu)
	{
		// Exactly one toggle is set true and each tab follows its toggle, so one content tab is
		// visible at a time.
		m_togglePlayInfo.value = (menu == eMenu.PlayInfo)? true : false;
		m_toggleTitle.value = (menu == eMenu.Title)? true : false;
		m_toggleSpecial.value = (menu == eMenu.Special)? true : false;
		m_toggleAvatar.value = (menu == eMenu.Avatar)? true : false;

		m_goTabPlayInfo.SetActive((bool)m_togglePlayInfo.value);
		m_goTabTitle.SetActive((bool)m_toggleTitle.value);
		m_goTabSpecial.SetActive((bool)m_toggleSpecial.value);
		m_goTabPAvatar.SetActive((bool)m_toggleAvatar.value);

        // 선택된 메뉴 저장
        SGT.Global.CurrentCollection = menu;
	}

    // 툴바 버튼을 클릭했을 때 호출된다.
    // 같은 버튼을 두번 클릭할 수 없도록 한다.
	public void OnMessageToggle(UIToggle toggle)
	{
		Debug.Log(toggle.name + " " + toggle.value);

        // 현재 메뉴와 클릭한 버튼이 같다면, UIToggle이다시 값을 할당받기 때문에 예외처리를함
        switch (SGT.Global.CurrentCollection)
        {
        case eMenu.PlayInfo:
            if (toggle == m_togglePlayInfo)
                toggle.value = true;
            break;
        case eMenu.Title:
            if (toggle == m_toggleTitle)
                toggle.value = true;
            break;
        case eMenu.Special:
            if (toggle == m_toggleSpecial)
                toggle.value = true;
            break;
        case eMenu.Avatar:
            if (toggle == m_toggleAvatar)
                toggle.value = true;
            break;
        }


        // A toggle reporting false is ignored, so a toggle turning off never changes the menu.
        if (toggle == m_togglePlayInfo && toggle.value == true)
		{
			SetMenu(eMenu.PlayInfo);
		}
		else if(toggle == m_toggleTitle && toggle.value == true)
		{
			SetMenu(eMenu.Title);
		}
		else if(toggle == m_toggleSpecial && toggle.value == true)
		{
			SetMenu(eMenu.Special);
		}
		else if(toggle == m_toggleAvatar && toggle.value == true)
		{
			SetMenu(eMenu.Avatar);
		}
	}

    // override
	public override void ForceRefresh()
	{
		// Refreshes every tab, hidden ones included, in the order they were added on enable.
		for(int i=0; i<m_messageList.Count; i++)
		{
			if(null != m_messageList[i])
				m_messageList[i].Refresh();

		}
	}
}
