/*
 * Plays the tour intro each time the object is enabled. It shows an opaque background, starts the
 * intro movie and a sound, and waits a set time. It then hides the video, fades the background and
 * deactivates the intro panel.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class TsUITourIntroManager : MonoBehaviour
{
	public UISprite					 m_spriteBackground;
	public GameObject				 m_goVideoManager;
	public MediaPlayerCtrl		      m_cMediaPlayerCtrl;
	public float					 m_fMovieTime = 2.0f;


	void Start()
	{
   }

    void OnEnable()
    {
		Initialize();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

	
	

	#region
	void Initialize()
	{
		StartCoroutine(InActiveIntroPanel());
	}

   /// <summary>
   /// The movie loads in its own coroutine, so the m_fMovieTime wait neither waits for loading nor
   /// stops when the file is missing. The fade lowers alpha by 2 per second, about half a second
   /// from 1, and ends at 0.01.
   /// </summary>
   IEnumerator InActiveIntroPanel()
	{
		
		yield return null;
		m_spriteBackground.alpha = 1.0f;
		
		TsUtil.Activate(m_goVideoManager, true);
		yield return null;
		PlayIntroMovie();
		PlaySound();
		float fTime = 0.0f;
		while(fTime < m_fMovieTime)
		{
			fTime += Time.deltaTime;
			yield return null;
		}

		yield return  null;
		TsUtil.Activate(m_goVideoManager, false);

		while(m_spriteBackground.alpha > 0.01f)
		{
			m_spriteBackground.alpha -= Time.deltaTime * 2.0f;
			yield return null;
		}
		m_spriteBackground.alpha = 0.01f;

		
		SGT.UITour.ActivatePanel( ePanelTour.Intro, false );
	}

	void PlayIntroMovie()
	{
        DefaultSettingTable table = SGT.Table.GetTable<DefaultSettingTable>();
        if (table == null)
        {
            return;
        }
        string strTourIntroMovieURL = table.GetTourIntroMovieURL();
        StartCoroutine(LoadAsyncMovie(strTourIntroMovieURL));
	}

    /// <summary>
    /// A missing local file ends this with nothing played; otherwise Play waits for READY and one
    /// more frame.
    /// </summary>
    IEnumerator LoadAsyncMovie(string _strTourIntroMovieURL)
	{		
		Debug.Assert(null != m_cMediaPlayerCtrl);
        if (SGT.File.ExistsFile(_strTourIntroMovieURL, eAssetBundleType.movie, TsMusicAssetType.BGA) == false)
        {
            yield break;
        }

        string strAbsolutePath = string.Format("{0}/{1}", TsPath.GetPathOfLocalAssetBundles(), TsPath.GetPathOfMovie(_strTourIntroMovieURL));
		m_cMediaPlayerCtrl.Load( strAbsolutePath );
		yield return new WaitUntil(() => m_cMediaPlayerCtrl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY);
		yield return  null;	
		m_cMediaPlayerCtrl.Play();	
	}

	void PlaySound()
	{
        SGT.Sound.PlayOneShotSoundEffect(eSoundID.SoundEffect_cancel_back, 1.0f);
	}

  #endregion
}
