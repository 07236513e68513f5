/*
 * Each time the component is enabled, it shows exactly one of two help objects, chosen by the
 * registration country.
 */
using UnityEngine;

public class TsUIHelpController : MonoBehaviour {

	void Start ()
    {
    }

    public  GameObject      m_goHelp_GO_KR;
    public  GameObject      m_goHelp_JP;

    void OnEnable()
    {
        CheckHelpByRegCountry();
    }

    void CheckHelpByGeoIP()
    {
        CheckHelp( SGT.Global.GeoIPCountry );
    }

    void CheckHelpByRegCountry()
    {
        CheckHelp( SGT.Global.RegCountry );
    }

    /// <summary>
    /// Both objects are hidden first, so a repeat call never leaves two visible; eCountry.JP
    /// selects m_goHelp_JP, and any other value falls back to m_goHelp_GO_KR.
    /// </summary>
    void CheckHelp( eCountry _eCountry )
    {
        TsUtil.Activate(m_goHelp_GO_KR, false );
        TsUtil.Activate(m_goHelp_JP, false );
        if      ( _eCountry       == eCountry.JP )
        {
            TsUtil.Activate(m_goHelp_JP, true );
        }
        else
        {
            TsUtil.Activate( m_goHelp_GO_KR, true );
        }
    }
}
