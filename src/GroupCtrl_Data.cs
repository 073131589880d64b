/*
 * Serializable containers for the data and the created objects that GroupCtrl keeps per column,
 * group and video. DataInfo, JsonInfo and Movie_Class mirror the received data, and the other
 * classes wrap lists so that nested lists such as _avproClass[p].avproGroup[k]._media[j] can be
 * serialized and shown in the Inspector, which Unity does not do for lists of lists.
 */
using System.Collections.Generic;

using UnityEngine;

using RenderHeads.Media.AVProVideo;

using UnityEngine.UI;

using FancyScrollView;



[System.Serializable]

public class GroupInfo

{

    public DisplayUGUI mainPlayer;

    public GameObject PlayPage;

    public GameObject Player_Btn;

    public GameObject Pause_Btn;
    public GameObject Voice_Btn;

    public GameObject sPlayer_Btn;

    public GameObject SilderBar_Obj;

    public Text PlayMovieName;

}

[System.Serializable]

public class DataInfo

{

    public string Title;

    /// <summary>
    /// GroupCtrl.initialization replaces this one-element default with an array sized to the
    /// received group count.
    /// </summary>
    public JsonInfo[] J_Info=new JsonInfo[1];

}



[System.Serializable]

public class JsonInfo

{

    public string Main;

    public List<Movie_Class> M_Class=new List<Movie_Class>();

}

[System.Serializable]

public class Movie_Class

{

    public string title;

    public string ImagePath;

    public string urlPath;

}

[System.Serializable]

public class MoviePos

{

    public List<Transform> Group_pos=new List<Transform>();

}

[System.Serializable]

public class MovieVidoe_class

{

    public List<MovieVidoe> MovieVidoe=new List<MovieVidoe>();

}



[System.Serializable]

public class MovieVidoe

{

    public List<RectTransform> MovieVidoe_Rect=new List<RectTransform>();

}



[System.Serializable]

public class PlayerAvPro

{

    public Transform[] AvProMedia;

}

[System.Serializable]

public class AVProClass

{

    public List<AvProGroup> avproGroup=new List<AvProGroup>();

}

[System.Serializable]

public class AvProGroup

{

    public List<MediaPlayer> _media=new List<MediaPlayer>();

}





[System.Serializable]

public class MainButtonGroup

{

    public List<GameObject> _button=new List<GameObject>();

}



[System.Serializable]

public class Video_Class

{

    public List<GameObject> _Video=new List<GameObject>();

}



[System.Serializable]

public class MoviePos_One_Ctrl

{

    /// <summary>
    /// GroupCtrl stores the group's container instance here, not a button; Video_One holds that
    /// group's thumbnails in order.
    /// </summary>
    public GameObject MainButton_One;

    public List<RectTransform> Video_One=new List<RectTransform>();



}
