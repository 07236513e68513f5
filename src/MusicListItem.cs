using UnityEngine;

public class MusicListItem : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void Click()
	{
		//따로 곡을 선택할 것까지는 없다.
		switch(this.name)
		{
		// Items are picked by GameObject name, so renaming one in the scene silently breaks its
		// selection.
		case "MusicListScrollItem (4)":
			{
				PLAYER_DATA.musicNumber = "00_keySound_inmyheart2";
			}
			break;
		case "MusicListScrollItem (5)":
			{
				PLAYER_DATA.musicNumber = "00_keySound_iwantyou"		;	
			}
			break;
		}

		// Other items keep whatever musicNumber was set before, and load the game only if it is
		// non-empty.
		if (string.IsNullOrEmpty(PLAYER_DATA.musicNumber))
			return;
		
		UnityEngine.SceneManagement.SceneManager.LoadScene("InGame");
	}
}
