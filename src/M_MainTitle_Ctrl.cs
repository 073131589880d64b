/*
 * Stretches its own width to the single-mode title's preferred text width plus 120, keeping the
 * height; a 300-wide title gives 420.
 */
using UnityEngine;

//單人模式標題底圖跟著標題長度
public class M_MainTitle_Ctrl : MonoBehaviour
{
    public static M_MainTitle_Ctrl instance;
    const float Margin = 120;

    void Awake()
    {
        instance = this;
    }

    public void CtrlTitleBG()
    {
        RectTransform rt = GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(GroupCtrl.instance.MainTitle_One.preferredWidth + Margin, rt.sizeDelta.y);
    }
}
