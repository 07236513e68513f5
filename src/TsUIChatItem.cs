/*
 * Draws one chat row and measures text for TsUIChat. SetText shows either the normal or the system
 * label, bubble and avatar by chat type, and the Test methods return a label's printed height for
 * a given text.
 */
using UnityEngine;

public class TsUIChatItem : MonoBehaviour
{
    [SerializeField]
    UILabel m_uiText;

    [SerializeField]
    UILabel m_lbSystemText;

    [SerializeField]
    UITexture m_uiAvatar;

    [SerializeField]
    UISprite m_spBubble;

    [SerializeField]
    UISprite m_spBubbleMe;

    [SerializeField]
    UISprite m_spCountry;

    public void SetTexture(Texture texture)
    {
        m_uiAvatar.mainTexture = texture;
    }

    // 텍스트 출력 (In Update)
    public void SetText(string nick, string text, TsUIChat.eTpChat type, eCountry country)
    {
        // Empty text hides every part, the avatar frame included.
        if (string.IsNullOrEmpty(text))
        {
            m_spBubble.gameObject.SetActive(false);
            m_spBubbleMe.gameObject.SetActive(false);
            m_uiText.gameObject.SetActive(false);
            m_lbSystemText.gameObject.SetActive(false);
            m_uiAvatar.gameObject.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_uiText.gameObject.SetActive(!(type == TsUIChat.eTpChat.System));
            m_lbSystemText.gameObject.SetActive(type == TsUIChat.eTpChat.System);
            m_uiAvatar.gameObject.transform.parent.gameObject.SetActive(!(type == TsUIChat.eTpChat.System));

            // The country sprite is looked up by the enum member's name.
            m_spCountry.spriteName = country.ToString();

            m_spBubble.gameObject.SetActive(type == TsUIChat.eTpChat.UserChat);
            m_spBubbleMe.gameObject.SetActive(type == TsUIChat.eTpChat.UserChat_Me);
        }

        // The text goes into the label matching the type even when that label was hidden above.
        if(type == TsUIChat.eTpChat.System)
        {
            m_lbSystemText.text = text;
        }
        else
        {
            m_uiText.text = text;
        }
    }

    public float TestGetHeight(string text)
    {
        // Overwrites the label's text, so TsUIChat calls this only on its hidden measuring
        // instance.
        m_uiText.text = text;
        return m_uiText.printedSize.y;
    }

    public float TestGetSystemHeight(string text)
    {
        m_lbSystemText.text = text;
        return m_lbSystemText.printedSize.y;
    }
}
