using UnityEngine;
using System;

/// <summary>
/// One channel button of the multiplay lobby. It holds the server entry of its channel; selecting
/// it makes that entry the API's current channel, which the lobby connects to.
/// </summary>
public class TsUIMultiPlayChannelController : MonoBehaviour
{
	/// <summary>
	/// Static, so the lobby hears every channel button; it must unsubscribe on disable.
	/// </summary>
	public static event Action<int> OnClickChannelEvent;

	public UIToggle			m_toggleChannel;
	public UILabel			m_labelChannel;
	public GameObject		m_goMaintenance;
	public GameObject		m_goDisable;

	private multi.channelList	m_cChannelInfo = null;

	/// <summary>
	/// Empties the button: no channel, shown as disabled, not selected.
	/// </summary>
	public void InitData()
	{
		m_cChannelInfo = null;

		m_toggleChannel.value = false;
		TsUtil.Activate(m_goMaintenance, false);
		TsUtil.Activate(m_goDisable, true);
	}

	public void SetData(multi.channelList _cChannelInfo)
	{
		m_cChannelInfo = _cChannelInfo;
		if (null == m_cChannelInfo)
			return;

		m_labelChannel.text = string.Format("[b]{0}[/b]", m_cChannelInfo.Channel);
		TsUtil.Activate(m_goMaintenance, eMultiPlayChannelState.Maintenance == (eMultiPlayChannelState)m_cChannelInfo.Flg);
		TsUtil.Activate(m_goDisable, false);
	}

	public bool IsService()
	{
		return null != m_cChannelInfo && eMultiPlayChannelState.Service == (eMultiPlayChannelState)m_cChannelInfo.Flg;
	}

	/// <summary>
	/// A button without a channel selects nothing. A channel under maintenance can be selected;
	/// the lobby then shows its maintenance text on access.
	/// </summary>
	public void SelectChannel()
	{
		if (null == m_cChannelInfo)
			return;

		SGT.API.CurrentChannelInfo = m_cChannelInfo;
		m_toggleChannel.value = true;

		if (null != OnClickChannelEvent)
		{
			OnClickChannelEvent(m_cChannelInfo.Channel);
		}
	}

	#region UIEventMessage

	public void OnUIEventSelectChannel()
	{
		SelectChannel();
	}

	#endregion UIEventMessage
}
