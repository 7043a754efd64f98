/*
 * Flashes a character's renderers with a reddish hurt tint that fades back to white, and can move
 * them to another layer. onHurt sets BEGIN, which enables the component, applies the tint and
 * moves straight to DOING with a fresh timestamp. Update then blends the color until 0.1 seconds
 * have passed and switches to END, which restores white and disables the component so Update stops
 * running. useImage picks either the UI Images under body/Role or all child SpriteRenderers, and
 * both lists are fetched on first use and cached.
 */
using System;
using UnityEngine;

public class FishColor : MonoBehaviour
{

    public bool useImage = false;
    SpriteRenderer[] _theList = null;
    UnityEngine.UI.Image[] _imageList = null;

    SpriteRenderer[] theList
    {
        get
        {
            // An empty result is not kept as final; it is fetched again on each access until at
            // least one renderer is found.
            if (_theList == null || _theList.Length == 0)
                _theList = gameObject.GetComponentsInChildren<SpriteRenderer>();
            return _theList;
        }
    }

    UnityEngine.UI.Image[] imageList
    {
        get
        {
            if (_imageList == null || _imageList.Length == 0)
            {
                _imageList = transform.FindChildObj("body/Role").GetComponentsInChildren<UnityEngine.UI.Image>();
            }
            return _imageList;
        }
    }

    float MAX_CHG_COLOR = 0.1f;
    COLOR_STATE _state = COLOR_STATE.END; // 状态
    DateTime _stateTime = DateTime.Now;
    enum COLOR_STATE
    {
        IDIE = 0,
        BEGIN,
        DOING,
        END,
    }
    static Color s_hurtColor = new Color(0.6039216f, 0.29803923f, 0.29803923f);  // #9A4C4C

    void Start()
    {
        init();
    }

    public void init()
    {
        // Starting in END resets the renderers to white and disables the component, so Update does
        // nothing until onHurt is called.
        state = COLOR_STATE.END;
    }

    COLOR_STATE state
    {
        get { return _state; }
        set
        {
            switch (value)
            {
                case COLOR_STATE.BEGIN:
                    {
                        enabled = true;
                        setColor(s_hurtColor);
                        // Setting DOING through the property stores that state and its start time;
                        // the return keeps BEGIN from overwriting them.
                        state = COLOR_STATE.DOING;
                        return;
                    }
                case COLOR_STATE.END:
                    {
                        enabled = false;
                        setColor(Color.white);
                        break;
                    }
            }
            _state = value;
            _stateTime = DateTime.Now;
        }
    }

    void setColor(Color color)
    {
        int n = 0;
        if (useImage)
        {
            n = imageList.Length;
            for (int i = 0; i < n; ++i)
            {
                // Children named shadow keep their own color.
                if (imageList[i].gameObject.name != "shadow")
                {
                    imageList[i].color = color;
                }
            }
        }
        else
        {
            n = theList.Length;
            for (int i = 0; i < n; ++i)
            {
                if (theList[i].gameObject.name != "shadow")
                {
                    theList[i].color = color;
                }
            }
        }
    }

    void Update()
    {
        if (state == COLOR_STATE.DOING)
        {
            TimeSpan span = DateTime.Now - _stateTime;
            if (span.TotalSeconds > MAX_CHG_COLOR)
            {
                state = COLOR_STATE.END;
                return;
            }
            // The blend factor is the elapsed seconds, which is at most 0.1 here. At 0.05 s the
            // tint is 5% of the way to white, and once 0.1 s has passed END sets full white.
            setColor(Color.Lerp(s_hurtColor, Color.white, (float)(DateTime.Now - _stateTime).TotalSeconds));
        }
    }

    public void onHurt()
    {
        state = COLOR_STATE.BEGIN;
    }


    public void SetLayer(string layer)
    {
        int layerIndex = LayerMask.NameToLayer(layer);
        int n = 0;
        if (useImage)
        {
            n = imageList.Length;
            for (int i = 0; i < n; i++)
            {
                imageList[i].gameObject.layer = layerIndex;
            }
        }
        else
        {
            n = theList.Length;
            for (int i = 0; i < n; i++)
            {
                theList[i].gameObject.layer = layerIndex;
            }
        }
    }
}
