/*
 * Runs the home screen's character carousel over a fixed list of four characters built once in
 * Awake. Each enable resubscribes to the character-click and home-list events and resets the
 * selection to the first entry. A change broadcasts SelectCharacter to the grid, updates the
 * turntable, then recomputes the index and arrow state. Clicks and the prev/next buttons also
 * raise OnCharacterChangeEvent, but selections from the home list do not.
 */
using System.Collections.Generic;
using UnityEngine;

public class TsUIOutGameCharacterManager : MonoBehaviour
{
    #region [Delegate]
    public delegate void OnCharacterChangeDelegate(eCharacter _eCharacter);
    #endregion
    #region [Event]
    public static event OnCharacterChangeDelegate OnCharacterChangeEvent;
    #endregion

    #region [SerializeField]
    public GameObject m_goGridCharacter;
    public TsUIOutGameTurnTableController m_cTsUIOutGameTurnTableController;
    public TsUIOutGameCharacterArrowController m_cTsUIOutGameCharacterArrowController;
    #endregion
    #region [Private Member Variable]
    /// <summary>
    /// Position in m_listCharacterList; prev/next keep it within 0 to Count-1.
    /// </summary>
    int m_iCurrentIndex;
    eCharacter m_eCurrentCharacter;
    List<eCharacter> m_listCharacterList = new List<eCharacter>();
    #endregion


    #region [Mono]
    void Awake()
    {
        InitCharacterList();
    }

    void OnEnable()
    {
        // Adding handlers here and removing them on disable stops a disabled instance from
        // receiving the static events and avoids a second subscription on re-enable.
        AddEvent();

        // Runs the full change path for the first character, so OnCharacterChangeEvent fires on
        // every enable.
        InitCharacter();
    }
    void OnDisable()
    {
        RemoveEvent();
    }
    #endregion


    #region [Event]
    private void AddEvent()
    {
        TsUIOutGameCharacterController.OnClickCharacterEvent += OnClickCharacter;

        TsUIOutGameMainManager_Home.OnChangeCharacterFromListEvent += OnChangeCharacterFromList;
    }
    private void RemoveEvent()
    {
        TsUIOutGameCharacterController.OnClickCharacterEvent -= OnClickCharacter;

        TsUIOutGameMainManager_Home.OnChangeCharacterFromListEvent -= OnChangeCharacterFromList;
    }
    #endregion

    void InitCharacterList()
    {
        // This order sets the prev/next sequence and the arrow states.
        m_listCharacterList.Add(eCharacter.Eve);
        m_listCharacterList.Add(eCharacter.Lena);
        m_listCharacterList.Add(eCharacter.BigBang);
        m_listCharacterList.Add(eCharacter.Locked_Character_4);
    }
    void InitCharacter()
    {
        m_iCurrentIndex = 0;
        m_eCurrentCharacter = m_listCharacterList[m_iCurrentIndex];

        OnClickCharacter(m_eCurrentCharacter);
    }

    void CheckCharacterState(eCharacter _eCharacter)
    {
        m_eCurrentCharacter = _eCharacter;

        Debug.Assert(null != m_listCharacterList);

        // For example, Lena gives index 1. A character missing from the list leaves
        // m_iCurrentIndex at its previous value.
        for (int i = 0; i < m_listCharacterList.Count; ++i)
        {
            if (m_eCurrentCharacter == m_listCharacterList[i])
            {
                m_iCurrentIndex = i;
                break;
            }
        }

        CheckArrowState(m_iCurrentIndex, m_listCharacterList.Count);
    }
    void CheckArrowState(int _iCurrentIndex, int _iCharacterListCount)
    {
        Debug.Assert(null != m_cTsUIOutGameCharacterArrowController);

        TsUIOutGameCharacterArrowController.eArrow eArrow = TsUIOutGameCharacterArrowController.eArrow.First;

        // With four entries, index 0 gives First, 1 and 2 give Middle, and 3 gives Last. With a
        // single entry, index 0 is First.
        if (_iCurrentIndex <= 0)
        {
            eArrow = TsUIOutGameCharacterArrowController.eArrow.First;
        }
        else if (_iCurrentIndex < (_iCharacterListCount - 1))
        {
            eArrow = TsUIOutGameCharacterArrowController.eArrow.Middle;
        }
        else
        {
            eArrow = TsUIOutGameCharacterArrowController.eArrow.Last;
        }

        m_cTsUIOutGameCharacterArrowController.SetArrow(eArrow);
    }

