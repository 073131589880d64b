// The start, as the Unity host would load the scene: builds in code just the objects that the scripts'
// inspector fields and look-ups need (no scene or prefab file), then runs the frames on standard input.
// Sprites are blank placeholders with names.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// Main points Application.dataPath at the first argument, or "Assets" without one, has Scene.Build
/// assemble the object tree and wire it into one GroupCtrl, then lets Host.Run step frames over
/// standard input until it ends. Build must finish first: components under the Canvas awake inside
/// AddComponent, but Start and Update only come with Run's frames, when every field set here is in
/// place. Host.Prefab objects stay out of the scene and never wake; only their Instantiate copies
/// can.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Application.dataPath = args.Length > 0 ? args[0] : "Assets";
        Scene.Build();
        Host.Run(System.Console.In);
    }
}

public static class Scene
{
    /// <summary>
    /// The object starts as a root and is then moved under parent; a null parent leaves it a root.
    /// </summary>
    static GameObject Obj(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        return g;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    //按鈕與 Inspector 上的 OnClick 設定
    static GameObject Btn(string name, Transform parent, System.Action click)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Image>();
        g.AddComponent<Button>().onClick.AddListener(click);
        return g;
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static Sprite[] Blanks(string name)
    {
        // Always three entries with suffixes _0 to _2, e.g. Blanks("PlayerPageBGImage") gives
        // PlayerPageBGImage_0, _1 and _2, so only indexes 0 to 2 exist.
        return new Sprite[] { Blank(name + "_0"), Blank(name + "_1"), Blank(name + "_2") };
    }

    //影片縮圖: child 0 縮圖按鈕, child 1 左側色塊與兩行標題
    static GameObject Thumbnail(string name)
    {
        // Built as a prefab, so nothing on it awakes; its Instantiate copies get the same children
        // in the same order.
        GameObject g = Host.Prefab(name);
        g.AddComponent<ImageInfo>();
        GameObject image = Obj("Image", g.transform);
        image.AddComponent<Image>();
        image.AddComponent<Button>();
        GameObject info = Obj("Info", g.transform);
        info.AddComponent<Image>();
        // SubTitle is added before Title, so inside Info it is child 0 and Title is child 1.
        Add<Text>("SubTitle", info.transform);
        Add<Text>("Title", info.transform);
        return g;
    }

    static RectTransform Sized(GameObject g, float w, float h)
    {
        RectTransform rt = g.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(w, h);
        return rt;
    }

    public static GroupCtrl Build()
    {
        // Canvas and EventSystem are the only in-scene roots; every other scene object hangs under
        // Canvas, giving addresses such as Canvas/OneMod/PlayPage/Play_Btn.
        Transform canvas = new GameObject("Canvas").transform;
        new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject loading = Obj("Loading", canvas);
        GameObject one = Obj("OneMod", canvas);
        GameObject three = Obj("ThreeMod", canvas);
        GameObject manager = Obj("Manager", canvas);
        // Manager already sits under the in-scene Canvas, so any Awake on GroupCtrl, MqttHelper or
        // WebServiceManager runs inside these AddComponent calls, before a single field below is
        // assigned; Start, on the first frame, is the first message that sees them set.
        GroupCtrl g = manager.AddComponent<GroupCtrl>();
        manager.AddComponent<MqttHelper>();
        manager.AddComponent<WebServiceManager>();

        #region 共用物件
        g.IsOnMod = true;
        g.OneMod_Obj = one;
        g.ThreeMod_Obj = three;
        g.Loading_Obj = loading;
        g.WaitData = Add<Text>("WaitData", loading.transform);
        g.TxtColor_Click = new Color32(255, 255, 255, 255);
        g.TxtColor_Idel = new Color32(90, 90, 90, 255);
        g.TextImage_Click = Blank("TextImage_Click");
        g.TextImage_Idel = Blank("TextImage_Idel");
        g.VoiceOn = Blank("VoiceOn");
        g.VoiceOff = Blank("VoiceOff");
        g.MovieImage_LeftImage = Blanks("MovieImage_LeftImage");
        g.PlayerPageBGImage = Blanks("PlayerPageBGImage");
        g.PlayerPageBGImage_One = Blanks("PlayerPageBGImage_One");

        g.MainButton_Pre = Host.Prefab("MainButton");
        g.MainButton_Pre.AddComponent<Image>();
        g.MainButton_Pre.AddComponent<Button>();
        Add<Text>("Text", g.MainButton_Pre.transform);
        g.MovieGroup_Pre = Host.Prefab("MovieGroup");
        g.VideoImage_Pre = Thumbnail("MovieImage");
        g.VideoImage_Pre.AddComponent<ScrollBar_Ctrl>();
        g.VideoImage_Pre_One = Thumbnail("MovieImage_One");
        g.VideoImage_Pre_One.AddComponent<ScrollBar_Ctrl_One>();
        g.MediaPlayer_Pre = Host.Prefab("MediaPlayer");
        // Copies keep this tag, and tag look-ups skip the prefab itself, so only MediaPlayer
        // objects instantiated into the scene are found by it.
        g.MediaPlayer_Pre.tag = "AVPro Media";
        g.MediaPlayer_Pre.AddComponent<MediaPlayer>();
        #endregion

        #region 單人模式
        GameObject titleBG = Obj("MainTitleBG", one.transform);
        Sized(titleBG, 400, 120);
        // Its Awake runs here and sets M_MainTitle_Ctrl.instance; the 400 width is only a start,
        // as CtrlTitleBG replaces it with the title's preferred width plus 120.
        titleBG.AddComponent<M_MainTitle_Ctrl>();
        g.MainTitle_One = Add<Text>("MainTitle_One", titleBG.transform);
        g.MainTitle_One.fontSize = 60;
        g.MainButtonGroup_Trans = Obj("MainButtonGroup", one.transform).transform;
        GameObject scroll = Obj("ScrollRect", one.transform);
        g.scrollRect_One = scroll.AddComponent<ScrollRect>();
        g.scrollRect_One.vertical = false;
        g.SR_Snap_X = scroll.AddComponent<ScrollRect_X_Snap>();
        g.MovieGroup_Pos = Sized(Obj("MovieGroup_Pos", scroll.transform), 3437, 700);
        // Both fields hold the same 3437 by 700 transform, so a change made through one is seen
        // through the other.
        g.MainMovieGroup_Trans = g.MovieGroup_Pos;
        g._MoviePos_One_Ctrl = new List<MoviePos_One_Ctrl>();
        g.MainButton_One = new List<GameObject>();

        g.PlayPage = Obj("PlayPage", one.transform);
        g.PlayPage.AddComponent<Image>();
        g.mainMovie = Add<DisplayUGUI>("Movie", g.PlayPage.transform);
        g.MovieTitle_One = Add<Text>("MovieTitle_One", g.PlayPage.transform);
        g.Play_Btn = Btn("Play_Btn", g.PlayPage.transform, () => g.PlayerMovie(0));
        g.sPlay_Btn = Btn("sPlay_Btn", g.PlayPage.transform, () => g.PlayerMovie(0));
        g.Pause_Btn = Btn("Pause_Btn", g.PlayPage.transform, () => g.PauseMovie(0));
        g.Pause_Btn_Video = Btn("Pause_Btn_Video", g.PlayPage.transform, () => g.PauseMovie(0));
        g.Pause_Btn_Video.SetActive(false);
        g.Voice_Btn = Btn("Voice_Btn", g.PlayPage.transform, () => g.NoVoice(g.mainMovie));
        g.Vioce_Btn_One = g.Voice_Btn.GetComponent<Image>();
        g.Vioce_Btn_One.sprite = g.VoiceOn;
        g.SliderBar_Obj = Obj("SliderBar", g.PlayPage.transform);
        g.SliderBar_Obj.AddComponent<Slider>();
        // MoiveBar_Ctrl reads the Slider from its own object, so both must sit on SliderBar; with
        // no PlayingPlayer set it leaves the slider alone.
        g.movieBar_Ctrl_One = g.SliderBar_Obj.AddComponent<MoiveBar_Ctrl>();
        Btn("Close_Btn", g.PlayPage.transform, () => g.Exit_Btn(0));
        // Hidden only after its contents are built, so their Awake has already run; while hidden
        // none of them gets Start or Update, and the host's click line cannot address its buttons.
        g.PlayPage.SetActive(false);
        #endregion

        #region 三人模式
        // Each per-group array has exactly three slots, filled at index p in the loop below, and
        // each list gets one Add per pass, so index p means the same group everywhere.
        g.groupInfo = new GroupInfo[3];
        g.MovieGroup = new RectTransform[3];
        g.MainButtonGroup = new RectTransform[3];
        g.moviePos = new List<MoviePos>();
        g.movieVidoe = new List<MovieVidoe_class>();
        g.D_Info = new DataInfo();
        g._avproClass = new AVProClass[3];
        g.movieBar_Ctrl = new MoiveBar_Ctrl[3];
        g.AVProMediaGroup = new Transform[3];
        g.mainButtonGroup = new List<MainButtonGroup>();
        g.PauseVideo_Btn = new GameObject[3];
        g.UDValue = new int[3];
        g._scrollRest = new ScrollRect[3];
        g.video_Class = new List<Video_Class>();
        g.SR_Snap = new ScrollRect_Snap[3];
        g.Vioce_Three = new Image[3];
        g.Movie_Rect = new RectTransform[3];
        for (int p = 0; p < 3; p++)
        {
            // A fresh copy per pass: the lambdas capture variables, and p itself ends at 3, so
            // capturing it would hand 3 to every group's buttons.
            int n = p;
            // The three groups share the name Group and are addressed Canvas/ThreeMod/Group,
            // Group#1 and Group#2.
            Transform group = Obj("Group", three.transform).transform;
            g.MainButtonGroup[p] = Sized(Obj("MainButtonGroup", group), 550, 100);
            GameObject s = Obj("ScrollRect", group);
            g._scrollRest[p] = s.AddComponent<ScrollRect>();
            g._scrollRest[p].horizontal = false;
            g.SR_Snap[p] = s.AddComponent<ScrollRect_Snap>();
            g.MovieGroup[p] = Sized(Obj("MovieGroup", s.transform), 550, 890);
            g.AVProMediaGroup[p] = Obj("AVProMediaGroup", group).transform;

            GroupInfo info = new GroupInfo();
            info.PlayPage = Obj("PlayPage", group);
            info.PlayPage.AddComponent<Image>();
            info.mainPlayer = Add<DisplayUGUI>("Movie", info.PlayPage.transform);
            info.PlayMovieName = Add<Text>("PlayMovieName", info.PlayPage.transform);
            info.Player_Btn = Btn("Player_Btn", info.PlayPage.transform, () => { g.PlayerMovie(n); g.PlayerMovie_CtrlPauseBtn(n); });
            info.sPlayer_Btn = Btn("sPlayer_Btn", info.PlayPage.transform, () => { g.PlayerMovie(n); g.PlayerMovie_CtrlPauseBtn(n); });
            info.Pause_Btn = Btn("Pause_Btn", info.PlayPage.transform, () => { g.PauseMovie(n); g.PauseVideo_BtnEvent(n); });
            g.PauseVideo_Btn[p] = Btn("PauseVideo_Btn", info.PlayPage.transform, () => { g.PauseMovie(n); g.PauseVideo_BtnEvent(n); });
            g.PauseVideo_Btn[p].SetActive(false);
            // info is declared inside the loop, so each voice button hands over its own group's
            // mainPlayer.
            info.Voice_Btn = Btn("Voice_Btn", info.PlayPage.transform, () => g.NoVoice(info.mainPlayer));
            g.Vioce_Three[p] = info.Voice_Btn.GetComponent<Image>();
            g.Vioce_Three[p].sprite = g.VoiceOn;
            info.SilderBar_Obj = Obj("SliderBar", info.PlayPage.transform);
            info.SilderBar_Obj.AddComponent<Slider>();
            g.movieBar_Ctrl[p] = info.SilderBar_Obj.AddComponent<MoiveBar_Ctrl>();
            Btn("Close_Btn", info.PlayPage.transform, () => g.Exit_Btn(n));
            info.PlayPage.SetActive(false);
            g.groupInfo[p] = info;

            g.moviePos.Add(new MoviePos());
            g.movieVidoe.Add(new MovieVidoe_class());
            g._avproClass[p] = new AVProClass();
            g.mainButtonGroup.Add(new MainButtonGroup());
        }
        g.MainTitle_Three = Add<Text>("MainTitle_Three", three.transform);
        #endregion
        return g;
    }
}
