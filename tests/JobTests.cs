// One test a job, through the scene as Main builds it, then the error paths the jobs rest on.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MQTTnet;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    [Fact]
    public void SettingsAreWrittenWithDefaultsAndReadBack()
    {
        using (Wall w = new Wall(false))
        {
            Assert.Equal("tcp://203.0.113.10:1883", LocalSetting.Default.MqttServer);
            // Reading the defaults is expected to write localSetting.xml into the new data path.
            Assert.True(File.Exists(w.DataPath + "/localSetting.xml"));
            LocalSetting.Default.DragRange_One = 25;
            LocalSetting.Default.Save();
            // Dropping the cached instance makes the next read load from disk. The 25 therefore
            // proves that Save wrote the value to the file.
            Wall.ForgetSettings();
            Assert.Equal(25, LocalSetting.Default.DragRange_One);
        }
    }

    [Fact]
    public void DataOverMqttBuildsBothModes()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            GroupCtrl g = w.Ctrl;
            Assert.False(g.Loading_Obj.activeSelf);
            Assert.Equal("自然科學", g.MainTitle_One.text);
            Assert.Equal("自然科學", g.MainTitle_Three.text);
            Assert.Equal(new[] { "動物", "植物", "天文" }, g.MainButton_One.Select(b => b.GetComponentInChildren<Text>().text));
            // The JSON gives the three categories 3, 2 and 1 videos, so every three-person group
            // below should hold 3 + 2 + 1 = 6 videos.
            Assert.Equal(new[] { 3, 2, 1 }, g._MoviePos_One_Ctrl.Select(m => m.Video_One.Count));
            Transform thumb = g._MoviePos_One_Ctrl[0].Video_One[1];
            // The second video of the first category (index 1). Its thumbnail text puts each
            // character of the title on its own line, and the "_02" suffix stays on one line.
            Assert.Equal("\r\n長\r\n頸\r\n鹿\r\n_02", thumb.GetChild(1).GetChild(1).GetComponent<Text>().text);
            Assert.Equal("MovieImage_LeftImage_1", thumb.GetChild(1).GetComponent<Image>().sprite.name);
            // 16 is the width of the decoded thumbnail image, not the 8 that the stub WWW gives
            // for data that is not an image.
            Assert.Equal(16, thumb.GetChild(0).GetComponent<Image>().sprite.texture.width);
            for (int p = 0; p < 3; p++)
            {
                Assert.Equal(3, g.mainButtonGroup[p]._button.Count);
                Assert.Equal(6, g.video_Class[p]._Video.Count);
            }

            // A long title with several digits, and thumbnails that cannot be had, still end the load
            string json = Wall.Json.Replace("月亮_01", "第123集海洋生物大探索篇").Replace("種子_01", "第2024屆植物博覽會之種");
            w.Send("braranor/wall/class/open", json.Replace("thumb_red", "thumb_none"));
            // Send returns before the scene handles the message. Waiting only for JsonLoading to
            // be false would pass at once on the state left by the first load, so the test first
            // waits for loading to begin.
            Wall.Until(() => g.JsonLoading);
            Wall.Until(() => !g.JsonLoading);
            Assert.False(g.Loading_Obj.activeSelf);
            // The expected wrap keeps the digit run 123 on one line with the character before it,
            // and puts every other character on a line of its own.
            string wrapped = "\r\n第123\r\n集\r\n海\r\n洋\r\n生\r\n物\r\n大\r\n探\r\n索\r\n篇";
            // Category 2, video 0 held the title 月亮_01. In three-person mode the same video is the
            // last of the six, at index 5.
            Assert.Equal(wrapped, g._MoviePos_One_Ctrl[2].Video_One[0].GetChild(1).GetChild(1).GetComponent<Text>().text);
            Assert.Equal(wrapped, g.video_Class[0]._Video[5].transform.GetChild(1).GetChild(1).GetComponent<Text>().text);
        }
    }

    [Fact]
    public void ModeMessagesSwitchLayout()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            w.Send("braranor/wall/class/control", "{\"mode\":1}");
            Wall.Until(() => w.Ctrl.ThreeMod_Obj.activeSelf);
            Assert.False(w.Ctrl.OneMod_Obj.activeSelf);
            w.Send("braranor/wall/class/control", "{\"mode\":0}");
            Wall.Until(() => w.Ctrl.OneMod_Obj.activeSelf);
            Assert.False(w.Ctrl.ThreeMod_Obj.activeSelf);
        }
    }

    [Fact]
    public void OtherModeIsIgnored()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            w.Send("braranor/wall/class/control", "{\"mode\":1}");
            Wall.Until(() => w.Ctrl.ThreeMod_Obj.activeSelf);
            w.Send("braranor/wall/class/control", "{\"mode\":2}");
            // Waiting until MqttHelper holds mode 2 shows the message has been handled. The layout
            // must still be the three-person one afterwards, with IsOnMod false.
            Wall.Until(() => MqttHelper.instance.modeInfo.mode == 2);
            Assert.True(w.Ctrl.ThreeMod_Obj.activeSelf);
            Assert.False(w.Ctrl.IsOnMod);
        }
    }

    [Fact]
    public void KeysSwitchModesAndReload()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            // Do runs a frame after each key, so the layout change can be checked at once.
            Wall.Do("Alpha2");
            Assert.True(w.Ctrl.ThreeMod_Obj.activeSelf);
            Wall.Do("Alpha1");
            Assert.True(w.Ctrl.OneMod_Obj.activeSelf);
            Wall.Do("Alpha3");
            // Alpha3 starts a reload. JsonLoading is set by the same frame, and two frames later
            // the old buttons have been cleared.
            Assert.True(w.Ctrl.JsonLoading);
            Wall.Frames(2);
            Assert.Empty(w.Ctrl.MainButton_One);
            Wall.Until(() => !w.Ctrl.JsonLoading);
            Assert.Equal(3, w.Ctrl.MainButton_One.Count);
            Assert.Equal(6, w.Ctrl.video_Class[2]._Video.Count);
            // After the reload the counts are 3 and 6 again, not 6 and 12, and
            // MainMovieGroup_Trans holds 3 children. So the old items were removed and not built
            // on top of.
            Assert.Equal(3, w.Ctrl.MainMovieGroup_Trans.childCount);
        }
    }

    [Fact]
    public void KeyWhileLoadingIsIgnored()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            Wall.Do("Alpha3");
            Wall.Do("Alpha2");
            // Alpha2 pressed while a reload is running is expected to be dropped. The single
            // layout is still shown once loading ends.
            Assert.True(w.Ctrl.IsOnMod);
            Wall.Until(() => !w.Ctrl.JsonLoading);
            Assert.True(w.Ctrl.OneMod_Obj.activeSelf);
            Assert.False(w.Ctrl.ThreeMod_Obj.activeSelf);
        }
    }

    [Fact]
    public void CategoryButtonsShowTheirGroup()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            GroupCtrl g = w.Ctrl;
            // "#1" picks the second sibling with that name (see Wall.N), that is, the second
            // category button.
            Wall.Do("click " + Wall.One + "MainButtonGroup/MainButton(Clone)#1");
            Assert.Equal("TextImage_Click", g.MainButton_One[1].GetComponent<Image>().sprite.name);
            Assert.Equal("TextImage_Idel", g.MainButton_One[0].GetComponent<Image>().sprite.name);
            Assert.True(g._MoviePos_One_Ctrl[1].MainButton_One.activeSelf);
            Assert.False(g._MoviePos_One_Ctrl[0].MainButton_One.activeSelf);
            // Category 1 has two videos in the JSON, so the horizontal snap is given two slots.
            Assert.Equal(2, g.SR_Snap_X.grp_btn.Length);

            Wall.Do("Alpha2");
            // In three-person mode each group picks its category on its own. Choosing category 1
            // in group 2 must leave group 0 on category 0.
            Wall.Do("click " + Wall.Three(2) + "MainButtonGroup/MainButton(Clone)#1");
            Assert.Equal(g.TxtColor_Click, g.mainButtonGroup[2]._button[1].GetComponentInChildren<Text>().color);
            Assert.True(g.moviePos[2].Group_pos[1].gameObject.activeSelf);
            Assert.False(g.moviePos[2].Group_pos[0].gameObject.activeSelf);
            // The test expects a height of 1160 for this group's movie list.
            Assert.Equal(1160, g.MovieGroup[2].sizeDelta.y);
            Assert.Same(g.moviePos[2].Group_pos[1], g.SR_Snap[2].panel);
            Assert.False(g.moviePos[0].Group_pos[1].gameObject.activeSelf);
        }
    }

    [Fact]
    public void ThumbnailOpensPlayerPage()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            GroupCtrl g = w.Ctrl;
            // This clicks the first thumbnail of the first category. The player title is the plain
            // name, not the wrapped thumbnail text.
            Wall.Do("click " + Wall.ThumbOne(0, 0));
            Assert.True(g.PlayPage.activeSelf);
            Assert.Equal("海豚01", g.MovieTitle_One.text);
            Assert.Equal("PlayerPageBGImage_One_0", g.PlayPage.GetComponent<Image>().sprite.name);
            Assert.True(g.Play_Btn.activeSelf && g.Voice_Btn.activeSelf && g.SliderBar_Obj.activeSelf);
            Assert.EndsWith("landscape.mp4", g.mainMovie._mediaPlayer.m_VideoPath);
            Assert.Equal(710, g.Play_Btn.GetComponent<RectTransform>().sizeDelta.y);
            // The play button is expected to be 710 high with a 16:9 width: 710 × 16 / 9 ≈ 1262.2,
            // which is why the range runs from 1262 to 1263.
            Assert.InRange(g.Play_Btn.GetComponent<RectTransform>().sizeDelta.x, 1262, 1263);
        }
    }

    [Fact]
    public void PortraitVideoTakesTheOtherSizing()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            Wall.Do("Alpha2");
            // Group 1, category 0, second video. Its portrait media gives a 900 × 1600 box to both
            // the play button and the pause button.
            Wall.Do("click " + Wall.ThumbThree(1, 0, 1));
            Assert.Equal("長頸鹿02", w.Ctrl.groupInfo[1].PlayMovieName.text);
            Assert.Equal(new Vector2(900, 1600), w.Ctrl.groupInfo[1].Player_Btn.GetComponent<RectTransform>().sizeDelta);
            Assert.Equal(new Vector2(900, 1600), w.Ctrl.PauseVideo_Btn[1].GetComponent<RectTransform>().sizeDelta);
        }
    }

    [Fact]
    public void MediaThatIsNotVideoHidesControls()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            // This clicks the third item of the first category, which the test takes to be media
            // that is not a video.
            Wall.Do("click " + Wall.ThumbOne(0, 2));
            GroupCtrl g = w.Ctrl;
            Assert.True(g.PlayPage.activeSelf);
            Assert.False(g.Play_Btn.activeSelf || g.Pause_Btn.activeSelf || g.sPlay_Btn.activeSelf || g.Voice_Btn.activeSelf || g.SliderBar_Obj.activeSelf);
        }
    }

    [Fact]
    public void PlayAndPause()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            GroupInfo info = w.Ctrl.groupInfo[0];
            Wall.Do("Alpha2");
            Wall.Do("click " + Wall.ThumbThree(0, 0, 0));
            Wall.Do("click " + Wall.Three(0) + "PlayPage/Player_Btn");
            Assert.False(info.Player_Btn.activeSelf);
            Assert.True(w.Ctrl.PauseVideo_Btn[0].activeSelf);
            // 15 frames of 1/30 s each make 0.5 s, so the player clock is expected to be near 500
            // ms.
            Wall.Frames(15);
            float time = info.mainPlayer._mediaPlayer.Control.GetCurrentTimeMs();
            Assert.InRange(time, 400, 600);
            Wall.Do("click " + Wall.Three(0) + "PlayPage/PauseVideo_Btn");
            Assert.True(info.Player_Btn.activeSelf);
            Assert.False(w.Ctrl.PauseVideo_Btn[0].activeSelf);
            float paused = info.mainPlayer._mediaPlayer.Control.GetCurrentTimeMs();
            // Once paused, 15 more frames must leave the clock exactly where it stopped.
            Wall.Frames(15);
            Assert.Equal(paused, info.mainPlayer._mediaPlayer.Control.GetCurrentTimeMs());
        }
    }

    [Fact]
    public void MuteTogglesVolumeAndSprite()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            Wall.Do("click " + Wall.ThumbOne(0, 0));
            Wall.Do("click " + Wall.One + "PlayPage/Voice_Btn");
            Assert.Same(w.Ctrl.VoiceOff, w.Ctrl.Vioce_Btn_One.sprite);
            Assert.Contains("volume=0", w.Ctrl.mainMovie._mediaPlayer.Shown());
            Wall.Do("click " + Wall.One + "PlayPage/Voice_Btn");
            Assert.Same(w.Ctrl.VoiceOn, w.Ctrl.Vioce_Btn_One.sprite);
            Assert.Contains("volume=1", w.Ctrl.mainMovie._mediaPlayer.Shown());
        }
    }

    [Fact]
    public void CloseStopsRewindsAndRestores()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            GroupCtrl g = w.Ctrl;
            Wall.Do("Alpha2");
            Wall.Do("click " + Wall.ThumbThree(2, 0, 0));
            // The sequence is: start playback, mute, let 10 frames run, then close.
            Wall.Do("click " + Wall.Three(2) + "PlayPage/sPlayer_Btn");
            Wall.Do("click " + Wall.Three(2) + "PlayPage/Voice_Btn");
            Wall.Frames(10);
            Wall.Do("click " + Wall.Three(2) + "PlayPage/Close_Btn");
            MediaPlayer player = g.groupInfo[2].mainPlayer._mediaPlayer;
            Assert.False(g.groupInfo[2].PlayPage.activeSelf);
            Assert.Same(g.VoiceOn, g.Vioce_Three[2].sprite);
            // Closing is expected to pause the player, rewind it to 0 ms, turn the volume back on
            // and restore the voice sprite.
            Assert.Contains("paused time=0ms volume=1", player.Shown());
            Wall.Frames(10);
            // The clock is still 0 after 10 more frames, so the player was not left running.
            Assert.Equal(0, player.Control.GetCurrentTimeMs());
        }
    }

    [Fact]
    public void DragSettlesOnNearestThumbnail()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            RectTransform panel = w.Ctrl._MoviePos_One_Ctrl[0].MainButton_One.GetComponent<RectTransform>();
            // The drag moves the panel 600 to the left. The panel is expected to move on x only,
            // so the 40 on y is dropped.
            Host.Command("drag " + Wall.ThumbOne(0, 1) + " -600 40");
            Assert.Equal(new Vector2(-600, 0), panel.anchoredPosition);
            Wall.Frames(60);
            // Thumbnails sit 910 apart. From −600 the slot at −910 is 310 away and the slot at 0
            // is 600 away, so the panel settles on −910.
            Assert.InRange(panel.anchoredPosition.x, -911, -909);
            Assert.Equal(0, panel.anchoredPosition.y);
        }
    }

    [Fact]
    public void MovieBarFollowsPlayer()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            Wall.Do("click " + Wall.ThumbOne(0, 1));
            Wall.Do("click " + Wall.One + "PlayPage/Play_Btn");
            Assert.True(w.Ctrl.Pause_Btn_Video.activeSelf);
            // 30 frames are one second of playback. The test expects the bar to be near its middle
            // by then.
            Wall.Frames(30);
            Assert.InRange(w.Ctrl.SliderBar_Obj.GetComponent<Slider>().value, 0.45f, 0.6f);
        }
    }

    [Fact]
    public void TitleBackgroundFollowsTitle()
    {
        using (Wall w = new Wall())
        {
            w.Load();
            RectTransform bg = M_MainTitle_Ctrl.instance.GetComponent<RectTransform>();
            float width = bg.sizeDelta.x;
            Assert.Equal(w.Ctrl.MainTitle_One.preferredWidth + 120, width);
            w.Ctrl.MainTitle_One.text = "自然科學與生活";
            M_MainTitle_Ctrl.instance.CtrlTitleBG();
            // The three added characters should widen the background by three font sizes, while
            // its height stays at 120.
            Assert.Equal(width + 3 * w.Ctrl.MainTitle_One.fontSize, bg.sizeDelta.x);
            Assert.Equal(120, bg.sizeDelta.y);
        }
    }

    [Fact]
    public void WebServiceBuildsWallFromStreamingAssets()
    {
        using (Wall w = new Wall())
        using (HttpListener web = new HttpListener())
        {
            web.Prefixes.Add("http://127.0.0.1:" + w.WebPort + "/");
            web.Start();
            // The listener answers on WebPort, the port that Wall wrote into WebServiceUrl.
            // GetContextAsync catches the one request that GetPlayerInfo sends.
            Task<HttpListenerContext> asked = web.GetContextAsync();
            Wall.Do("send Canvas/Manager GetPlayerInfo");
            asked.Wait(5000);
            Assert.Equal("/dice/newstart", asked.Result.Request.Url.AbsolutePath);
            // The response is closed with no body, yet the wall is still expected to build from
            // the Video_Info.json that Wall wrote into StreamingAssets.
            asked.Result.Response.Close();
            Wall.Until(() => w.Ctrl.FirstLoad && !w.Ctrl.JsonLoading);
            Assert.Equal(3, w.Ctrl.MainButton_One.Count);
            // The web service and MQTT paths are expected to share one class-data object.
            Assert.Same(WebServiceManager.instance.classData, MqttHelper.instance.classData);
        }
    }

    [Fact]
    public void WebServiceWithNothingListeningLogsAndBuildsNothing()
    {
        using (Wall w = new Wall())
        {
            TextWriter error = Console.Error;
            StringWriter log = new StringWriter();
            // Console.Error is swapped for a StringWriter so the logged error can be read. It is
            // put back in finally so later tests do not write into this writer.
            Console.SetError(log);
            try
            {
                Wall.Do("send Canvas/Manager GetPlayerInfo");
                Wall.Until(() => log.ToString().Contains("Request Finished with Error"));
                // The 60 extra frames give a late load time to start. Nothing may load after the
                // request failure.
                Wall.Frames(60);
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.False(w.Ctrl.JsonLoading || w.Ctrl.FirstLoad);
            Assert.Empty(w.Ctrl.MainButton_One);
        }
    }

    [Fact]
    public void PublishReachesSubscriber()
    {
        using (Wall w = new Wall())
        {
            string got = null;
            // The test's own client subscribes to the topic. Only a message that went through the
            // broker can set got.
            w.Client().ApplicationMessageReceivedAsync += e =>
            {
                got = e.ApplicationMessage.Topic + " " + e.ApplicationMessage.ConvertPayloadToString();
                return Task.CompletedTask;
            };
            w.Client().SubscribeAsync(new MqttClientSubscribeOptionsBuilder().WithTopicFilter("braranor/wall/test").Build()).Wait();
            MqttHelper.instance.Publish("braranor/wall/test", "hello");
            Wall.Until(() => got != null);
            Assert.Equal("braranor/wall/test hello", got);
        }
    }

    [Fact]
    public void QuitDisconnects()
    {
        using (Wall w = new Wall())
        {
            // Client() has not been called, so the single client here is the scene's own
            // connection.
            Assert.Single(w.Broker.GetClientsAsync().Result);
            Host.Quit();
            // Host.Quit is expected to disconnect the scene, which the broker sees as its client
            // count dropping to 0.
            Wall.Until(() => w.Broker.GetClientsAsync().Result.Count == 0);
        }
    }
}
