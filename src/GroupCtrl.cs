/*
 * Builds and drives a video-wall UI with two layouts: a one-mode horizontal row of thumbnails, and
 * a three-mode set of three vertical columns, each with its own group buttons, thumbnails, AVPro
 * players and play page. Startinitialization runs initialization, which destroys the previous
 * build, copies MqttHelper.instance.classData into D_Info and then runs LoadInfo to create every
 * button, group container, thumbnail and MediaPlayer. The object lists are indexed
 * [column][group][video] in the group order of D_Info.J_Info, and the one mode plays through the
 * players created for column 0. Button listeners call MainButtonEvent to switch groups and
 * ClickMovie to open a play page, and IsOnMod decides which layout each handler acts on.
 * JsonLoading stays true from the start of a rebuild until LoadInfo ends, which blocks a second
 * rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;
using UnityEngine.EventSystems;

public class GroupCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Start; MqttHelper and WebServiceManager reach this component through it, so it is
    /// null until this Start has run.
    /// </summary>
    public static GroupCtrl instance;
    /// <summary>
    /// True shows the one mode (OneMod_Obj), false the three mode; the click, play, pause and exit
    /// handlers all branch on it.
    /// </summary>
    public bool IsOnMod;
    // 共用物件
    [Header("共用物件")]
    public GameObject OneMod_Obj;
    public GameObject ThreeMod_Obj;
    public GameObject MediaPlayer_Pre;//動態Prefab 播放影片
    public GameObject UguiVideo_Pre;
    public GameObject VideoImage_Pre;
    public GameObject VideoImage_Pre_One;
    public GameObject MainButton_Pre;//動態Prefab 影片類別
    public GameObject MovieGroup_Pre;//Prefabs影片群組
    public GameObject Loading_Obj;

    public Font MainButton_Font;// 按鈕文字字型更換
    public Color32 TxtColor_Click;//點擊後字體顏色
    public Color32 TxtColor_Idel;//沒有點擊字體顏色


    public Sprite TextImage_Click;
    public Sprite TextImage_Idel;
    public Sprite[] MovieImage_LeftImage;
    public Sprite[] PlayerPageBGImage;
    public Sprite[] PlayerPageBGImage_One;
    /// <summary>
    /// True from the start of initialization until the end of LoadInfo; it blocks another rebuild
    /// here and blocks mode switches in MqttHelper.
    /// </summary>
    public bool JsonLoading;
    public Sprite VoiceOn;
    public Sprite VoiceOff;

    /// <summary>
    /// 檢查是否是第一次執行切換單\三人模式
    /// </summary>
    public bool FirstLoad;
    public Text WaitData;
    //單人模式物件
    [Header("單人模式")]
    public DisplayUGUI mainMovie;
    public GameObject PlayPage;
    public GameObject Play_Btn;
    public GameObject Pause_Btn;
    public GameObject sPlay_Btn;
    public GameObject Voice_Btn;
    public GameObject SliderBar_Obj;

    public RectTransform MovieGroup_Pos;
    /// <summary>
    /// One entry per data group, with the same index as D_Info.J_Info; each entry holds the group's
    /// container and its thumbnail rects in display order.
    /// </summary>
    public List<MoviePos_One_Ctrl> _MoviePos_One_Ctrl;
    public Transform MainButtonGroup_Trans;
    public Transform MainMovieGroup_Trans;
    public MoiveBar_Ctrl movieBar_Ctrl_One;
    /// <summary>
    /// One-mode group buttons, with the same index as _MoviePos_One_Ctrl and D_Info.J_Info.
    /// </summary>
    public List<GameObject> MainButton_One;
    public Text MovieTitle_One;
    public Text MainTitle_One;

    public int GroupNum_One;

    public int MaxGroupVideo;

    public Image Vioce_Btn_One;

    public ScrollRect_X_Snap SR_Snap_X;
    public ScrollRect scrollRect_One;


    //三人模式物件
    [Header("三人模式")]
    public GroupInfo[] groupInfo;
    public RectTransform[] MovieGroup;//動態影片群組
    public RectTransform[] MainButtonGroup;
    /// <summary>
    /// moviePos[p].Group_pos[k] is the container of group k in column p.
    /// </summary>
    public List<MoviePos> moviePos;
    /// <summary>
    /// Thumbnail rects per column and group; their count decides whether a column scrolls and
    /// snaps.
    /// </summary>
    public List<MovieVidoe_class> movieVidoe;
    public DataInfo D_Info;

    /// <summary>
    /// Players indexed [column][group][video], filled in LoadInfo; the one mode also plays through
    /// column 0.
    /// </summary>
    public AVProClass[] _avproClass;
    public MoiveBar_Ctrl[] movieBar_Ctrl;
    public Transform[] AVProMediaGroup;
    public List<MainButtonGroup> mainButtonGroup;
    public GameObject[] PauseVideo_Btn;

    /// <summary>
    /// Video count of the group shown in each column, refreshed on every group switch.
    /// </summary>
    public int[] UDValue;//影片數量的傳遞


    public ScrollRect[] _scrollRest;





    public List<Video_Class> video_Class;
    public RectTransform[] _gg;


    public ScrollRect_Snap[] SR_Snap;//控制組群的SCripts


    public Image[] Vioce_Three;

    public Text MainTitle_Three;

    /// <summary>
    /// Video count of the one-mode group currently shown.
    /// </summary>
    public int maxValue;
    public RectTransform[] Movie_Rect;
    public GameObject Pause_Btn_Video;

    void Start()
    {
        // The loading overlay stays up until LoadInfo hides it at the end of a rebuild.
        WaitData.text = "Waiting Data...";
        Loading_Obj.SetActive(true);
        instance = this;
    }
    public void Startinitialization()
    {
        // Snapping is switched off for all three columns and the one-mode row before the old
        // objects are destroyed. LoadInfo turns each one back on only when it has thumbnails to
        // snap between.
        SR_Snap[0].enabled = false;
        SR_Snap[1].enabled = false;
        SR_Snap[2].enabled = false;
        SR_Snap_X.enabled = false;
        StartCoroutine(initialization());
    }

    IEnumerator initialization()
    {
        // A call that arrives during a rebuild is ignored, because JsonLoading stays true until
        // LoadInfo completes.
        if (!JsonLoading)
        {
            WaitData.text = "Loading...";
            JsonLoading = true;
            // DestroyAll removes the previous build and empties every index list. Unity destroys
            // objects at the end of the frame, so the wait below lets them go before new ones are
            // created.
            DestroyAll();

            yield return new WaitForEndOfFrame();
            MqttHelper mqtt = MqttHelper.instance;
            int ArrayNum = 0;
            D_Info = new DataInfo();
            // D_Info is rebuilt from scratch with one JsonInfo per data group, in the order of
            // classData.Datas; all later group indexing relies on that order.
            D_Info.J_Info = new JsonInfo[mqtt.classData.Datas.Count];


            //準備好產生的物件資料

            for (int i = 0; i < 3; i++)//產生三個播放器群組
            {
                for (int k = 0; k < mqtt.classData.Datas.Count; k++)
                {
                    // Each column gets one empty AvProGroup per data group, so
                    // _avproClass[p].avproGroup[k] exists before LoadInfo adds group k's players
                    // to it.
                    _avproClass[i].avproGroup.Add(new AvProGroup());
                }
            }

            yield return new WaitForSeconds(0.1f);

            for (int j = 0; j < mqtt.classData.Datas.Count; j++) {
                if (D_Info.J_Info[j] == null)
                {
                    D_Info.J_Info[j] = new JsonInfo();
                }

                // Each media entry's title, thumbnail path and url are copied into a Movie_Class
                // in media order, so title j, thumbnail j and player j line up later.
                ArrayNum = mqtt.classData.Datas[j].medias.Count;
                D_Info.J_Info[j].Main = mqtt.classData.Datas[j].Main;

                for (int k = 0; k < ArrayNum; k++)
                {
                    D_Info.J_Info[j].M_Class.Add(new Movie_Class());
                    D_Info.J_Info[j].M_Class[k].title = mqtt.classData.Datas[j].medias[k].title;
                    D_Info.J_Info[j].M_Class[k].ImagePath = mqtt.classData.Datas[j].medias[k].thumbnail;
                    D_Info.J_Info[j].M_Class[k].urlPath = mqtt.classData.Datas[j].medias[k].url;
                }
            }



            D_Info.Title = mqtt.classData.Title;

            yield return new WaitForSeconds(1);
            // From here on the UI is built only from D_Info.
            StartCoroutine(LoadInfo());
        }
    }

    IEnumerator LoadInfo()
    {
        // Builds the one-mode row for every group, then three copies of the column layout, then
        // the snap and player wiring. Thumbnails download one after another, each yielding until
        // its download ends, so the loading overlay stays up for the whole sequence.
        MainTitle_One.text = D_Info.Title;
        MainTitle_Three.text = D_Info.Title;
        for (int i = 0; i < D_Info.J_Info.Length; i++) {
            #region 第一模式
            // _MoviePos_One_Ctrl, MainButton_One and D_Info.J_Info grow in step, so index i is the
            // same group in all three.
            _MoviePos_One_Ctrl.Add(new MoviePos_One_Ctrl());
            GameObject MainButton = Instantiate(MainButton_Pre, MainButtonGroup_Trans); //產生按鈕
            GameObject M = Instantiate(MovieGroup_Pre, MainMovieGroup_Trans);
            M.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            MainButton_One.Add(MainButton);
            MainButton.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(195, 60);
            // Button 0 gets the selected look on every pass, which makes the first group the
            // default selection.
            MainButton_One[0].GetComponent<Image>().sprite = TextImage_Click;
            MainButton_One[0].GetComponentInChildren<Text>().color = TxtColor_Click;
            MainButton.GetComponentInChildren<Text>().text = D_Info.J_Info[i].Main;

            // The group container, not the button, is stored here; it starts hidden, and
            // OneModCheck shows one container at a time.
            _MoviePos_One_Ctrl[i].MainButton_One = M;
            M.gameObject.SetActive(false);


            // The loop variable is copied so each listener keeps its own group index. A lambda
            // capturing i itself would see the value i has when it runs, not the index of its own
            // button.
            int p = i;
            MainButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                MainButtonEvent(p, p, 0);
            });

            Text m = MainButton.GetComponentInChildren<Text>();
            m.text = D_Info.J_Info[i].Main;
            m.fontSize = 48;

            // Thumbnails are laid out left to right, 910 apart, starting at -910, so three videos
            // sit at x = -910, 0 and 910.
            int Movie_XY = -910;
            int ImageLeft = 0;

            for (int j = 0; j < D_Info.J_Info[i].M_Class.Count; j++)//產生影片縮圖
            {
                GameObject Video_Image = Instantiate(VideoImage_Pre_One, _MoviePos_One_Ctrl[i].MainButton_One.transform);
                ImageInfo ImageInfo = Video_Image.GetComponentInChildren<ImageInfo>();
                _MoviePos_One_Ctrl[i].Video_One.Add(Video_Image.GetComponent<RectTransform>());
                ImageInfo.i = j;
                ImageInfo.m = i;
                // ImageInfo carries video index i, group index m and colour index s. ClickMovie
                // reads them back from the clicked thumbnail to choose the player, the title and
                // the play page background.
                ImageInfo.s = ImageLeft;


                Video_Image.GetComponent<ScrollBar_Ctrl_One>().MovieGroup = _MoviePos_One_Ctrl[i].MainButton_One.transform;
                // Child 1 of the thumbnail holds the coloured side block and the title texts: its
                // child 1 gets the first part of the title and its child 0 the overflow.
                Transform Info = Video_Image.transform.GetChild(1);

                //產生左側邊色塊
                Info.GetComponent<Image>().sprite = MovieImage_LeftImage[ImageLeft];
                //讓顏色輪流好看
                if (ImageLeft < 2)
                {
                    // ImageLeft cycles 0, 1, 2, 0, …, so MovieImage_LeftImage and the play page
                    // background arrays need at least three sprites.
                    ImageLeft++;
                }
                else
                {
                    ImageLeft = 0;
                }


                Video_Image.GetComponent<RectTransform>().anchoredPosition = new Vector3(Movie_XY, 2);

                Movie_XY += 910;

                // A title of 12 characters or fewer is made vertical by inserting a line break
                // before every non-digit character, while runs of digits stay on one line. The
                // loop reads the unchanged Text value, and l counts how far the inserts have
                // shifted Intext. Example: "AB12" becomes "\r\nA\r\nB12".
                if (D_Info.J_Info[i].M_Class[j].title.Length <= 12)
                {
                    Info.GetChild(1).GetComponent<Text>().text = D_Info.J_Info[i].M_Class[j].title;
                    int TextLenth = Info.GetChild(1).GetComponent<Text>().text.Length;
                    string Intext = Info.GetChild(1).GetComponent<Text>().text;
                    int l = 0;
                    for (int q = 0; q < TextLenth; q++)
                    {
                        string a1 = Info.GetChild(1).GetComponent<Text>().text.Substring(q, 1);
                        if (a1 != "0" && a1 != "1" && a1 != "2" && a1 != "3" && a1 != "4" && a1 != "5" && a1 != "6" && a1 != "7" && a1 != "8" && a1 != "9" && a1 != "" && a1 != "\r\n")
                        {
                            Intext = Intext.Insert(q + l, "\r\n");
                            l = l + 2;
                        }
                    }
                    Info.GetChild(1).GetComponent<Text>().text = Intext;
                }
                else if (D_Info.J_Info[i].M_Class[j].title.Length > 12)
                {
                    // A title longer than 12 characters gets the same breaks while o counts its
                    // digits; the first 33 characters of the result go to child 1 and the rest to
                    // child 0. Example: a 14-character title with no digits gives a 42-character
                    // Intext, and child 1 shows 11 characters. Child 0 starts at index 34, just
                    // after the \r of the twelfth character, or at index 33 when o is 1 or 4.
                    Info.GetChild(1).GetComponent<Text>().text = D_Info.J_Info[i].M_Class[j].title;
                    int TextLenth = Info.GetChild(1).GetComponent<Text>().text.Length;
                    string Intext = Info.GetChild(1).GetComponent<Text>().text;
                    int l = 0;
                    int o = 0;
                    for (int q = 0; q < TextLenth; q++)
                    {
                        string a1 = Info.GetChild(1).GetComponent<Text>().text.Substring(q, 1);
                        if (a1 != "0" && a1 != "1" && a1 != "2" && a1 != "3" && a1 != "4" && a1 != "5" && a1 != "6" && a1 != "7" && a1 != "8" && a1 != "9" && a1 != "" && a1 != "\r\n")
                        {
                            Intext = Intext.Insert(q + l, "\r\n");
                            l = l + 2;
                        }
                        else
                        {
                            o++;
                        }


                    }
                    if (o == 1 || o == 4)
                    {
                        Info.GetChild(1).GetComponent<Text>().text = Intext.Substring(0, Math.Min(33, Intext.Length));
                        Info.GetChild(0).GetComponent<Text>().text = Intext.Substring(Math.Min(33, Intext.Length));
                    }
                    else {
                        Info.GetChild(1).GetComponent<Text>().text = Intext.Substring(0, Math.Min(33, Intext.Length));
                        Info.GetChild(0).GetComponent<Text>().text = Intext.Substring(Math.Min(34, Intext.Length));
                    }
                }
                Debug.Log("Load image from:" + D_Info.J_Info[i].M_Class[j].ImagePath);
                // The download is yielded before its texture is used. Any exception while building
                // the sprite is only logged, and the thumbnail keeps the image from the prefab.
                WWW web_Image = new WWW(D_Info.J_Info[i].M_Class[j].ImagePath);
                yield return web_Image;
                try
                {
                    Texture2D t2d = web_Image.texture;
                    Sprite s = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.8f, 0.8f), 100.0f);

                    Video_Image.transform.GetChild(0).GetComponent<Image>().sprite = s;
                }
                catch (Exception ex)
                {
                    Debug.Log(ex);
                }



                // One-mode thumbnails always pass column 0, so the one mode plays through the
                // players created for column 0 of the three mode.
                Video_Image.GetComponentInChildren<Button>().onClick.AddListener(() =>
                {
                    ClickMovie(0);
                });

            }
            #endregion
        }

        // After every group is built, group 0's container is shown and maxValue takes its video
        // count, matching the default selection of button 0.
        _MoviePos_One_Ctrl[0].MainButton_One.gameObject.SetActive(true);
        maxValue = D_Info.J_Info[0].M_Class.Count;
        M_MainTitle_Ctrl.instance.CtrlTitleBG();
        yield return new WaitForSeconds(0.1f);

        // Extra column height for group 0 is (count - 1) × 290; for example, 580 for three videos.
        int CtrImage_Y = (D_Info.J_Info[0].M_Class.Count - 1) * 290;

        #region 第三模式

        for (int p = 0; p < 3; p++)
        {
            // The three columns are built identically. Each column gets its own buttons, group
            // containers, thumbnails and a MediaPlayer for every video, so each url is opened once
            // per column.
            video_Class.Add(new Video_Class());
            for (int k = 0; k < D_Info.J_Info.Length; k++)
            {
                GameObject mainButton = Instantiate(MainButton_Pre, MainButtonGroup[p]); //產生按鈕
                mainButtonGroup[p]._button.Add(mainButton);
                movieVidoe[p].MovieVidoe.Add(new MovieVidoe());
                mainButton.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

                int w = 0;
                // The listener arguments are copied into locals, so each closure keeps column a,
                // group m and w, the group's video count minus one, which MainButtonEvent uses for
                // the column height.
                int a = p;
                int m = k;
                w = D_Info.J_Info[k].M_Class.Count - 1;
                mainButton.GetComponent<Button>().onClick.AddListener(() =>
                {

                    MainButtonEvent(a, m, w);
                });

                Text T = mainButton.GetComponentInChildren<Text>();
                T.text = D_Info.J_Info[k].Main;

                // Button 0 of each column is marked as selected, making group 0 the default group.
                mainButtonGroup[p]._button[0].GetComponent<Image>().sprite = TextImage_Click;
                mainButtonGroup[p]._button[0].transform.GetComponentInChildren<Text>().color = TxtColor_Click;
                T.fontSize = 34;

                //每個按鈕都產生對應的Group
                GameObject M = Instantiate(MovieGroup_Pre, MovieGroup[p]);
                // Group_Y is half the span of the thumbnails (145 is half of the 290 gap), which
                // centres them. Example: three videos at y = 0, -290 and -580 in a group placed at
                // 290 end up at 290, 0 and -290.
                int Group_Y = 145 * (D_Info.J_Info[k].M_Class.Count - 1);
                M.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Group_Y);

                moviePos[p].Group_pos.Add(M.GetComponent<RectTransform>());
                M.SetActive(false);


                int Movie_XY = 0;
                int ImageLeft = 0;

                for (int j = 0; j < D_Info.J_Info[k].M_Class.Count; j++)//產生影片縮圖
                {
                    // The thumbnail and the player are created without a parent and attached
                    // afterwards. The players live under AVProMediaGroup[p], not under their
                    // thumbnails.
                    GameObject Video_Image = Instantiate(VideoImage_Pre);
                    GameObject Video_Player = Instantiate(MediaPlayer_Pre);

                    Video_Image.transform.SetParent(moviePos[p].Group_pos[k]);
                    video_Class[p]._Video.Add(Video_Image);

                    movieVidoe[p].MovieVidoe[k].MovieVidoe_Rect.Add(Video_Image.GetComponent<RectTransform>());


                    Video_Player.transform.SetParent(AVProMediaGroup[p]);


                    Video_Image.GetComponent<ScrollBar_Ctrl>().OutSide_Trans = MovieGroup[p];//通知縮圖自己的最後父資訊
                    Video_Image.GetComponent<ScrollBar_Ctrl>().SetTrans = moviePos[p].Group_pos[k];//通知最後調整影片位置所在

                    // These are the same ImageInfo indexes as in the one mode; ClickMovie(pp)
                    // reads them back.
                    ImageInfo ImageInfo = Video_Image.GetComponentInChildren<ImageInfo>();
                    ImageInfo.i = j;
                    ImageInfo.m = k;
                    ImageInfo.s = ImageLeft;

                    Transform Info = Video_Image.transform.GetChild(1);

                    //產生左側邊色塊
                    Info.GetComponent<Image>().sprite = MovieImage_LeftImage[ImageLeft];
                    //讓顏色輪流好看
                    if (ImageLeft < 2)
                    {
                        ImageLeft++;
                    }
                    else
                    {
                        ImageLeft = 0;
                    }


                    // Thumbnails stack downward inside their group container, 290 apart, starting
                    // from y = 0.
                    Video_Image.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, Movie_XY);

                    Movie_XY -= 290;

                    // Title formatting is the same as in the one-mode branch: vertical breaks,
                    // then a split at 33 or 34 for long titles.
                    if (D_Info.J_Info[k].M_Class[j].title.Length <= 12)
                    {
                        Info.GetChild(1).GetComponent<Text>().text = D_Info.J_Info[k].M_Class[j].title;
                        int TextLenth = Info.GetChild(1).GetComponent<Text>().text.Length;
                        string Intext = Info.GetChild(1).GetComponent<Text>().text;
                        int l = 0;
                        for (int q = 0; q < TextLenth; q++)
                        {
                            string a1 = Info.GetChild(1).GetComponent<Text>().text.Substring(q, 1);
                            if (a1 != "0" && a1 != "1" && a1 != "2" && a1 != "3" && a1 != "4" && a1 != "5" && a1 != "6" && a1 != "7" && a1 != "8" && a1 != "9" && a1 != "" && a1 != "\r\n")
                            {
                                Intext = Intext.Insert(q + l, "\r\n");
                                l = l + 2;
                            }
                        }
                        Info.GetChild(1).GetComponent<Text>().text = Intext;
                    }
                    else if (D_Info.J_Info[k].M_Class[j].title.Length > 12)
                    {
                        Info.GetChild(1).GetComponent<Text>().text = D_Info.J_Info[k].M_Class[j].title;
                        int TextLenth = Info.GetChild(1).GetComponent<Text>().text.Length;
                        string Intext = Info.GetChild(1).GetComponent<Text>().text;
                        int l = 0;
                        int o = 0;
                        for (int q = 0; q < TextLenth; q++)
                        {
                            string a1 = Info.GetChild(1).GetComponent<Text>().text.Substring(q, 1);
                            if (a1 != "0" && a1 != "1" && a1 != "2" && a1 != "3" && a1 != "4" && a1 != "5" && a1 != "6" && a1 != "7" && a1 != "8" && a1 != "9" && a1 != "" && a1 != "\r\n")
                            {
                                Intext = Intext.Insert(q + l, "\r\n");
                                l = l + 2;
                            }
                            else
                            {
                                o++;
                            }
                        }
                        if (o == 1 || o == 4)
                        {
                            Info.GetChild(1).GetComponent<Text>().text = Intext.Substring(0, Math.Min(33, Intext.Length));
                            Info.GetChild(0).GetComponent<Text>().text = Intext.Substring(Math.Min(33, Intext.Length));
                        }
                        else
                        {
                            Info.GetChild(1).GetComponent<Text>().text = Intext.Substring(0, Math.Min(33, Intext.Length));
                         Info.GetChild(0).GetComponent<Text>().text = Intext.Substring(Math.Min(34, Intext.Length));
                        }
                    }


                    #region 第三模式 VideoUrl 填入播放器
                    // The player for video j of group k in column p is stored at
                    // _avproClass[p].avproGroup[k]._media[j], the same indexes ImageInfo carries.
                    // The url is opened with false as the autoPlay argument.
                    MediaPlayer avpro = Video_Player.GetComponent<MediaPlayer>();
                    _avproClass[p].avproGroup[k]._media.Add(avpro);

                    avpro.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.AbsolutePathOrURL, D_Info.J_Info[k].M_Class[j].urlPath, false);
                    avpro.m_AutoOpen = true;
                    #endregion


                    // The thumbnail download works as in the one mode: it is yielded first, and
                    // any failure is only logged.
                    WWW web_Image = new WWW(D_Info.J_Info[k].M_Class[j].ImagePath);
                    yield return web_Image;
                    try
                    {
                        Texture2D t2d = web_Image.texture;
                        Sprite s = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.8f, 0.8f), 100.0f);

                        Video_Image.transform.GetChild(0).GetComponent<Image>().sprite = s;
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex);
                    }



                    // pp copies p so that the listener opens the play page of this column.
                    int pp = p;
                    Video_Image.GetComponentInChildren<Button>().onClick.AddListener(() =>
                    {
                        ClickMovie(pp);
                    });
                }
                // Each pass points the column's snap panel at group 0, so it is left on group 0
                // whatever k is.
                SR_Snap[p].panel = moviePos[p].Group_pos[0].GetComponent<RectTransform>();
            }

            // Each column's display starts on the first video of group 0, and UDValue holds that
            // group's video count.
            groupInfo[p].mainPlayer._mediaPlayer = _avproClass[p].avproGroup[0]._media[0];
            UDValue[p] = D_Info.J_Info[0].M_Class.Count;

            // Example for three videos in group 0: the height is 890 + 580 = 1470, and the snap
            // limits below become 1470 / 2 - 225 = 510 and -510.
            MovieGroup[p].sizeDelta = new Vector2(550, 890 + CtrImage_Y);//控制群組的UI長寬  X = 影片圖片長 Y = 影片圖片長 * 图片个数 -1 * 间距
            MovieGroup[p].anchoredPosition = Vector2.zero;
            Movie_Rect[p] = moviePos[p].Group_pos[0].gameObject.GetComponent<RectTransform>();
            SR_Snap[p].Y_up_limint = (MovieGroup[p].sizeDelta.y / 2) - 225;
            SR_Snap[p].Y_down_limint = (MovieGroup[p].sizeDelta.y / 2) * -1 + 225;//歸位時UpDown的數值算法


            moviePos[p].Group_pos[0].gameObject.SetActive(true);
        }
        #endregion

        //////////////////第一模式

        mainMovie._mediaPlayer = _avproClass[0].avproGroup[0]._media[0];
        // The one-mode display starts on column 0's first player. MaxGroupVideo is (videos in
        // group 0 - 2) × 910, so 1820 for four videos.
        MaxGroupVideo = (_MoviePos_One_Ctrl[0].Video_One.Count-2) * 910;

        yield return new WaitForSeconds(0.1f);


        ////////////////第三模式
        for (int k = 0; k < SR_Snap.Length; k++)
        {

            // Snap targets are found by name. Unity adds "(Clone)" to the name of each
            // instantiated prefab, so this matches instances of a prefab named MovieImage;
            // renaming the prefab would leave the list empty.
            List<Transform> Image = new List<Transform>();
            Transform[] temp = moviePos[k].Group_pos[0].GetComponentsInChildren<Transform>();
            for (int b = 0; b < temp.Length; b++)
            {
                if (temp[b].name == "MovieImage(Clone)")
                {
                    Image.Add(temp[b]);
                }
            }
            // Snapping is enabled only when there are at least two thumbnails, and the column's
            // ScrollRect is pointed at group 0 before the snap component is turned on.
            if (Image.Count >= 2)
            {
                SR_Snap[k].IsThree = true;
                SR_Snap[k].CreateObj(Image);
                _scrollRest[k].content = moviePos[k].Group_pos[0].GetComponent<RectTransform>();
                SR_Snap[k].enabled = true;
            }

        }
        #region 第一模式
        // With more than one video, horizontal snapping is set up for group 0. The limits are
        // ±1365 for two videos and ±((count - 1) × 910 - 455) otherwise, so ±2275 for four videos.
        if (_MoviePos_One_Ctrl[0].Video_One.Count > 1)
        {
            SR_Snap_X.IsThree = true;
            SR_Snap_X.panel = _MoviePos_One_Ctrl[0].MainButton_One.GetComponent<RectTransform>();
            SR_Snap_X.grp_btn = new RectTransform[_MoviePos_One_Ctrl[0].Video_One.Count];
            scrollRect_One.content = _MoviePos_One_Ctrl[0].MainButton_One.GetComponent<RectTransform>();
            if (_MoviePos_One_Ctrl[0].Video_One.Count == 2)
            {
                SR_Snap_X.Max_Limint = 1365;
                SR_Snap_X.Min_Limint = -1365;
            }
            else
            {
                SR_Snap_X.Max_Limint = (_MoviePos_One_Ctrl[0].Video_One.Count - 1) * 910 - 455;
                SR_Snap_X.Min_Limint = Mathf.Abs(_MoviePos_One_Ctrl[0].Video_One.Count - 1) * 910 * -1 + 455;
            }


            for (int k = 0; k < SR_Snap_X.grp_btn.Length; k++)
            {
                SR_Snap_X.grp_btn[k] = _MoviePos_One_Ctrl[0].Video_One[k];
            }
            SR_Snap_X.enabled = true;
        }
        else {
            // With a single video, the three column ScrollRects are disabled and the row is moved
            // 910 to the right, so the lone thumbnail at x = -910 ends up at 0.
            _scrollRest[0].enabled = false;
            _scrollRest[1].enabled = false;
            _scrollRest[2].enabled = false;
            _MoviePos_One_Ctrl[0].MainButton_One.GetComponent<RectTransform>().anchoredPosition = new Vector3(910, 0, 0);
        }

        #endregion

        #region 默認為第一模式
        yield return new WaitForSeconds(0.1f);
        // IsOnMod decides which layout is visible once the rebuild is done.
        if (IsOnMod)
        {
            OneMod_Obj.SetActive(true);
            ThreeMod_Obj.SetActive(false);

        }
        else {
            OneMod_Obj.SetActive(false);
            ThreeMod_Obj.SetActive(true);
        }
        #endregion
        // Clearing JsonLoading allows rebuilds and mode switches again. FirstLoad makes later mode
        // switches also close the play pages and stop the players.
        Loading_Obj.SetActive(false);
        JsonLoading = false;
        FirstLoad = true;
    }

    /// <summary>
    /// Moves column GroupNum's ScrollRect and snap onto group main. Every group container is reset
    /// to the origin, and the group's thumbnails are laid out again from y = 580 downward in steps
    /// of 290 (580, 290, 0, -290, …). CanStart stays false while the panel, limits and targets
    /// change, and is set back to true at the end.
    /// </summary>
    public void Video_Set(int GroupNum, int main)//切換影片時先轉移ScrollRect的Rt至新的影片區
    {
        SR_Snap[GroupNum].CanStart = false;
        _scrollRest[GroupNum].content = moviePos[GroupNum].Group_pos[main].GetComponent<RectTransform>();

        for (int i = 0; i < moviePos[GroupNum].Group_pos.Count; i++)
        {
            moviePos[GroupNum].Group_pos[i].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        List<Transform> Image = new List<Transform>();

        Transform[] temp = moviePos[GroupNum].Group_pos[main].GetComponentsInChildren<Transform>();
        int Pos_Y = 580;
        for (int i = 0; i < temp.Length; i++)
        {
            if (temp[i].name == "MovieImage(Clone)")
            {
                Image.Add(temp[i]);
                temp[i].gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Pos_Y);
                Pos_Y -= 290;
            }
        }




        SR_Snap[GroupNum].panel = moviePos[GroupNum].Group_pos[main].gameObject.GetComponent<RectTransform>();
        // Both branches take the limits from the column height set by MainButtonEvent. For three
        // videos the height is 1450, giving limits of 500 and -500.
        if (movieVidoe[GroupNum].MovieVidoe[main].MovieVidoe_Rect.Count == 2)
        {
            SR_Snap[GroupNum].Y_up_limint = (MovieGroup[GroupNum].sizeDelta.y / 2) - 225; ;
            SR_Snap[GroupNum].Y_down_limint = (MovieGroup[GroupNum].sizeDelta.y / 2) * -1 + 225;
            SR_Snap[GroupNum].CreateObj(Image);
        }
        else
        {
            SR_Snap[GroupNum].Y_up_limint = (MovieGroup[GroupNum].sizeDelta.y / 2) - 225; ;
            SR_Snap[GroupNum].Y_down_limint = (MovieGroup[GroupNum].sizeDelta.y / 2) * -1 + 225;

            SR_Snap[GroupNum].CreateObj(Image);
        }
        SR_Snap[GroupNum].CanStart = true;
        SR_Snap[GroupNum].enabled = true;
    }

    public void Video_Set_One(int GroupNum, int main)//按鈕切換影片時同時切換ScrollRect的Rt至新的影片區
    {
        #region 第一模式
        // The snap is disabled while its distance arrays and targets are reallocated to the
        // group's video count and its panel and content move to the group container. The limits
        // follow the same rule as in LoadInfo before the snap is enabled again.
        SR_Snap_X.enabled = false;

        int videocount = _MoviePos_One_Ctrl[GroupNum].Video_One.Count;
        SR_Snap_X.distance = new float[videocount];
        SR_Snap_X.distRePos = new float[videocount];
        SR_Snap_X.panel = _MoviePos_One_Ctrl[GroupNum].MainButton_One.GetComponent<RectTransform>();
        scrollRect_One.content = _MoviePos_One_Ctrl[GroupNum].MainButton_One.GetComponent<RectTransform>();
        SR_Snap_X.grp_btn = new RectTransform[videocount];
        if (_MoviePos_One_Ctrl[GroupNum].Video_One.Count == 2)
        {
            SR_Snap_X.Max_Limint = 1365;
            SR_Snap_X.Min_Limint = -1365;
        }
        else
        {
            SR_Snap_X.Max_Limint = (_MoviePos_One_Ctrl[GroupNum].Video_One.Count - 1) * 910 - 455;
            SR_Snap_X.Min_Limint = Mathf.Abs(_MoviePos_One_Ctrl[GroupNum].Video_One.Count - 1) * 910 * -1 + 455;
        }


        for (int k = 0; k < SR_Snap_X.grp_btn.Length; k++)
        {
            SR_Snap_X.grp_btn[k] = _MoviePos_One_Ctrl[GroupNum].Video_One[k];
        }

        SR_Snap_X.enabled = true;

        #endregion

    }

    /// <summary>
    /// Handles a group button. Num is the column, or the group in the one mode, where the listener
    /// passes the group index twice; a is the group and w is its video count minus one.
    /// </summary>
    public void MainButtonEvent(int Num, int a, int w)
    {
        if (IsOnMod)
        {
            // One mode: the group is recorded in GroupNum_One and in the snap's Num, OneModCheck
            // swaps the visible group and the button looks, and snapping runs only for groups with
            // more than one video.
            SR_Snap_X.Num = Num;
            GroupNum_One = Num;
            OneModCheck(Num, a);
            if (_MoviePos_One_Ctrl[Num].Video_One.Count > 1)
            {

                SR_Snap_X.IsThree = true;
                Video_Set_One(Num, a);
            }
            else
            {
                SR_Snap_X.IsThree = false;
                SR_Snap_X.enabled = false;
            }
        }
        else
        {

            #region 第三模式
            // Three mode: every button in the column is drawn idle first, then the chosen button
            // is drawn as selected.
            for (int i = 0; i < mainButtonGroup[Num]._button.Count; i++)
            {
                mainButtonGroup[Num]._button[i].GetComponent<Image>().sprite = TextImage_Idel;
                mainButtonGroup[Num]._button[i].GetComponentInChildren<Text>().color = TxtColor_Idel;
            }

            mainButtonGroup[Num]._button[a].GetComponent<Image>().sprite = TextImage_Click;
            mainButtonGroup[Num]._button[a].GetComponentInChildren<Text>().color = TxtColor_Click;
            // The column height is 870 + w × 290, so 1450 for three videos. Video_Set derives the
            // snap limits from this height, so it must be set before that call.
            MovieGroup[Num].sizeDelta = new Vector2(550, 870 + w * 290);
            UDValue[Num] = D_Info.J_Info[a].M_Class.Count;

            SliderOffAllBool(Num, a);//讓其他不使用的GameObject的Bool關閉
            moviePos[Num].Group_pos[a].gameObject.SetActive(true);



            // Two or more thumbnails get scrolling and snapping; a single thumbnail disables the
            // ScrollRect and recentres the column.
            if (movieVidoe[Num].MovieVidoe[a].MovieVidoe_Rect.Count >= 2)
            {
                _scrollRest[Num].enabled = true;
                SR_Snap[Num].IsThree = true;
                Video_Set(Num, a);
            }
            else
            {
                MovieGroup[Num].anchoredPosition = Vector2.zero;
                _scrollRest[Num].enabled = false;
                SR_Snap[Num].IsThree = false;
            }


            // The chosen group's container is reset to the origin in both branches.
            moviePos[Num].Group_pos[a].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            #endregion
        }

    }

    public void SliderOffAllBool(int Num, int a)
    {
        // Hides every group container of column Num; MainButtonEvent shows the chosen one right
        // after this call.
        for (int i = 0; i < moviePos[Num].Group_pos.Count; i++)
        {
            moviePos[Num].Group_pos[i].gameObject.SetActive(false);
        }
    }

    public void OneModCheck(int Num, int a)
    {
        // Selects a one-mode group: only button a gets the selected look, and only container Num
        // stays visible. A group with a single video shifts the row by 910, so its thumbnail at
        // -910 is centred.
        maxValue = D_Info.J_Info[Num].M_Class.Count;
        for (int i = 0; i < MainButton_One.Count; i++)
        {
            MainButton_One[i].GetComponent<Image>().sprite = TextImage_Idel;
            MainButton_One[i].GetComponentInChildren<Text>().color = TxtColor_Idel;
        }

        MainButton_One[a].GetComponent<Image>().sprite = TextImage_Click;
        MainButton_One[a].GetComponentInChildren<Text>().color = TxtColor_Click;

        for (int i = 0; i < _MoviePos_One_Ctrl.Count; i++)
        {
            _MoviePos_One_Ctrl[i].MainButton_One.gameObject.SetActive(false);
        }
        _MoviePos_One_Ctrl[Num].MainButton_One.gameObject.SetActive(true);
        if (maxValue > 1)
        {
            MovieGroup_Pos.anchoredPosition = Vector2.zero;
        }
        else
        {
            MovieGroup_Pos.anchoredPosition = new Vector3(910, 0, 0);
        }
    }

    public void ClickMovie(int Num)
    {
        // Opens a play page for the clicked thumbnail. ImageInfo is read from the parent of
        // EventSystem's current selection, so this must run from a thumbnail button's click; that
        // ImageInfo supplies group m, video i and colour s.
        if (IsOnMod)
        {
            ImageInfo ImagInfo = EventSystem.current.currentSelectedGameObject.GetComponentInParent<ImageInfo>();

            // The one-mode display switches to column Num's player for that video, and underscores
            // are removed from the title shown.
            mainMovie._mediaPlayer = _avproClass[Num].avproGroup[ImagInfo.m]._media[ImagInfo.i];
            PlayPage.GetComponent<Image>().sprite = PlayerPageBGImage_One[ImagInfo.s];
            MovieTitle_One.text = D_Info.J_Info[ImagInfo.m].M_Class[ImagInfo.i].title.Replace("_", "");
            movieBar_Ctrl_One.PlayingPlayer = mainMovie._mediaPlayer;
            PlayPage.SetActive(true);

            // Playback controls are shown only for paths ending in mp4, mov or avi, ignoring case;
            // any other ending hides the play, pause and volume buttons and the slider.
            string check = mainMovie._mediaPlayer.m_VideoPath;
            check = check.Substring(check.Length - 3, 3).ToLower();
            if (check == "mp4" || check == "mov" || check == "avi")
            {
                Pause_Btn.SetActive(true);
                Play_Btn.SetActive(true);
                sPlay_Btn.SetActive(true);
                Voice_Btn.SetActive(true);
                SliderBar_Obj.SetActive(true);
            }
            else
            {
                Pause_Btn.SetActive(false);
                Play_Btn.SetActive(false);
                sPlay_Btn.SetActive(false);
                Voice_Btn.SetActive(false);
                SliderBar_Obj.SetActive(false);
            }

            int W = 0;
            int H = 0;
            W = mainMovie._mediaPlayer.Info.GetVideoWidth();
            H = mainMovie._mediaPlayer.Info.GetVideoHeight();


            // Videos with a width/height ratio below 0.621 fill a width of 1142; all others fill a
            // height of 710. A 1920×1080 video (ratio 1.78) gets about 1262×710, and a 1080×1920
            // video (ratio 0.5625) gets 1142 × about 2030.
            if (W * 1f / (H * 1f) < 0.621f)
            {
                float Height = 1142f / W * H;
                Pause_Btn_Video.GetComponent<RectTransform>().sizeDelta = new Vector2(1142f, Height);
                Play_Btn.GetComponent<RectTransform>().sizeDelta = new Vector2(1142f, Height);
            }
            else
            {

                float Size = 710f / H;
                float Width = W * Size;

                Pause_Btn_Video.GetComponent<RectTransform>().sizeDelta = new Vector2(Width, 710f);
                Play_Btn.GetComponent<RectTransform>().sizeDelta = new Vector2(Width, 710f);
            }
        }
        else
        {
            ImageInfo ImagInfo = EventSystem.current.currentSelectedGameObject.GetComponentInParent<ImageInfo>();

            // Three mode: the same steps act on column Num's own play page, player and controls.
            groupInfo[Num].mainPlayer._mediaPlayer = _avproClass[Num].avproGroup[ImagInfo.m]._media[ImagInfo.i];
            groupInfo[Num].PlayPage.GetComponent<Image>().sprite = PlayerPageBGImage[ImagInfo.s];
            groupInfo[Num].PlayMovieName.text = D_Info.J_Info[ImagInfo.m].M_Class[ImagInfo.i].title.Replace("_", "");

            movieBar_Ctrl[Num].PlayingPlayer = groupInfo[Num].mainPlayer._mediaPlayer;
            groupInfo[Num].PlayPage.SetActive(true);

            string check = groupInfo[Num].mainPlayer._mediaPlayer.m_VideoPath;
            check = check.Substring(check.Length - 3, 3).ToLower();
            if (check == "mp4" || check == "mov" || check == "avi")
            {
                groupInfo[Num].Pause_Btn.SetActive(true);
                groupInfo[Num].Player_Btn.SetActive(true);
                groupInfo[Num].sPlayer_Btn.SetActive(true);
                groupInfo[Num].Voice_Btn.SetActive(true);
                groupInfo[Num].SilderBar_Obj.SetActive(true);
            }
            else
            {
                groupInfo[Num].Pause_Btn.SetActive(false);
                groupInfo[Num].Player_Btn.SetActive(false);
                groupInfo[Num].sPlayer_Btn.SetActive(false);
                groupInfo[Num].Voice_Btn.SetActive(false);
                groupInfo[Num].SilderBar_Obj.SetActive(false);
            }

            int W = 0;
            int H = 0;
            W = groupInfo[Num].mainPlayer._mediaPlayer.Info.GetVideoWidth();
            H = groupInfo[Num].mainPlayer._mediaPlayer.Info.GetVideoHeight();


            // The three-mode threshold is 0.6055, with a width of 900 or a height of 545; a
            // 1920×1080 video gets about 969×545.
            if (W * 1f / (H * 1f) < 0.6055f)
            {
                float Height = 900f / W * H;
                PauseVideo_Btn[Num].GetComponent<RectTransform>().sizeDelta = new Vector2(900f, Height);
                groupInfo[Num].Player_Btn.GetComponent<RectTransform>().sizeDelta = new Vector2(900f, Height);
            }
            else
            {

                float Size = 545f / H;
                float Width = W * Size;

                PauseVideo_Btn[Num].GetComponent<RectTransform>().sizeDelta = new Vector2(Width, 545f);
                groupInfo[Num].Player_Btn.GetComponent<RectTransform>().sizeDelta = new Vector2(Width, 545f);
            }
        }
    }


    public void ChangeMod()
    {
        // Before the first build only visibility changes. After it, the one-mode row is reset,
        // each column's play page is closed, and its current player is rewound and stopped.
        if (!FirstLoad)
        {
            IsOnMod = false;
            OneMod_Obj.SetActive(false);
            ThreeMod_Obj.SetActive(true);
        }
        else
        {
            IsOnMod = false; OneMod_Obj.SetActive(false);
            ThreeMod_Obj.SetActive(true);
            MovieGroup_Pos.anchoredPosition = Vector2.zero;
            for (int i = 0; i < 3; i++)
            {
                groupInfo[i].PlayPage.SetActive(false);
                groupInfo[i].mainPlayer._mediaPlayer.Control.Seek(0f);
                groupInfo[i].mainPlayer._mediaPlayer.Control.Stop();
            }
        }
    }
    public void ChangeMod_One()
    {
        // Before the first build only visibility changes. After it, the one-mode play page is
        // closed and its player is stopped and rewound.
        if (!FirstLoad)
        {
            IsOnMod = true;
            OneMod_Obj.SetActive(true);
            ThreeMod_Obj.SetActive(false);
        }
        else
        {
            IsOnMod = true;
            OneMod_Obj.SetActive(true);
            ThreeMod_Obj.SetActive(false);
            PlayPage.SetActive(false);
            mainMovie._mediaPlayer.Control.Stop();
            mainMovie._mediaPlayer.Control.Seek(0f);
        }
    }
    public void PlayerMovie(int Num)
    {
        // In the one mode Num is not used; in the three mode it selects the column. The play
        // button is hidden while the video plays.
        if (IsOnMod)
        {
            Pause_Btn_Video.SetActive(true);
            mainMovie._mediaPlayer.Control.Play();
            Play_Btn.SetActive(false);
        }
        else
        {
            groupInfo[Num].mainPlayer._mediaPlayer.Control.Play();
            groupInfo[Num].Player_Btn.SetActive(false);
        }
    }
    public void PlayerMovie_CtrlPauseBtn(int num)
    {
        // Shows column num's pause overlay; PauseVideo_BtnEvent hides it again.
        PauseVideo_Btn[num].SetActive(true);
    }
    public void PauseMovie(int Num)
    {
        // Mirrors PlayerMovie: the player pauses and the play button is shown again.
        if (IsOnMod)
        {
            Pause_Btn_Video.SetActive(false);
            mainMovie._mediaPlayer.Control.Pause();
            Play_Btn.SetActive(true);
        }
        else
        {
            groupInfo[Num].mainPlayer._mediaPlayer.Control.Pause();
            groupInfo[Num].Player_Btn.SetActive(true);
        }
    }
    public void PauseVideo_BtnEvent(int num)
    {
        PauseVideo_Btn[num].SetActive(false);
    }
    public void Exit_Btn(int Num)
    {
        // Closing a play page stops and rewinds the player and restores volume 1 together with the
        // VoiceOn icon, so a mute does not carry over to the next video on that display.
        if (IsOnMod)
        {
            mainMovie._mediaPlayer.Control.Stop();
            mainMovie._mediaPlayer.Control.Seek(0f);
            mainMovie._mediaPlayer.Control.SetVolume(1f);

            Vioce_Btn_One.sprite = VoiceOn;
            PlayPage.SetActive(false);
        }
        else
        {
            groupInfo[Num].mainPlayer._mediaPlayer.Control.Stop();
            groupInfo[Num].mainPlayer._mediaPlayer.Control.Seek(0f);
            groupInfo[Num].mainPlayer._mediaPlayer.Control.SetVolume(1f);

            Vioce_Three[Num].sprite = VoiceOn;
            groupInfo[Num].PlayPage.SetActive(false);
        }
    }
    public void NoVoice(DisplayUGUI video) {



        // Mute state is read from the clicked button's own sprite: VoiceOn means mute and switch
        // to VoiceOff, anything else means volume 1 and VoiceOn. This only works when it is called
        // from a click on a button whose Image shows the icon.
        Image image = EventSystem.current.currentSelectedGameObject.GetComponent<Image>();

        if (image.sprite == VoiceOn)
        {
            video._mediaPlayer.Control.SetVolume(0);
            image.sprite = VoiceOff;

        }
        else
        {

            video._mediaPlayer.Control.SetVolume(1);
            image.sprite = VoiceOn;

        }
    }
    /// <summary>
    /// Tears down everything LoadInfo built and empties the index lists, so the next build starts
    /// again from index 0. Players are found by the "AVPro Media" tag rather than through
    /// _avproClass, so only players carrying that tag are removed.
    /// </summary>
    public void DestroyAll()
    {
        Loading_Obj.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < mainButtonGroup[i]._button.Count; j++)
            {
                Destroy(mainButtonGroup[i]._button[j].gameObject);
            }
        }
        Debug.Log("mainButtonGroup");
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < moviePos[i].Group_pos.Count; j++)
            {
                Destroy(moviePos[i].Group_pos[j].gameObject);
            }
        }
        Debug.Log("moviePos");
        for (int i = 0; i < _MoviePos_One_Ctrl.Count; i++)
        {
            for (int j = 0; j < _MoviePos_One_Ctrl[i].Video_One.Count; j++)
            {
                Destroy(_MoviePos_One_Ctrl[i].Video_One[j].gameObject);
            }
            Destroy(_MoviePos_One_Ctrl[i].MainButton_One.gameObject);
        }
        Debug.Log("_MoviePos_One_Ctrl");


        GameObject[] o = GameObject.FindGameObjectsWithTag("AVPro Media");
        foreach (GameObject p in o)
        {
            Destroy(p.gameObject);
        }
        Debug.Log("p");
        for (int i = 0; i < _MoviePos_One_Ctrl.Count; i++)
        {
            for (int j = 0; j < _MoviePos_One_Ctrl[i].Video_One.Count; j++)
            {
                Destroy(_MoviePos_One_Ctrl[i].Video_One[j].gameObject);
            }
        }
        Debug.Log("_MoviePos_One_Ctrl");
        for (int i = 0; i < MainButton_One.Count; i++)
        {
            Destroy(MainButton_One[i].gameObject);
        }
        Debug.Log("MainButton_One");
        // The lists are emptied at once, while the objects above are removed only at the end of
        // the frame; initialization waits one frame for that.
        _MoviePos_One_Ctrl.Clear();
        Debug.Log("_MoviePos_One_Ctrl.Clear");
        video_Class.Clear();
        Debug.Log("video_Class.Clear");
        movieVidoe[0].MovieVidoe.Clear();
        movieVidoe[1].MovieVidoe.Clear();
        movieVidoe[2].MovieVidoe.Clear();
        Debug.Log("movieVidoe[0].MovieVidoe.Clear");
        MainButton_One.Clear();
        Debug.Log("MainButton_One.Clear");
        mainButtonGroup[0]._button.Clear();
        mainButtonGroup[1]._button.Clear();
        mainButtonGroup[2]._button.Clear();
        Debug.Log("mainButtonGroup[0]._button.Clear");
        moviePos[0].Group_pos.Clear();
        moviePos[1].Group_pos.Clear();
        moviePos[2].Group_pos.Clear();
        Debug.Log("moviePos[2].Group_pos.Clear");
        // With avproGroup emptied, initialization can add fresh per-group slots for the new data.
        _avproClass[0].avproGroup.Clear();
        _avproClass[1].avproGroup.Clear();
        _avproClass[2].avproGroup.Clear();
        Debug.Log("_avproClass[2].avproGroup.Clear");
    }
}
