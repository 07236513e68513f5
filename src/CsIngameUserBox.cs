/*
 * Holds the UI references for one player's in-game box: Awake fills the health gauge and hides the
 * self marker, and Init shows the user panel, hides the game-over and disconnect panels and clears
 * the three texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CsIngameUserBox : MonoBehaviour
{
	public Text m_Text_Number;
	public Text m_Text_Score;
	public Text m_Text_Chat;
	public Image m_HP;
	public RawImage m_Icon;
	public GameObject m_GameOverObj;
	public GameObject m_UserObj;
	public GameObject m_DisconnectObj;
	public GameObject m_ItsMeObj;

	public void Init()
	{
		m_UserObj.SetActive(true);
		m_GameOverObj.SetActive(false);
		m_DisconnectObj.SetActive(false);

		m_Text_Number.text = string.Empty;
		m_Text_Score.text = string.Empty;
		m_Text_Chat.text = string.Empty;
	}

	void Awake()
	{
		// 체력 게이지 채우기
		m_HP.fillAmount = 1f;

		m_ItsMeObj.SetActive(false);
	}
}
