/*
 * Write-only setter that puts a texture on the popup background, and skips it when no UITexture is
 * assigned.
 */
using UnityEngine;

public class TSUIOutGameBase : MonoBehaviour {

    [SerializeField]    private UITexture   m_popupBG;
    public Texture TextureBG
	{
		set{ if( m_popupBG!=null ) m_popupBG.mainTexture = value; }
	}
    
}