    private void OnClickCharacter(eCharacter _eCharacter)
    {
        OnChangeCharacter(_eCharacter);
    }
    private void OnChangeCharacter(eCharacter _eCharacter)
    {
        Debug.Assert(null != m_goGridCharacter);

        // DontRequireReceiver lets children without a SelectCharacter method ignore the broadcast
        // instead of logging an error.
        m_goGridCharacter.BroadcastMessage("SelectCharacter", _eCharacter, SendMessageOptions.DontRequireReceiver);

        if (OnCharacterChangeEvent != null)
        {
            OnCharacterChangeEvent(_eCharacter);
        }

        SetTurnTable(_eCharacter);


        // The index is found from the character itself, so a click on any grid entry also moves
        // the prev/next position.
        CheckCharacterState(_eCharacter);
    }

    /// <summary>
    /// Same as OnChangeCharacter, except that OnCharacterChangeEvent is not raised.
    /// </summary>
    private void OnChangeCharacterFromList(eCharacter _eCharacter)
    {
        Debug.Assert(null != m_goGridCharacter);

        m_goGridCharacter.BroadcastMessage("SelectCharacter", _eCharacter, SendMessageOptions.DontRequireReceiver);

        SetTurnTable(_eCharacter);

        CheckCharacterState(_eCharacter);
    }

    void SetTurnTable(eCharacter _eCharacter)
    {
        Debug.Assert(null != m_cTsUIOutGameTurnTableController);

        m_cTsUIOutGameTurnTableController.SetTurnTable(_eCharacter);
    }

    eCharacter GetCurrentCharacter()
    {
        if (null == m_listCharacterList)
        {
            return eCharacter.None;
        }

        if (m_listCharacterList.Count <= m_iCurrentIndex)
        {
            return eCharacter.None;
        }

        return m_listCharacterList[m_iCurrentIndex];
    }
    eCharacter GetPrevCharacter()
    {
        if (null == m_listCharacterList)
        {
            return eCharacter.None;
        }

        // At index 0 the step goes to -1 and is clamped back, so Prev on the first character
        // returns it again and its change path reruns.
        m_iCurrentIndex--;

        if (m_iCurrentIndex < 0)
        {
            m_iCurrentIndex = 0;
        }

        return m_listCharacterList[m_iCurrentIndex];
    }
    eCharacter GetNextCharacter()
    {
        if (null == m_listCharacterList)
        {
            return eCharacter.None;
        }

        // On the last entry, index 3 becomes 4 and is clamped back to 3, so the last character is
        // selected again.
        m_iCurrentIndex++;

        if (m_listCharacterList.Count <= m_iCurrentIndex)
        {
            m_iCurrentIndex = m_listCharacterList.Count - 1;
        }

        return m_listCharacterList[m_iCurrentIndex];
    }

    
    void OnPrevCharacter()
    {
        eCharacter eChracter = GetPrevCharacter();

        OnChangeCharacter(eChracter);
    }
    void OnNextCharacter()
    {
        eCharacter eChracter = GetNextCharacter();

        OnChangeCharacter(eChracter);
    }


    #region [UI Event]
    public void OnUIEventPrev()
    {
        OnPrevCharacter();
    }
    public void OnUIEventNext()
    {
        OnNextCharacter();
    }
    #endregion
}
