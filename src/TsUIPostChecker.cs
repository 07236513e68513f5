/*
 * Shows a "new" marker when the server's post time is later than the post-box time saved locally.
 * Enabling hides the marker and, unless in offline mode, requests the time. A click saves the
 * latest time and hides the marker 0.3 s later.
 */
using UnityEngine;
using post;
using user;

public class TsUIPostChecker : MonoBehaviour {

    [SerializeField] private GameObject m_goNew;

	void OnEnable () {
        Initialize();
	}

	void OnDisable() {
		this.StopAllCoroutines();
	}

    void Initialize() {
        TsUtil.Activate(m_goNew, false);
        if(SGT.Global.UseOfflineMode == false) {
            ReqPostData();
        }
    }

    void ReqPostData() {
        SGT.API.ReqPostGetPostTime(
            ret=> {
                // A stored 0 means no time has been saved yet: the server time is saved without
                // showing the marker. For example, stored 100 against server 120 shows it, and 120
                // against 120 hides it.
                long val = SGT.Data.Load_PostBoxDay ();
                if(val == 0) { // 아직 아무것도 안되었음
                    m_goNew.SetActive(false);
                    SGT.Data.Save_PostBoxDay (ret.Data.Time);
                }
                else if(val < ret.Data.Time) 
                { // 새로운 데이타
                    m_goNew.SetActive(true);
                }
                else 
                { // 아무 변화 없음
                    m_goNew.SetActive(false);
                }
            }, null);
    }

    void OnClick() {
        if(SGT.Global.UseOfflineMode) {
            return;
        }

        SGT.Data.Save_PostBoxDay(SGT.API.PostTimeReturn.Data.Time);
        StartCoroutine( TourUtils.Wait(0.3f, ()=> {
            m_goNew.SetActive(false);
        }));
    }
    
}
