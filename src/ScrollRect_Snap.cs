/*
 * While no drag is in progress, eases a vertical panel each frame toward the negated y of the item
 * nearest its current y, clamped between Y_down_limint and Y_up_limint. OnBeginDrag and OnEndDrag
 * toggle the flag that pauses this; nothing moves until CreateObj has supplied items, panel is set
 * and IsThree and CanStart are true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

//三人模式: 拖曳結束後縮圖列停在最近的縮圖
public class ScrollRect_Snap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public RectTransform panel;
    public float Y_up_limint;
    public float Y_down_limint;
    public bool IsThree;
    public bool CanStart = true;
    const float SnapSpeed = 10;
    List<Transform> Items = new List<Transform>();
    bool Dragging;

    public void CreateObj(List<Transform> items)
    {
        Items = items;
    }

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
        if (!IsThree || !CanStart || Dragging || panel == null || Items.Count == 0)
        {
            return;
        }
        //讓最近的縮圖置中
        float target = 0;
        float min = float.MaxValue;
        for (int i = 0; i < Items.Count; i++)
        {
            float y = -Items[i].GetComponent<RectTransform>().anchoredPosition.y;
            if (Mathf.Abs(panel.anchoredPosition.y - y) < min)
            {
                min = Mathf.Abs(panel.anchoredPosition.y - y);
                target = y;
            }
        }
        target = Mathf.Clamp(target, Y_down_limint, Y_up_limint);
        // At 1/30 s the factor is a third, so easing from 0 toward 300 the panel goes to 100, then
        // about 167.
        panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, Mathf.Lerp(panel.anchoredPosition.y, target, Time.deltaTime * SnapSpeed));
    }
}
