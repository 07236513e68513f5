using UnityEngine;
using System.Net.Sockets;
using UnityEngine.UI;

public class DisconnectScene : MonoBehaviour
{
	public GameObject m_LogInPop;
	public UILabel m_NickLabel;
	
	public GameObject m_Connecting;
	
	void Awake()
	{
		m_LogInPop.SetActive(true);
		m_Connecting.SetActive(false);

		// Resets six slots, so roomUser must hold at least six entries.
		for(int i=0;i<6;i++)
		{
			PLAYER_DATA.roomUser[i] = new PLAYER_DATA.ROOM_USER();
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
