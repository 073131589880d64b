/*
 * Holds two transforms for other scripts; it does nothing itself.
 */
using UnityEngine;

//三人模式縮圖的父資訊
public class ScrollBar_Ctrl : MonoBehaviour
{
    public Transform OutSide_Trans;
    public Transform SetTrans;
}
