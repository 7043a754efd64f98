/*
 * Image that, while playing, swaps its sprite for the one LanguageManager returns for sourceName,
 * only when isMultiLanguage is on and sourceName is non-empty.
 */
using QWLib;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class QWImage : Image
{
    [SerializeField]
    public bool isMultiLanguage;
    public string sourceName;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Start()
    {
        base.Start();
        if (Extension.IsNullOrDestroyed(LanguageManager.Instance))
        {
            // One delayed retry if the manager isn't ready yet. Invoke looks up setSprite by name,
            // so renaming that method silently breaks this path.
            Invoke("setSprite", 0.1f);
        }
        else
        {
            setSprite();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void setSprite()
    {
        if (this.isMultiLanguage && Application.isPlaying 
            && !Extension.IsNullOrEmpty(this.sourceName))
        {
            this.sprite = LanguageManager.Instance.getSprite(this.sourceName, null);
        }
    }
}
