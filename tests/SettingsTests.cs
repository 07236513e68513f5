using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Settings: sync, volumes, language, options, cache, purchases, help, account and coupon.</summary>
public class SettingsTests
{
    static TsUIOutGameSettingManager Open(GameRun run)
    {
        MenuRun.Reach(run);
        SGT.UIOutGame.OnUIEventSettings();
        run.Run(0.5f);
        return GameRun.Find<TsUIOutGameSettingManager>();
    }

    static TsUIOutGameSettingManager Open() { return Open(new GameRun().SignInAnswers(registered: true)); }

    [Fact]
    public void TimingSyncIsShownAndSaved()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            s.OnUIEventValueChangeDefaultSync(0.7f);
            s.OnUIEventToggleBluetooth(true);
            s.OnUIEventValueChangeBluetoothtSync(0.3f);
            Assert.Equal(SGT.Global.ComputeSyncDefaultUIValue(0.7f).ToString(), s.m_labelDefaultSync.text);
            Assert.Equal(SGT.Global.ComputeSyncBluetoothUIValue(0.3f).ToString(), s.m_labelBluetoothSync_Disable.text);
            Assert.Equal(0.3f, s.m_sliderBluetoothSync_Disable.value);
            Assert.Equal(0.7f, SGT.Data.Load_SyncDefault());
            Assert.True(SGT.Data.Load_UseBluetooth());
            Assert.Equal(0.3f, SGT.Data.Load_SyncBluetooth());
        }
    }

    [Fact]
    public void VolumesChangeTheSoundAtOnceAndAreSaved()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            s.OnUIEventValueChangeBGM(0.2f);
            s.OnUIEventValueChangeFx(0.4f);
            s.OnUIEventValueChangeGameMusic(0.6f);
            Assert.Equal(0.2f, SGT.Sound.GetVolume(eSoundType.SoundMainBGM));
            Assert.Equal(0.4f, SGT.Sound.GetVolume(eSoundType.SoundEffect));
            Assert.Equal(0.2f, SGT.Data.Load_SoundBGM());
            Assert.Equal(0.4f, SGT.Data.Load_SoundFx());
            Assert.Equal(0.6f, SGT.Data.Load_SoundGameMusic());
        }
    }

    [Fact]
    public void ChoosingALanguageRelocalizesTheLabels()
    {
        GameRun run = new GameRun().SignInAnswers(registered: true);
        run.Rows("SystemString", "INSERT INTO SystemString (i_StringID, s_EN, s_ZH_CHS) VALUES (" + (int)eSystemStringType.System_Language + ", 'English', '中文');");
        run.Rows("SystemString", "INSERT INTO SystemString (i_StringID, s_EN, s_ZH_CHS) VALUES (" + (int)eSystemStringType.Common_Exit + ", 'Exit', '退出');");
        using (run)
        {
            TsUIOutGameSettingManager s = Open(run);
            GameObject go = new GameObject("title");
            go.transform.SetParent(s.transform, false);
            UILabel label = go.AddComponent<UILabel>();
            go.SetActive(false);
            go.AddComponent<TsUILocalize>().m_eString = eSystemStringType.Common_Exit;
            s.OnUIEventSelectLanguage("中文");
            go.SetActive(true);
            Assert.Equal("退出", label.text);
            s.OnUIEventSelectLanguage("English");
            Assert.Equal("Exit", label.text);
            Assert.Equal(eLanguage.EN, SGT.Data.Load_Language());
            Assert.Equal("English", s.m_popupListLanguage.value);
        }
    }

    [Fact]
    public void PlayAndDisplayOptionsAreSavedAndApplied()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            s.OnUIEventToggleJudgementGuide(false);
            s.OnUIEventToggleHigherJudgementLine(true);
            s.OnUIEventToggleCymbalsGuide(false);
            s.OnUIEventToggleBGA(false);
            s.OnUIEventToggleSimplizedInGameUI(true);
            s.OnUIEventToggleOutGameBGA(false);
            s.OnUIEventToggleAutoRotationLock(true);
            Assert.False(SGT.Data.Load_UseJudgementGuide());
            Assert.True(SGT.Data.Load_HigherJudgementLine());
            Assert.False(SGT.Data.Load_UseCymbalsGuide());
            Assert.False(SGT.Data.Load_UseBGA());
            Assert.True(SGT.Data.Load_UseSimplizedInGameUI());
            Assert.False(SGT.Data.Load_UseOutGameBGA());
            Assert.True(SGT.Data.Load_UseAutoRotationLock());
            Assert.False(Screen.autorotateToLandscapeLeft);
            s.OnUIEventToggleAutoRotationLock(false);
            Assert.True(Screen.autorotateToLandscapeLeft);
        }
    }

    [Fact]
    public void ClearingTheCacheAsksFirst()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            s.OnUIEventClearCache();
            Assert.True(MenuRun.Shows("OutGame_4000049"));
            MenuRun.Popups.m_cTsUIOutGamePopupManager_OkCancel.OnUIEventOK();
            Assert.True(run.RunUntil(() => MenuRun.Shows("OutGame_4000050")));
        }
    }

    [Fact]
    public void RestoringPurchasesWithoutHistorySaysSo()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true).Answer("user.checkPurchased", "{ \"Data\": { \"Is_purchased\": 0 } }"))
        {
            TsUIOutGameSettingManager s = Open(run);
            s.OnUIEventRestoreProducts();
            Assert.True(run.RunUntil(() => MenuRun.Shows("Store_No_Purchase_History")));
            Assert.Contains("user.checkPurchased", run.Calls());
        }
    }

    [Fact]
    public void RestoringPurchasesOfflineAsksForTheNetwork()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            Application.internetReachability = NetworkReachability.NotReachable;
            s.OnUIEventRestoreProducts();
            Assert.True(run.RunUntil(() => MenuRun.Shows("Network_Check_Network_Common")));
            Assert.DoesNotContain("user.checkPurchased", run.Calls());
        }
    }

    [Fact]
    public void HelpSignsInThenOpensTheCustomerCentreAndTheMailLinkOpensAMail()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            s.OnUIEventHelp();
            Assert.True(run.RunUntil(() => run.Output.Contains("OpenURL: https://shcc.qiyukf.com/client")));

            GameObject go = new GameObject("email");
            go.transform.SetParent(s.transform, false);
            UILabel label = go.AddComponent<UILabel>();
            label.width = 400;
            label.height = 16;
            label.text = "[url=help@example.com]help@example.com[/url]";
            go.AddComponent<EmailSenderURLOnClick>();
            UICamera.lastWorldPosition = go.transform.position;
            go.SendMessage("OnClick");
            Assert.Contains("OpenURL: mailto:help@example.com?subject=", run.Output);
        }
    }

    [Fact]
    public void TheUserCentreIsOfferedOnlyWhenTheSdkHasOne()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            Assert.False(s.m_goUserCenter.activeSelf);
            s.OnUIEventUserCenter();
            run.Run(0.5f);
            Assert.True(run.InScene(eScene.OutGame));
        }
    }

    [Fact]
    public void LoggingOutAsksFirstThenWipesTheSavedDataAndGoesBackToTheSplash()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            s.OnUIEventValueChangeDefaultSync(0.7f);
            s.OnUIEventLogout_ZenvaLor();
            Assert.True(MenuRun.Shows("ZenvaLor_13000205"));
            MenuRun.Popups.m_cTsUIOutGamePopupManager_OkCancel.OnUIEventOK();
            Assert.True(run.RunUntil(() => run.InScene(eScene.Splash)));
            Assert.NotEqual(0.7f, SGT.Data.Load_SyncDefault());
            Assert.Equal("", SGT.Data.Load_SNSID());
        }
    }

    [Fact]
    public void DeletingTheAccountAsksFirstThenLogsOut()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            s.OnUIEventDeleteAccount();
            Assert.True(MenuRun.Shows("OutGame_4000054"));
            MenuRun.Popups.m_cTsUIOutGamePopupManager_CancelDelete.OnUIEventOK();
            Assert.True(run.RunUntil(() => run.InScene(eScene.Splash)));
            Assert.Equal("", SGT.Data.Load_SNSID());
            Assert.DoesNotContain("user.userDel", run.Calls());
        }
    }

    [Fact]
    public void LoggingInAgainRestartsFromTheSplash()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            Open(run).OnUIEventLoginGooglePlay();
            Assert.True(run.RunUntil(() => run.Output.Contains("OutGame -> Splash")));
            Assert.True(run.RunUntil(() => run.InScene(eScene.OutGame)));
        }
    }

    [Fact]
    public void ACouponCodeIsSentAndTheBlankOneIsNot()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true).Answer("user.useCoupon", "{ \"Data\": {} }"))
        {
            Open(run).OnUIEventUseCoupon();
            TsUIOutGamePopupManager_Coupon coupon = MenuRun.Popups.m_cTsUIOutGamePopupManager_Coupon;
            Assert.True(coupon.gameObject.activeSelf);
            coupon.m_inputCoupon.value = "  ";
            coupon.OnUIEventUseCoupon();
            coupon.m_inputCoupon.value = "SPRING24";
            coupon.OnUIEventUseCoupon();
            Assert.True(run.RunUntil(() => !coupon.gameObject.activeSelf));
            Assert.Single(run.Calls(), c => c == "user.useCoupon");
            Assert.Equal("SPRING24", run.Received<user.useCoupon>("user.useCoupon").Data.Coupon);
        }
    }

    [Fact]
    public void CloseHidesTheSettings()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            Open(run).OnUIEventClose();
            Assert.True(run.RunUntil(() => !SGT.UIOutGame.IsActivePanel(ePanelOutGame.Settings)));
        }
    }
}
