/*
 * Multiplayer music item that hides the base class's buttons and shows either a default play
 * button or a credit play button with its cost. The choice depends on whether TsUtil.IsMultiMySong
 * matches the song and on its credit and selection flags. Selecting the item sends "select" with
 * Index to OnMessageDelegate.
 */
using UnityEngine;
using System;
public class TsUIMPMusicItemController : TsUIMusicItemController {

    [SerializeField]
    UIButton m_goDefaultPlay;
    [SerializeField]
    UIButton m_goCreditUsePlay;
    [SerializeField]
    UILabel m_requireCredit;

    int m_index = 0;
    public int Index
    {
        get { return m_index; }
        set{ m_index = value; }
    }

    System.Action<string, int> m_onMessageDelegate = null;
    public System.Action<string, int> OnMessageDelegate
    {
        get { return m_onMessageDelegate; }
        set{ m_onMessageDelegate = value; }
    }

    public void OnUIEventSelectMusic()
    {
        if (null != m_onMessageDelegate)
        {
            m_onMessageDelegate("select", Index);
        }
    }

    protected override void SetButtons(TsMusicItemData.eButtonType _eButtonType, float _fRequiredCount)
    {
        Debug.Assert(null != m_buttonPlayable);
        Debug.Assert(null != m_buttonUpdate);
        Debug.Assert(null != m_buttonNeedGoods_2);
        Debug.Assert(null != m_buttonNeedGoods_3);
        Debug.Assert(null != m_buttonRequiredLevel);
        Debug.Assert(null != m_labelNeedGoods_2_Count);
        Debug.Assert(null != m_labelNeedGoods_3_Count);
        Debug.Assert(null != m_labelRequiredLevel_Count);

        TsUtil.Activate(m_buttonPlayable.gameObject, false);
        TsUtil.Activate(m_buttonUpdate.gameObject, false);
        TsUtil.Activate(m_buttonNeedGoods_2.gameObject, false);
        TsUtil.Activate(m_buttonNeedGoods_3.gameObject, false);
        TsUtil.Activate(m_buttonRequiredLevel.gameObject, false);

        m_goDefaultPlay.gameObject.SetActive(false);
        m_goCreditUsePlay.gameObject.SetActive(false);
        UserMusicData userMusicData;
        if (!TsUtil.IsMultiMySong(m_cMusicItemData.m_iMusicIndex, out userMusicData))
        {
            // Only a zero-credit song that is not selectable shows a disabled default button.
            // Example: credit 0 with m_activeSelect set goes to the credit button, which shows
            // "-0" and is enabled.
            if (m_cMusicItemData.m_requireCredit == 0 && !m_cMusicItemData.m_activeSelect)
            {
                m_goDefaultPlay.gameObject.SetActive(true);
                m_goCreditUsePlay.gameObject.SetActive(false);
                m_goDefaultPlay.isEnabled = false;
            }
            else
            {
                m_goDefaultPlay.gameObject.SetActive(false);
                m_goCreditUsePlay.gameObject.SetActive(true);
                // The credit button is enabled exactly when the song is selectable.
                m_goCreditUsePlay.isEnabled = m_cMusicItemData.m_activeSelect;
                m_requireCredit.text = string.Format("-{0}", m_cMusicItemData.m_requireCredit); 
            }
        }
        else
        {
            // For a song matched by IsMultiMySong, the default button is always enabled; the
            // credit text is set even though its button stays hidden.
            m_goDefaultPlay.gameObject.SetActive(true);
            m_goCreditUsePlay.gameObject.SetActive(false);
            m_goDefaultPlay.isEnabled = true;
            m_goCreditUsePlay.isEnabled = true;
            m_requireCredit.text = string.Format("-{0}", m_cMusicItemData.m_requireCredit); 
        }        
    }
}
