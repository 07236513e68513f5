using UnityEngine;
using System;


/// <summary>
/// Item tour list controller.
/// </summary>
public class TsUIItemTourListController : MonoBehaviour
{
    [SerializeField] private UILabel m_labelTourName;

    /// <summary>
    /// 리스트 뷰 인덱스.
    /// </summary>
    public int Index { get; private set; }

    /// <summary>
    /// 아이템 클릭 객체.
    /// </summary>
    public Action<int, string> OnMessageItem { get; set; }

    /// <summary>
    /// Set item data.
    /// </summary>
    /// <param name="index">Index.</param>
    public void SetInfo(int index, string name)
    {
        Index = index;
        m_labelTourName.text = name;
    }

    /// <summary>
    /// Raises the click event.
    /// </summary>
    public void OnClick()
    {
        if (OnMessageItem != null)
        {
            // Passes an empty message; only the index is used by the ranking popup's handler.
            OnMessageItem(Index, string.Empty);
        }
    }
}
