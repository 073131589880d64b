/*
 * Holds one transform for other scripts; it does nothing itself.
 */
using UnityEngine;

//單人模式縮圖的父資訊
public class ScrollBar_Ctrl_One : MonoBehaviour
{
    public Transform MovieGroup;
}
