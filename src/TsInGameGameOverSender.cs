/*
 * On start, sends one tour-end request with the GameOVer result; both reply callbacks do nothing.
 */
using UnityEngine;

public class TsInGameGameOverSender : MonoBehaviour
{
    private void Start()
    {
        SGT.API.ReqTourEndMusic(0, 0, TsApiServerSGT.eTour_GameClear.GameOVer, (tour.endPlayMusicReturn retRcv) =>
        {
        }, (common.errorRetCode errCode, bool isPopup) =>
        {
        });
    }
}
