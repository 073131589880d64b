// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems), not Unity's
// code: the members the scripts call. Nothing is drawn; the host's `screen` line shows what would be.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text="";
        public Color32 color;
        public int fontSize=14;

        // A plain measure: characters × font size
        public float preferredWidth => text.Length*fontSize;

        internal override string Shown()
        {
            return " text=\""+text.Replace("\r", "\\r").Replace("\n", "\\n")+"\"";
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        internal override string Shown()
        {
            if(sprite==null)
            {
                return "";
            }
            return sprite.texture==null? " sprite="+sprite.name : " sprite="+sprite.name+"["+sprite.texture.width+"x"+sprite.texture.height+"]";
        }
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick=new ButtonClickedEvent();

        internal override Component Clone()
        {
            var b=(Button) base.Clone();
            b.onClick=new ButtonClickedEvent();
            return b;
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> calls=new List<Action>();

            public void AddListener(Action call)
            {
                calls.Add(call);
            }

            public void Invoke()
            {
                foreach(Action call in calls.ToArray())
                {
                    call();
                }
            }
        }
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field with no clamping or change event, unlike Unity, whose value keeps to the
        /// slider's range and raises onValueChanged.
        /// </summary>
        public float value;

        internal override string Shown()
        {
            return " value="+value.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }

    // A drag moves the content along the axes that are on
    public class ScrollRect : Behaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool horizontal=true;
        public bool vertical=true;

        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
            if(content!=null)
            {
                // Adds the raw delta with no bounds, elasticity or inertia, unlike Unity's
                // ScrollRect, which limits content by its movement type.
                content.anchoredPosition+=new Vector2(horizontal? eventData.delta.x : 0, vertical? eventData.delta.y : 0);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        /// <summary>
        /// Sets current on Awake and never clears it, unlike Unity, which tracks event systems as
        /// they are enabled and disabled.
        /// </summary>
        void Awake()
        {
            current=this;
        }
    }

    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
