/*
 * Opens the settings panel from the main menu and checks that each control takes effect in the
 * running game, saves its value through SGT.Data, or leads to the expected popup or scene. Open is
 * the entry every test uses. The video and song tests seed database rows and files with Song
 * before the run starts, reach Edit My Songs through EditMySongs, and find rows by title with Row.
 * Answers, files and rows are added to the GameRun before its using block, so they are in place
 * when the game starts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Settings: sync, volumes, language, options, cache, purchases, help, account and coupon.</summary>
public class SettingsTests
{
    /// <summary>
    /// Reaches the menu, opens the settings and runs half a second so the panel exists before it is
    /// looked up. Calling it again after Stop reaches the menu anew.
    /// </summary>
    static TsUIOutGameSettingManager Open(GameRun run)
    {
        MenuRun.Reach(run);
        SGT.UIOutGame.OnUIEventSettings();
        run.Run(0.5f);
        return GameRun.Find<TsUIOutGameSettingManager>();
    }

    [Fact]
    public void TimingSyncIsShownAndSaved()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            // Player.Set drives the controls as a user would, so their change handlers run and
            // save the values.
            Player.Set(s.m_sliderDefaultSync.gameObject, "0.7");
            Player.Set(s.m_toggleBluetooth.gameObject, "true");
            Player.Set(s.m_sliderBluetoothSync_Enable.gameObject, "0.3");
            // The labels show the UI value computed from the slider value, not the raw slider
            // value.
            Assert.Equal(SGT.Global.ComputeSyncDefaultUIValue(0.7f).ToString(), s.m_labelDefaultSync.text);
            // Moving the enabled bluetooth slider also sets the disabled-state label and slider,
            // so both views stay in step.
            Assert.Equal(SGT.Global.ComputeSyncBluetoothUIValue(0.3f).ToString(), s.m_labelBluetoothSync_Disable.text);
            Assert.Equal(0.3f, s.m_sliderBluetoothSync_Disable.value);
            Assert.Equal(0.7f, SGT.Data.Load_SyncDefault());
            Assert.True(SGT.Data.Load_UseBluetooth());
            Assert.Equal(0.3f, SGT.Data.Load_SyncBluetooth());

            // After Stop and a fresh Open, the slider and label can show 0.7 only if that value
            // was saved.
            run.Stop();
            s = Open(run);
            Assert.Equal(0.7f, s.m_sliderDefaultSync.value);
            Assert.Equal(SGT.Global.ComputeSyncDefaultUIValue(0.7f).ToString(), s.m_labelDefaultSync.text);
        }
    }

    [Fact]
    public void VolumesChangeTheSoundAtOnceAndAreSaved()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            Player.Set(s.m_sliderSoundBGM.gameObject, "0.2");
            Player.Set(s.m_sliderSoundFx.gameObject, "0.4");
            Player.Set(s.m_sliderSoundGameMusic.gameObject, "0.6");
            // The menu music and effect volumes change the sound at once; the in-game music volume
            // is only checked as saved.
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
        // The rows are added before the run starts, so the language name and the Exit label each
        // have an English and a Chinese text to switch between.
        run.Rows("SystemString", "INSERT INTO SystemString (i_StringID, s_EN, s_ZH_CHS) VALUES (" + (int)eSystemStringType.System_Language + ", 'English', '中文');");
        run.Rows("SystemString", "INSERT INTO SystemString (i_StringID, s_EN, s_ZH_CHS) VALUES (" + (int)eSystemStringType.Common_Exit + ", 'Exit', '退出');");
        using (run)
        {
            TsUIOutGameSettingManager s = Open(run);
            UILabel label = s.transform.Find("Close/Label").GetComponent<UILabel>();
            // The close label is relocalized at once, without reopening the panel.
            s.OnUIEventSelectLanguage("中文");
            Assert.Equal("退出", label.text);
            s.OnUIEventSelectLanguage("English");
            Assert.Equal("Exit", label.text);
            // English is chosen last, so the saved language and the popup list must both show
            // English.
            Assert.Equal(eLanguage.EN, SGT.Data.Load_Language());
            Assert.Equal("English", s.m_popupListLanguage.value);
        }
    }

    [Fact]
    public void PlayAndDisplayOptionsAreSavedAndApplied()
    {
        GameRun run = new GameRun().SignInAnswers(registered: true);
        // A 1250-byte mainback.mp4 in the streaming assets gives the outgame background a file to
        // play, so turning its option off and on can be observed.
        Directory.CreateDirectory(Path.Combine(run.Folder, "StreamingAssets", "common", "outgame"));
        File.WriteAllBytes(Path.Combine(run.Folder, "StreamingAssets", "common", "outgame", "mainback.mp4"), new byte[1250]);
        using (run)
        {
            TsUIOutGameSettingManager s = Open(run);
            Assert.True(run.RunUntil(() => Songs.Playing("OutGame_BG")));
            Player.Set(s.m_toggleJudgementGuide.gameObject, "false");
            Player.Set(s.m_toggleHigherJudgementLine.gameObject, "true");
            Player.Set(s.m_toggleCymbalsGuide.gameObject, "false");
            Player.Set(s.m_toggleBGA.gameObject, "false");
            Player.Set(s.m_toggleSimplizedInGameUI.gameObject, "true");
            Player.Set(s.m_toggleOutGameBGA.gameObject, "false");
            Player.Set(s.m_toggleAutoRotationLock.gameObject, "true");
            Assert.False(SGT.Data.Load_UseJudgementGuide());
            Assert.True(SGT.Data.Load_HigherJudgementLine());
            Assert.False(SGT.Data.Load_UseCymbalsGuide());
            Assert.False(SGT.Data.Load_UseBGA());
            Assert.True(SGT.Data.Load_UseSimplizedInGameUI());
            Assert.False(SGT.Data.Load_UseOutGameBGA());
            // Turning the outgame video off stops OutGame_BG at once.
            Assert.False(Songs.Playing("OutGame_BG"));
            Assert.True(SGT.Data.Load_UseAutoRotationLock());
            // Locking the rotation turns landscape autorotation off, and releasing the lock turns
            // it back on.
            Assert.False(Screen.autorotateToLandscapeLeft);
            Player.Set(s.m_toggleAutoRotationLock.gameObject, "false");
            Assert.True(Screen.autorotateToLandscapeLeft);
            Player.Set(s.m_toggleOutGameBGA.gameObject, "true");
            // Turning the outgame video back on starts OutGame_BG again, which may take a few
            // frames.
            Assert.True(run.RunUntil(() => Songs.Playing("OutGame_BG")));
        }
    }

    [Fact]
    public void ClearingTheCacheAsksFirst()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            s.OnUIEventClearCache();
            // The clear asks for confirmation first; only after OK does the second message appear.
            Assert.True(MenuRun.Shows("OutGame_4000049"));
            MenuRun.Popups.m_cTsUIOutGamePopupManager_OkCancel.OnUIEventOK();
            Assert.True(run.RunUntil(() => MenuRun.Shows("OutGame_4000050")));
        }
    }

    [Fact]
    public void RestoringPurchasesWithoutHistorySaysSo()
    {
        // Is_purchased 0 makes the restore report that there is no purchase history.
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
            // With the network off, the restore stops at the network message before any server
            // call.
            Player.Network(false);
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
            // Help signs in before it opens the customer centre, which shows as an OpenURL line in
            // the run output.
            Assert.True(run.RunUntil(() => run.Output.Contains("OpenURL: https://shcc.qiyukf.com/client")));

            GameObject go = s.m_goHelp.transform.Find("Email").gameObject;
            // The last world position is set to the mail object before OnClick is sent, as a real
            // tap would leave it.
            UICamera.lastWorldPosition = go.transform.position;
            go.SendMessage("OnClick");
            // The mail link opens a mailto URL with a subject.
            Assert.Contains("OpenURL: mailto:help@example.com?subject=", run.Output);
        }
    }

    [Fact]
    public void TheUserCentreIsNotOfferedWhenTheSdkHasNone()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            // The user centre object stays hidden when the SDK offers none.
            Assert.False(Open(run).m_goUserCenter.activeSelf);
        }
    }

    [Fact]
    public void LoggingOutAsksFirstThenWipesTheSavedDataAndGoesBackToTheSplash()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            TsUIOutGameSettingManager s = Open(run);
            // A sync value is saved first, so the later check can show that logging out wiped the
            // saved data.
            Player.Set(s.m_sliderDefaultSync.gameObject, "0.7");
            s.OnUIEventLogout_ZenvaLor();
            Assert.True(MenuRun.Shows("ZenvaLor_13000205"));
            MenuRun.Popups.m_cTsUIOutGamePopupManager_OkCancel.OnUIEventOK();
            Assert.True(run.RunUntil(() => run.InScene(eScene.Splash)));
            Assert.NotEqual(0.7f, SGT.Data.Load_SyncDefault());
            // An empty SNS id shows the saved account link is gone.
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
            // The delete confirms and logs out without any user.userDel call.
            Assert.DoesNotContain("user.userDel", run.Calls());
        }
    }

    [Fact]
    public void LoggingInAgainRestartsFromTheSplash()
    {
        using (GameRun run = new GameRun().SignInAnswers(registered: true))
        {
            Open(run).OnUIEventLoginGooglePlay();
            // The output line records the move from OutGame to Splash, and the sign-in answers
            // then bring the game back to OutGame.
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
            // A code of spaces is not sent. Only the non-blank code reaches user.useCoupon, and
            // the popup closes after its answer.
            Player.Set(coupon.m_inputCoupon.gameObject, "  ");
            coupon.OnUIEventUseCoupon();
            Player.Set(coupon.m_inputCoupon.gameObject, "SPRING24");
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
            // Close hides the settings panel.
            Assert.True(run.RunUntil(() => !SGT.UIOutGame.IsActivePanel(ePanelOutGame.Settings)));
        }
    }

    /// <summary>A downloaded song with a music video: its files on the file server, and on the device unless left out.</summary>
    static string Song(GameRun run, int index, bool videoOnDevice = true, int version = 0)
    {
        // Inserts the music row with i_UseMovie 1, CDN path song{index} and the given version,
        // plus an English title Song {index}. A version of 2 makes the edit list offer an update,
        // as ASongIsDeletedAfterConfirmationAndAnOldOneUpdated shows.
        run.Rows("Music", string.Format("INSERT INTO Music (i_MusicIndex, i_UseMovie, i_PurchaseLinkType, i_MusicLoadType, s_CDNPath, i_MusicVersion) VALUES ({0}, 1, 1, 1, 'song{0}', {1});", index, version));
        run.Rows("MusicInfo", string.Format("INSERT INTO EN (i_MusicIndex, s_MusicTitle) VALUES ({0}, 'Song {0}');", index));
        // For index 7 the device folder is persistent/AssetBundles/music/song7 under the run
        // folder.
        string folder = Path.Combine(run.Folder, "persistent", "AssetBundles", "music", "song" + index);
        Directory.CreateDirectory(folder);
        // For index 7 the five files are song7.ab, _pre_song7.ab, _img_song7.ab, _wideimg_song7.ab
        // and _bga_song7.mp4. Each is put on the file server, and the video is put on the device
        // only when videoOnDevice is true.
        foreach (string file in new[] { "", "_pre_", "_img_", "_wideimg_", "_bga_" })
        {
            string name = file + "song" + index + (file == "_bga_" ? ".mp4" : ".ab");
            run.CdnFile("AssetBundles/Windows/music/song" + index + "/" + name, new byte[100]);
            if (file != "_bga_" || videoOnDevice) File.WriteAllBytes(Path.Combine(folder, name), new byte[100]);
        }
        // Returns the device video path even when the file was left out, so a test can wait for it
        // to appear.
        return Path.Combine(folder, "_bga_song" + index + ".mp4");
    }

    static T Row<T>(string title) where T : Component
    {
        // Picks the first active component of type T whose labels contain the bold title. First
        // throws when nothing matches, so callers must wait until the list is shown.
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().First(r => r.gameObject.activeInHierarchy
            && r.GetComponentsInChildren<UILabel>().Any(l => l.text == "[b]" + title + "[/b]"));
    }

    /// <summary>Opens Edit My Songs.</summary>
    static TsUIOutGameEditBGAManager EditMySongs(GameRun run)
    {
        TsUIOutGameSettingManager settings = Open(run);
        // The edit manager is taken from the out-game UI before the panel opens.
        TsUIOutGameEditBGAManager videos = SGT.UIOutGame.m_cTsUIOutGameEditMySongsManager.m_cTsUIOutGameEditBGAManager;
        settings.OnUIEventEditMySongs();
        // Waits for Song 7 and for more than one video row, so callers must register song 7 and at
        // least one other song.
        Assert.True(run.RunUntil(() => MenuRun.Shows("Song 7") && Object.FindObjectsOfType(typeof(TsUIEditBGAItemController)).Length > 1));
        return videos;
    }

    [Fact]
    public void MusicVideosAreSelectedDeletedAndDownloaded()
    {
        GameRun run = new GameRun().SignInAnswers(registered: true);
        string video7 = Song(run, 7), video8 = Song(run, 8, videoOnDevice: false);
        using (run)
        {
            TsUIOutGameEditBGAManager videos = EditMySongs(run);
            // Song 7, whose video is on the device, offers deletion, and Song 8, whose video is
            // missing, offers a download.
            Assert.True(Row<TsUIEditBGAItemController>("Song 7").m_goDeleteBGA.activeSelf);
            Assert.True(Row<TsUIEditBGAItemController>("Song 8").m_goDownloadBGA.activeSelf);

            // Select all also selects Song 8, whose video is absent.
            videos.OnUIEventSelectAll(true);
            Assert.True(Row<TsUIEditBGAItemController>("Song 8").m_toggleSelect.value);
            videos.OnUIEventDeleteBGA();
            MenuRun.Popups.m_cTsUIOutGamePopupManager_EditMysongs_Confirm.OnUIEventOK();
            Assert.True(run.RunUntil(() => !File.Exists(video7)));
            // After the delete, the row of Song 7 switches to offering a download.
            Assert.True(run.RunUntil(() => Row<TsUIEditBGAItemController>("Song 7").m_goDownloadBGA.activeSelf));

            // Only Song 8 is selected for download, so the video of Song 7 stays absent.
            Row<TsUIEditBGAItemController>("Song 8").OnUIEventSelect(true);
            videos.OnUIEventDownloadBGA();
            MenuRun.Popups.m_cTsUIOutGamePopupManager_OkCancel_Big.OnUIEventOK();
            Assert.True(run.RunUntil(() => File.Exists(video8)));
            Assert.False(File.Exists(video7));
            // Waits for the download-all popup to be hidden before starting the download of all
            // videos, which brings back the video of Song 7.
            Assert.True(run.RunUntil(() => !MenuRun.Popups.m_cTsUIOutGamePopupManager_StoreMusic_DownloadAll_BGA.gameObject.activeSelf));
            videos.OnUIEventDownloadAllBGA();
            Assert.True(run.RunUntil(() => File.Exists(video7)));
        }
    }

    [Fact]
    public void ASongIsDeletedAfterConfirmationAndAnOldOneUpdated()
    {
        GameRun run = new GameRun().SignInAnswers(registered: true);
        Song(run, 7);
        Song(run, 8, version: 2);
        using (run)
        {
            EditMySongs(run);
            // Song 7 is at version 0 and Song 8 at version 2; only Song 8 offers an update, and
            // its update opens the download popup.
            Assert.False(Row<TsUIEditMusicItemController>("Song 7").m_goButton_Update.activeSelf);
            Row<TsUIEditMusicItemController>("Song 8").OnUIEventUpdate();
            Assert.True(MenuRun.Popups.m_cTsUIOutGamePopupManager_StoreMusic_Download.gameObject.activeSelf);
            Row<TsUIEditMusicItemController>("Song 7").OnUIEventDelete();
            // The delete confirmation names the song.
            Assert.True(MenuRun.Shows("Song 7"));
            MenuRun.Popups.m_cTsUIOutGamePopupManager_CancelDelete.OnUIEventOK();
            // After OK, the song folder, its music-file entry and its row are all gone.
            Assert.False(Directory.Exists(Path.Combine(run.Folder, "persistent", "AssetBundles", "music", "song7")));
            Assert.False(SGT.Table.GetTable<MusicTable>().HasMusicFile(7));
            Assert.DoesNotContain(Object.FindObjectsOfType(typeof(TsUIEditMusicItemController)).Cast<TsUIEditMusicItemController>(), r => r.gameObject.activeInHierarchy && r.m_labelTitle.text.Contains("Song 7"));
        }
    }
}
