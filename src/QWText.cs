/*
 * Text that, while playing, can load its string from LanguageManager at Start by a positive
 * langKey. Whenever text is assigned with isAutoLayout on, it resizes itself and an optional
 * companion RectTransform to fit the content.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class QWText : Text
{
    [SerializeField]
    public bool isMultiLanguage;
    [SerializeField]
    public int langKey;
    [SerializeField]
    public bool isAutoLayout;
    [SerializeField]
    public bool isWidthVariable;
    [SerializeField]
    public float maxWidth;
    [SerializeField]
    public float widthSpace;
    [SerializeField]
    public float heightSpace;
    [SerializeField]
    public RectTransform obj;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        if (Application.isPlaying && this.isMultiLanguage)
        {
            if (this.langKey > 0)
            {
                // This goes through the overridden setter, so auto layout also runs on the
                // localized string.
                text = LanguageManager.getValueEx(langKey);
            }
        }
    }

    public int id
    {
        // This is the instance ID of the Transform, not of this component.
        get { return this.transform.GetInstanceID(); }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override string text
    {
        get { return base.text; }
        set
        {
            base.text = value;
            if (this.isAutoLayout)
            {
                autoLayout();
            }
        }
    }
    
    public void autoLayout()
    {
        // Preferred size plus padding. The height always follows the content, while the width
        // depends on isWidthVariable.
        float width = preferredWidth + widthSpace;
        float height = preferredHeight + heightSpace;

        if (this.isWidthVariable)
        {
            if (maxWidth > 0)
            {
                // Caps the content width. Preferred 300, maxWidth 200 and widthSpace 10 give 210
                // before the extra 4.
                width = Mathf.Min(preferredWidth, maxWidth) + widthSpace;
            }
            width += 4f;
            height += 4f;
            base.rectTransform.sizeDelta = new Vector2(width, height);
        }
        else
        {
            var size = base.rectTransform.sizeDelta;
            // Fixed width: this object's own size is left untouched, and only obj gets the current
            // width plus widthSpace.
            width = size.x + widthSpace;
        }
        // obj is optional. In the variable-width case it receives exactly this object's new size.
        if (obj != null)
        {
            obj.sizeDelta = new Vector2(width, height);
        }
    }
}
