using UnityEngine;

//縮圖資訊
public class ImageInfo : MonoBehaviour
{
    public int i;//影片
    public int m;//類別
    public int s;//左側色塊
}
