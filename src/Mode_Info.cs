//切換單\三人模式 (braranor/wall/class/control): 0 = 單人, 1 = 三人
[System.Serializable]
public class Mode_Info
{
    public int mode;
}
