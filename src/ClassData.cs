/*
 * Serializable course data: one title over main categories, each listing media with title,
 * thumbnail and url; the lists start empty rather than null.
 */
using System.Collections.Generic;

//設備管理發送的課程資料 (braranor/wall/class/open, Video_Info.json)
[System.Serializable]
public class ClassData
{
    public string Title;
    public List<Main_Class> Datas=new List<Main_Class>();
}

[System.Serializable]
public class Main_Class
{
    public string Main;
    public List<Media_Class> medias=new List<Media_Class>();
}

[System.Serializable]
public class Media_Class
{
    public string title;
    public string thumbnail;
    public string url;
}
