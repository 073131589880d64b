// The snaps that GroupCtrl drives, through the stand-in's frames (the movie bar and the title
// background are tested through the scene, in JobTests).
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OwnClassTests : IDisposable
{
    /// <summary>
    /// Host.Quit ends the frames and objects of one test, so the next test starts with no snaps
    /// still running.
    /// </summary>
    public void Dispose()
    {
        Host.Quit();
    }

    /// <summary>
    /// Each item is made the way a thumbnail is: a named child of the panel at a set anchored
    /// position.
    /// </summary>
    static RectTransform Item(Transform panel, float x, float y)
    {
        GameObject g = new GameObject("MovieImage(Clone)");
        g.transform.SetParent(panel);
        RectTransform rt = g.GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(x, y);
        return rt;
    }

    static ScrollRect_Snap VerticalSnap(float y)
    {
        ScrollRect_Snap snap = new GameObject("ScrollRect").AddComponent<ScrollRect_Snap>();
        snap.panel = new GameObject("MovieGroup").GetComponent<RectTransform>();
        snap.panel.anchoredPosition = new Vector2(0, y);
        // The three items sit 290 apart on y, and the panel is limited to the range −500 to 500.
        snap.CreateObj(new List<Transform> { Item(snap.panel, 0, 0), Item(snap.panel, 0, -290), Item(snap.panel, 0, -580) });
        snap.Y_up_limint = 500;
        snap.Y_down_limint = -500;
        snap.IsThree = true;
        return snap;
    }

    static ScrollRect_X_Snap HorizontalSnap(float x)
    {
        ScrollRect_X_Snap snap = new GameObject("ScrollRect").AddComponent<ScrollRect_X_Snap>();
        snap.panel = new GameObject("MovieGroup").GetComponent<RectTransform>();
        snap.panel.anchoredPosition = new Vector2(x, 0);
        // The three items sit 910 apart on x, and the panel is limited to the range −500 to 1365.
        snap.grp_btn = new RectTransform[] { Item(snap.panel, -910, 2), Item(snap.panel, 0, 2), Item(snap.panel, 910, 2) };
        snap.Max_Limint = 1365;
        snap.Min_Limint = -500;
        snap.IsThree = true;
        return snap;
    }

    [Fact]
    public void VerticalSnapSettlesOnNearerItemWithinLimits()
    {
        ScrollRect_Snap snap = VerticalSnap(200);
        Wall.Frames(60);
        // Starting at 200, the offset 290 is 90 away and 0 is 200 away, so the panel settles near
        // 290.
        Assert.InRange(snap.panel.anchoredPosition.y, 289, 291);

        snap.panel.anchoredPosition = new Vector2(0, 700);
        Wall.Frames(60);
        // From 700, the nearest offset 580 lies past the upper limit, so the panel stops at 500.
        Assert.InRange(snap.panel.anchoredPosition.y, 499, 501);
    }

    [Fact]
    public void HorizontalSnapSettlesOnNearerItemWithinLimits()
    {
        ScrollRect_X_Snap snap = HorizontalSnap(600);
        Wall.Frames(60);
        Assert.InRange(snap.panel.anchoredPosition.x, 909, 911);
        // distRePos holds the negated x of each item, which are the panel positions that centre
        // each one.
        Assert.Equal(new float[] { 910, 0, -910 }, snap.distRePos);

        snap.panel.anchoredPosition = new Vector2(-800, 0);
        Wall.Frames(60);
        // From −800 the nearest position is −910, but Min_Limint holds the panel at −500.
        Assert.InRange(snap.panel.anchoredPosition.x, -501, -499);
    }

    [Fact]
    public void SnapsHoldStillWhileDraggingOrOff()
    {
        ScrollRect_Snap y = VerticalSnap(200);
        ScrollRect_X_Snap x = HorizontalSnap(600);
        // While a drag is running neither snap moves the panel. Setting IsThree to false also
        // holds it still, and setting IsThree back to true lets the snap start again.
        y.OnBeginDrag(new UnityEngine.EventSystems.PointerEventData());
        x.OnBeginDrag(new UnityEngine.EventSystems.PointerEventData());
        Wall.Frames(30);
        Assert.Equal(200, y.panel.anchoredPosition.y);
        Assert.Equal(600, x.panel.anchoredPosition.x);

        y.OnEndDrag(null);
        x.OnEndDrag(null);
        y.IsThree = false;
        x.IsThree = false;
        Wall.Frames(30);
        Assert.Equal(200, y.panel.anchoredPosition.y);
        Assert.Equal(600, x.panel.anchoredPosition.x);

        y.IsThree = true;
        x.IsThree = true;
        Wall.Frames(30);
        Assert.NotEqual(200, y.panel.anchoredPosition.y);
        Assert.NotEqual(600, x.panel.anchoredPosition.x);
    }
}
