/*
 * Sets the sync offset in PLAYER_DATA.mobileSync and lets an option popup change it in 10 ms
 * steps, showing the value in a label. On Awake the saved "sync" string wins; otherwise a default
 * depends on the platform. Start hides the popup and starts the video only if the player is
 * already past NOT_READY.
 */
using UnityEngine;

public class CsMusicSelect : MonoBehaviour
{
    public MediaPlayerCtrl m_Media;
    
	public GameObject m_OptionPop;
	public UILabel m_SyncLabel;

    void Awake()
    {
		// With no saved value, Android gets 60 and iPhone gets 90, and other platforms keep the
		// current value.
		if(string.IsNullOrEmpty(LoadDataPre("sync")))
		{
			//mobile 
			if(Application.platform == RuntimePlatform.Android)
			{
				PLAYER_DATA.mobileSync = 60;
			}	
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				PLAYER_DATA.mobileSync = 90;
			}
		}
		else PLAYER_DATA.mobileSync = int.Parse(LoadDataPre("sync"));
						
			
    }

	string LoadDataPre(string key)
	{
		return PlayerPrefs.GetString(key);
	}

    // Use this for initialization
    void Start()
    {
		m_OptionPop.SetActive(false);

        Debug.Log("m_Media.GetCurrentState : " + m_Media.GetCurrentState());

        // While not ready, this only logs; nothing here starts playback later.
        if (m_Media.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY)
        {
            Debug.Log("OnReady");
        }
        else
        {
            m_Media.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
    
    }

	public void Click_OpenOption()
	{
		m_OptionPop.SetActive (true);
		
		m_SyncLabel.text = PLAYER_DATA.mobileSync +"ms";
	}

	public void Click_SyncMinus()
	{
		// There is no bound, so repeated presses can take the value below zero.
		PLAYER_DATA.mobileSync -= 10;
		m_SyncLabel.text = PLAYER_DATA.mobileSync +"ms";
	}

	public void Click_SyncPlus()
	{
		PLAYER_DATA.mobileSync += 10;
		m_SyncLabel.text = PLAYER_DATA.mobileSync +"ms";
	}

	public void Click_OptionOK()
	{
		m_OptionPop.SetActive(false);
	}
}
