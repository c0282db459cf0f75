/*
 * Serializable settings for one camera shot, plus the layout of its bar in an editor timeline.
 * Length, in sixtieths of a second, is the hub. Its setter resizes the bar, and Duration and the
 * automatic title are computed from it. Choosing QuickCut or StopForCombat forces a fixed Length
 * and locks resizing. TimelineGUI draws the bar as a button sized to Length, Resizable lets a drag
 * on the red handle change Length, and MasterCamera reads Transition, Length, the fade flags,
 * EnemyList and TransitionCurve during playback.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Timeline
{
    [SerializeField] private int m_length;
    [SerializeField] private Color m_color = Color.white;
    [SerializeField] private Rect m_barRect = new Rect();
    /// <summary>
    /// True from a mouse-down on the handle until the next mouse-up; while set, the handle is
    /// neither re-anchored nor drawn.
    /// </summary>
    [SerializeField] public bool currentlyResizing = false;

    [SerializeField] private Rect m_resizeHandle = new Rect();
    [SerializeField] private Rect m_lastButton = new Rect();
    /// <summary>
    /// Set when the bar's button is clicked; nothing here clears it.
    /// </summary>
    [SerializeField] public bool m_showProperties = false;
    [SerializeField] private string m_title = string.Empty;
    [SerializeField] private transitionType m_currentTransition;
    [SerializeField] private float m_duration;
    [SerializeField] private float m_speed;
    [SerializeField] private bool m_fadeIn;
    [SerializeField] private bool m_fadeOut;
    [SerializeField] private bool m_isFading;
    /// <summary>
    /// Set for QuickCut and StopForCombat, which have fixed lengths; Resizable ignores input while
    /// it is set.
    /// </summary>
    [SerializeField] private bool m_lockLength;
    [SerializeField] private List<EnemyController> m_enemyList = new List<EnemyController>();
    [SerializeField] private int m_enemyCount = 0;
    [SerializeField] private AnimationCurve m_transitionCurve = new AnimationCurve();

    //--------------------------------------------------

    public Timeline()
    {
        // Default shot: one second long and linear. The Transition setter builds the automatic
        // title, here 1:0 [0], and the final curve maps progress 0..1 unchanged.
        Length = 60;
        BarColor = Color.white;
        Transition = transitionType.Linear;
        BarRect = new Rect(0, 50, Length, 30);
        // The handle starts 2 pixels inside the bar's right edge.
        m_resizeHandle = new Rect(BarRect.width - 2, 50, 5, 30);
        Duration = Length;
        Title = string.Empty;
        m_lockLength = false;
        TransitionCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    }

    //--------------------------------------------------

    public Timeline(int length, Color barColor, transitionType currentType, Rect barRect)
    {
        // Transition is set after Length, so QuickCut or StopForCombat replace the given length
        // with 80 or 130. BarRect is set after both, so the bar keeps barRect's width whatever
        // Length ends up as. TransitionCurve keeps its keyless initial value.
        Length = length;
        BarColor = barColor;
        Title = string.Empty;
        Transition = currentType;
        BarRect = barRect;
        m_resizeHandle = new Rect(BarRect.x + BarRect.width + 2, BarRect.y, 5, 30);
        Duration = Length;
    }

    //--------------------------------------------------

    public int Length
    {
        get
        {
            return m_length;
        }

        set
        {
            // Lengths below 1 become 2, so dragging to the left of the bar gives 2 instead of a
            // zero or negative length.
            if (value < 1)
                value = 2;

            m_length = value;
            // Keeps the bar's width equal to Length.
            BarRect = new Rect(BarRect.x, BarRect.y, value, BarRect.height);
        }
    }

    //--------------------------------------------------

    public Color BarColor
    {
        get
        {
            return m_color;
        }

        set
        {
            m_color = value;
        }
    }

    //--------------------------------------------------

    public Rect BarRect
    {
        get
        {
            return m_barRect;
        }

        set
        {
            m_barRect = value;
        }
    }

    //--------------------------------------------------

    public Rect ResizeRect
    {
        get
        {
            return m_resizeHandle;
        }

        set
        {
            m_resizeHandle = value;
        }
    }

    //--------------------------------------------------

    public Rect ButtonRect
    {
        get
        {
            return m_lastButton;
        }

        set
        {
            m_lastButton = value;
        }
    }

    //--------------------------------------------------

    public float Position
    {
        get
        {
            return m_barRect.x;
        }

        set
        {
            m_barRect = new Rect(value, m_barRect.y, m_barRect.width, m_barRect.height);
            m_resizeHandle = new Rect(BarRect.x + BarRect.width - 2, BarRect.y, 5, 30);
        }
    }

    //--------------------------------------------------

    public float Duration
    {
        get
        {
            // Duration is recomputed from Length on every read, so it cannot drift from it. The
            // setter takes sixtieths and stores seconds: Length 150 reads as 2.5.
            Duration = Length;
            return m_duration;
        }

        set
        {
            m_duration = value / 60f;
        }
    }

    //--------------------------------------------------

    public float Speed
    {
        get
        {
            return m_speed;
        }
        set
        {
            // Stored per second of shot: setting 4 on a Length 120 shot stores 4 / 2 = 2.
            m_speed = value / (Length / 60f);
        }
    }

    //--------------------------------------------------

    public string Title
    {
        get
        {
            return m_title;
        }

        set
        {
            // An empty title is replaced by the whole seconds, the remainder of Length in
            // sixtieths and the stored speed: Length 150 with speed 0 gives 2:30 [0].
            if (value != string.Empty)
                m_title = value;
            else
                m_title = ((int)Duration).ToString() + ":" + (Length % 60) + " [" + m_speed + "]";
        }
    }

    //--------------------------------------------------

    public transitionType Transition
    {
        get
        {
            return m_currentTransition;
        }
        set
        {
            m_currentTransition = value;

            // Fixed-length transitions get a set title and length and lock resizing. Any other
            // transition unlocks and gets the automatic title, built from the current Length
            // because Title is set first.
            if (value == transitionType.QuickCut)
            {
                Title = "QuickCut ->";
                Length = 80;
                m_lockLength = true;
            }
            else if (value == transitionType.StopForCombat)
            {
                Title = "[Stop For Combat]";
                Length = 130;
                m_lockLength = true;
            }
            else
            {
                Title = string.Empty;
                m_lockLength = false;
            }
        }
    }

    //--------------------------------------------------

    public bool FadeIn
    {
        get
        {
            return m_fadeIn;
        }

        set 
        {
            m_fadeIn = value;
        }
    }

    //--------------------------------------------------

    public bool FadeOut
    {
        get
        {
            return m_fadeOut;
        }

        set
        {
            m_fadeOut = value;
        }
    }

    //--------------------------------------------------

    public bool IsFading
    {
        get
        {
            return m_isFading;
        }

        set
        {
            m_isFading = value;
        }
    }

    //--------------------------------------------------

    public List<EnemyController> EnemyList
    {
        get
        {
            return m_enemyList;
        }

        set
        {
            m_enemyList = value;
        }
    }

    //--------------------------------------------------

    public int EnemyCount
    {
        get
        {
            return m_enemyCount;
        }

        set
        {
            m_enemyCount = value;
        }
    }

    //--------------------------------------------------

    public AnimationCurve TransitionCurve
    {
        get
        {
            return m_transitionCurve;
        }
        set
        {
            m_transitionCurve = value;
        }
    }
    //--------------------------------------------------

    public void Resizable(Event i_Mouse)
    {
        if (m_lockLength == false)
        {
            // A drag starts only with a mouse-down inside the handle and ends with any mouse-up.
            if (ResizeRect.Contains(i_Mouse.mousePosition) && i_Mouse.type == EventType.MouseDown)
                currentlyResizing = true;

            if (i_Mouse.type == EventType.MouseUp)
                currentlyResizing = false;

            // Length follows the pointer's distance from the bar's left edge: with the button at x
            // 100 and the mouse at 250, the length becomes 150.
            if (currentlyResizing)
                Length = (int)(i_Mouse.mousePosition.x - ButtonRect.x);
        }
    }

    //--------------------------------------------------

    public void TimelineGUI()
    {
        // Titles other than the fixed ones are rebuilt on each draw, so they track the current
        // Length.
        if (Transition != transitionType.QuickCut && Title != "Start ->" && Title != "[Stop For Combat]" && Title != "CheckPath ->")
           Title = string.Empty;

        // Clicking the bar, which is sized to Length, opens its properties.
        if (GUILayout.Button(Title,"Button",GUILayout.Width(Length), GUILayout.Height(30)))
            m_showProperties = true;

        // GetLastRect is the button just drawn. The handle sits Length - 1 past the button's left
        // x, which differs from that x whenever Length is above 1. The handle is therefore
        // re-anchored to the right edge on nearly every draw outside a drag.
        if (ResizeRect.x != GUILayoutUtility.GetLastRect().x && currentlyResizing == false)
        {
            ButtonRect = GUILayoutUtility.GetLastRect();
            ResizeRect = new Rect(ButtonRect.x + Length - 1, ButtonRect.y, 6, ButtonRect.height);
        }

        if (currentlyResizing == false)
        {
            // The handle is shown only for resizable shots, meaning not the start bar, quick cuts
            // or combat stops.
            if (Title != "Start ->" && Transition != transitionType.QuickCut && Transition != transitionType.StopForCombat)
            {
                GUI.color = Color.red;
                GUI.Box(ResizeRect, string.Empty);
            }
        }

        // Restores the default tint so later GUI code is not drawn red.
        GUI.color = Color.white;
    }
}
