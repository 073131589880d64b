/*
 * Horizontal form of the same snap: while not dragged and with IsThree set, each frame picks the
 * grp_btn entry whose negated x lies nearest the panel's x and eases the panel toward it, clamped
 * to Min_Limint and Max_Limint.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//單人模式: 拖曳結束後縮圖列停在最近的縮圖
public class ScrollRect_X_Snap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public RectTransform panel;
    public RectTransform[] grp_btn;
    public float[] distance;
    public float[] distRePos;
    public float Max_Limint;
    public float Min_Limint;
    public int Num;
    public bool IsThree;
    const float SnapSpeed = 10;
    bool Dragging;

    public void OnBeginDrag(PointerEventData eventData)
    {
        Dragging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Dragging = false;
    }

    void Update()
    {
        if (!IsThree || Dragging || panel == null || grp_btn == null || grp_btn.Length == 0)
        {
            return;
        }
        // Scratch arrays, reallocated when missing or out of step with grp_btn, then fully
        // refilled each frame.
        if (distance == null || distance.Length != grp_btn.Length)
        {
            distance = new float[grp_btn.Length];
            distRePos = new float[grp_btn.Length];
        }
        //讓最近的縮圖置中
        int near = 0;
        for (int i = 0; i < grp_btn.Length; i++)
        {
            distRePos[i] = -grp_btn[i].anchoredPosition.x;
            distance[i] = Mathf.Abs(panel.anchoredPosition.x - distRePos[i]);
            // Strictly less keeps the first of equal distances; e.g. buttons at 0 and 500 with the
            // panel at -250 give distances 250 and 250, so index 0 wins.
            if (distance[i] < distance[near])
            {
                near = i;
            }
        }
        float target = Mathf.Clamp(distRePos[near], Min_Limint, Max_Limint);
        panel.anchoredPosition = new Vector2(Mathf.Lerp(panel.anchoredPosition.x, target, Time.deltaTime * SnapSpeed), panel.anchoredPosition.y);
    }
}
