/*
 * Builds the scrolling country list. Every enable clears the list and refills it from the country
 * table, keeping only entries marked in use. It then wires the list view's callbacks and
 * initializes the view focused on the first row. The view gets the row count through
 * OnGetItemCount and fills each row through OnUpdateItem, which passes the matching entry to that
 * row's item controller. Scroll bar changes are passed on to any subscribers of a static event.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TsUISelectCountryManager.
/// </summary>
public class TsUISelectCountryManager : MonoBehaviour 
{
	public delegate void OnValueChangeScrollBarDelegate(float _fValue);
	/// <summary>
	/// The event is static, so it is shared by every instance of this class.
	/// </summary>
	public static event OnValueChangeScrollBarDelegate OnValueChangeScrollBarEvent;

	public CUIListView m_listViewSelectCountryList;
	public UIPanel m_panelScrollView;

	protected List<TsSelectCountryItemData> m_listSelectCountryItemDataList = new List<TsSelectCountryItemData>();

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() 
	{
	
	}
	
	private void OnEnable()
	{
		AddEvent();

		// The list is rebuilt on every enable, so it reflects the country table as it stands each
		// time the screen opens.
		Initialize();
	}
	
	private void OnDisable()
	{
		RemoveEvent();
	}


	private void AddEvent()
	{
	}
	
	private void RemoveEvent()
	{
	}

	private void Initialize()
	{
		InitSelectCountryList();
	}

	// 전체 국가 선택.
	private void InitSelectCountryList()
	{
		// The list is cleared here and again in SetSeleceCountryList, so no rows carry over from a
		// previous enable.
		m_listSelectCountryItemDataList.Clear();
		
		SetSeleceCountryList();
		
		ExcuteCustomSort();
		
		InitListView();
	}
	
	/// <summary>
	/// 전체 카테고리에서 Item을 표시하기 위해서 정보를 세팅.
	/// </summary>
	private void SetSeleceCountryList()
	{
		CountryTable CountryTable = SGT.Table.GetTable<CountryTable>();
		Debug.Assert( null != CountryTable );
		
		m_listSelectCountryItemDataList.Clear();
		
		foreach(KeyValuePair<eCountry, CountryData> iter in CountryTable.DicCountryTable)
		{
			// Countries with bUseCountry false are skipped. Rows follow the dictionary's
			// enumeration order, and each row's label is the table's strCountryFullName_CN field.
			if(iter.Value.bUseCountry)
			{
				// The item data constructor also derives the flag sprite name from the key, so
				// eCountry.KR gives "KR".
				m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( iter.Key, iter.Value.strCountryFullName_CN ));
			}
		}
	}



	// 임시 함수.
	private void SetTempSeleceCountryList()
	{
		m_listSelectCountryItemDataList.Clear();

		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.KR, "REPUBLIC OF KOREA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AF, "AFGHANISTAN" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AL, "ALBANIA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.DZ, "ALGERIA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AS, "AMERICAN SAMOA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AD, "ANDORRA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AO, "ANGOLA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AG, "ANTIGUA AND BARBUDA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AR, "ARGENTINA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AM, "ARMENIA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AW, "ARUBA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AU, "AUSTRALIA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AT, "AUSTRIA" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.AZ, "AZERBAIJAN" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.BS, "BAHAMAS" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.BH, "BAHRAIN" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.BD, "BANGLADESH" ));
		m_listSelectCountryItemDataList.Add(new TsSelectCountryItemData( eCountry.BB, "BARBADOS" ));
	}


	private void ExcuteCustomSort()
	{
	}

	private void RefreshListView() 
	{
		TsUtil.Assert(null != m_listSelectCountryItemDataList , "m_listSelectCountryItemDataList is null");
		
		m_listViewSelectCountryList.Refresh();
	}
	
	/// <summary>
	/// The callbacks are assigned first, then Init runs, then the view is focused on index 0, which
	/// is the first country after filling.
	/// </summary>
	public void InitListView() 
	{	
		// 항목을 구성할 콜백
		m_listViewSelectCountryList.OnUpdateItem = OnUpdateItem;
		
		// 항목의 개수를 구할 콜백
		m_listViewSelectCountryList.OnGetItemCount = OnGetItemCount;
		
		// 드래그 될때의 콜백
		m_listViewSelectCountryList.OnUpdateScrollViewDragging = OnUpdateScrollViewDragging;


		// 초기화.
		m_listViewSelectCountryList.Init();
		
		// 포커스를 첫번째에~
		m_listViewSelectCountryList.SetFocus(0, null);
	}
	
	// index: OnGetItemCount를 사용하기 때문에, 리스트에서 대응되는 인덱스
	// go: 갱신된 항목에 대한 참조
	public void OnUpdateItem(int index, GameObject go) 
	{
		if(null == m_listSelectCountryItemDataList)
		{
			return;
		}
		
		// Rows without a TsUISelectCountryItemController are left untouched. SetInfo also resets
		// each row to its unselected look.
		TsUISelectCountryItemController itemView = go.GetComponent<TsUISelectCountryItemController>();
		if(null != itemView)
		{		
			itemView.SetInfo(m_listSelectCountryItemDataList[index]);
		}
	}
	
	// 항목의 개수를 구한다
	public int OnGetItemCount() 
	{
		if(null == m_listSelectCountryItemDataList)
		{
			return 0;
		}
		
		// An empty table, or one with no countries in use, gives 0 rows.
		return m_listSelectCountryItemDataList.Count;
	}


	public void OnUpdateScrollViewDragging(int _iIndex)
	{
	}

	
	public void OnValueChangeScrollBar(float _fValue)
	{
		// The null check skips raising the event when nobody has subscribed.
		if( null != OnValueChangeScrollBarEvent )
		{
			OnValueChangeScrollBarEvent(_fValue);
		}
	}
}
