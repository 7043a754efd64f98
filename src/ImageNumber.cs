/*
 * Displays the string in text as a row of digit sprites, one child Image per character. Update
 * redraws only when text differs from the last drawn value, and each redraw hides every child,
 * calls LoadAtlas again and reassigns sprites in character order.
 */
using UnityEngine;
using QWLib;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ImageNumber : MonoBehaviour
{
    public string text;

    private string NowValue;


    private string[] numList;

    public string AtlasPath = "Atlas/Common/CommonNum";
    public string spriteName = "commonnum_";

    private IAtlas numAtlas;

    Image[] ImageList;

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        ShowNumber();
    }

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        if (NowValue != text)
        {
            ShowNumber();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ShowNumber()
    {
        int count = transform.childCount; 
        ImageList = new Image[count];
        for (int i = 0; i < count; i++)
        {
            Transform tran = transform.GetChild(i);
            Image m = tran.GetComponent<Image>();
            ImageList[i] = m;
            tran.gameObject.SetActive(false);
        }

        numAtlas = AtlasManager.Instance.LoadAtlas(AtlasPath, false);

        numList = new string[text.Length];
        for (int n = 0; n < text.Length; n++)
        {
            string s = text.Substring(n, 1);

            numList[n] = s;

            // Each character picks its sprite by appending it to spriteName, so "7" looks up
            // "commonnum_7" with the default settings.
            Sprite sp = numAtlas.getSprite(spriteName + s, "png");

            // Extra characters clone the first child, which needs at least one child to exist;
            // clones are not added to ImageList but are counted as children on the next redraw.
            if (n >= ImageList.Length)
            {
                GameObject obj = Instantiate(ImageList[0].gameObject, transform);
                obj.GetComponent<Image>().sprite = sp;
            }
            else
            {
                ImageList[n].gameObject.SetActive(true);
                ImageList[n].sprite = sp;
                Debug.Log(sp);
            }
        }

        NowValue = text;
    }
}
