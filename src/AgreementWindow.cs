/*
 * Shows a service or privacy agreement as numbered pages in a scrolling text view. onShow takes
 * the agreement type from the window data and sets the title, and onStart then looks up a download
 * URL for that type. With no URL, or when the download yields no entries, the entries come from
 * the local dictionary tables instead. Each entry is one page: SetCurPageContent shows its text,
 * resizes the scroll content to fit and updates the page label, while the prev and next buttons
 * step within 1 to Count.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using QWData;
using LanvoVex;
using QWLib;
using UnityEngine;
using ValbeRo;

// 协议界面
public class AgreementWindow : WindowBase
{
    public enum AgreementType
    {
        ServiceProtocol,    // 服务协议
        SecretProtocol      // 隐私协议
    }

    private QWText _title;
    private QWText _agreementContent;
    private QWButton _btnPrev;
    private QWButton _btnNext;
    private QWText _txtPage;
    /// <summary>
    /// Original text rect size from the prefab, kept as the baseline so each page's resize is
    /// measured from it rather than from the previous page.
    /// </summary>
    private Vector2 _textSizeDelta;
    private RectTransform _contentRectTransform;
    /// <summary>
    /// Original content rect size, the baseline paired with _textSizeDelta.
    /// </summary>
    private Vector2 _contenSizeDelta;

    private AgreementType _agreementType;
    /// <summary>
    /// One-based number of the page on screen; it changes only when a page is actually shown.
    /// </summary>
    private int _curPage;
    /// <summary>
    /// Only the list that matches _agreementType is filled.
    /// </summary>
    private List<tDictAgreement> _tDictAgreementList;
    private List<tDictAgreementSecret> _tDictAgreementSecretList;

    protected override void OnInitView()
    {
        base.OnInitView();
        _title = UITools.findChild<QWText>(_window, "Title/Name");
        _agreementContent = UITools.findChild<QWText>(_window, "Scroll View/Viewport/Content/QWText");
        _textSizeDelta = _agreementContent.GetComponent<RectTransform>().sizeDelta;
        _contentRectTransform = UITools.findChild<RectTransform>(_window, "Scroll View/Viewport/Content");
        _contenSizeDelta = _contentRectTransform.sizeDelta;
        _btnPrev = UITools.findChild<QWButton>(_window, "Page/BtnPrev");
        _btnNext = UITools.findChild<QWButton>(_window, "Page/BtnNext");
        _txtPage = UITools.findChild<QWText>(_window, "Page/TxtPage");

        _btnPrev.onClickFunc = OnBtnPrevClick;
        _btnNext.onClickFunc = OnBtnNextClick;
    }

    protected override void onShow()
    {
        base.onShow();

        // With no data, the last type is kept, which starts as ServiceProtocol.
        if (data != null)
        {
            _agreementType = (AgreementType)data;
        }

        if (_agreementType == AgreementType.ServiceProtocol)
        {
            _title.text = LanguageManager.getValueEx(10210000);
        }
        else
        {
            _title.text = LanguageManager.getValueEx(10210001);
        }
    }

    protected override void onStart()
    {
        base.onStart();
        // Loading reads _agreementType, so the type must already be set when this runs.
        InitAgreement();
    }

    private void SetCurPageContent(int curPage)
    {
        if (AgreementType.ServiceProtocol == _agreementType)
        {
            // Pages are one-based, so page n reads index n-1; with 3 entries, page 3 reads index 2
            // and page 4 is ignored, leaving the current page in place.
            if (_tDictAgreementList.Count > curPage - 1)
            {
                // The text is assigned first so that preferredHeight reflects this page. The
                // content then grows or shrinks by the gap between that height and the original
                // text height: content 800, text 600 and preferred 900 give content 1100 and a
                // text rect 900 tall.
                _agreementContent.text = _tDictAgreementList[curPage - 1].Note;

                // 重新调整content高度
                _contentRectTransform.sizeDelta = new Vector2(_contenSizeDelta.x, _contenSizeDelta.y - (_textSizeDelta.y - _agreementContent.preferredHeight));
                _agreementContent.GetComponent<RectTransform>().sizeDelta = new Vector2(_textSizeDelta.x, _agreementContent.preferredHeight);

                // 更新页数情况
                _curPage = curPage;
                // Shows, for example, "2/5".
                _txtPage.text = string.Format("{0}/{1}", curPage, _tDictAgreementList.Count);
            }
        }
        else
        {
            // Same bounds, resizing and page label as the service branch, applied to the privacy
            // list.
            if (_tDictAgreementSecretList.Count > curPage - 1)
            {
                _agreementContent.text = _tDictAgreementSecretList[curPage - 1].Note;

                // 重新调整content高度
                _contentRectTransform.sizeDelta = new Vector2(_contenSizeDelta.x, _contenSizeDelta.y - (_textSizeDelta.y - _agreementContent.preferredHeight));
                _agreementContent.GetComponent<RectTransform>().sizeDelta = new Vector2(_textSizeDelta.x, _agreementContent.preferredHeight);

                // 更新页数情况
                _curPage = curPage;
                _txtPage.text = string.Format("{0}/{1}", curPage, _tDictAgreementSecretList.Count);
            }
        }
    }

    private void OnBtnPrevClick()
    {
        // Stops at the first page.
        if (_curPage > 1)
        {
            SetCurPageContent(_curPage - 1);
        }
    }

    private void OnBtnNextClick()
    {
        if (AgreementType.ServiceProtocol == _agreementType)
        {
            // Stops at the last page of whichever list is active.
            if (_curPage < _tDictAgreementList.Count)
            {
                SetCurPageContent(_curPage + 1);
            }
        }
        else
        {
            if (_curPage < _tDictAgreementSecretList.Count)
            {
                SetCurPageContent(_curPage + 1);
            }
        }
    }

    private void InitAgreement()
    {
        RuleType ruleType;
        string url;
        // Any type other than ServiceProtocol is treated as the privacy agreement.
        switch (_agreementType)
        {
            case AgreementType.ServiceProtocol:
                ruleType = RuleType.Type_AgreementV2;
                url = DataModule<DataRule>.Instance.GetUrlByRuleType(ruleType);
                break;

            case AgreementType.SecretProtocol:
            default:
                ruleType = RuleType.Type_AgreementSecret;
                url = DataModule<DataRule>.Instance.GetUrlByRuleType(ruleType);
                break;
        }

        // An empty or missing URL means no remote copy is configured, so the local tables are used
        // straight away.
        if (url.IsNullOrEmpty())
        {
            LoadDataFromLocal();
        }
        else
        {
            LoadDataFromServer(url);
        }
    }

    private void LoadDataFromLocal()
    {
        switch (_agreementType)
        {
            case AgreementType.ServiceProtocol:
                _tDictAgreementList = DictManager.Instance.getDictList<tDictAgreement>();
                break;

            case AgreementType.SecretProtocol:
            default:
                _tDictAgreementSecretList = DictManager.Instance.getDictList<tDictAgreementSecret>();
                break;
        }

        // Always starts at page 1, whatever page was shown before.
        SetCurPageContent(1);
    }

    private void LoadDataFromServer(string url)
    {
        // The result arrives later in OnDownloadCallback, which shows page 1 or falls back to the
        // local tables.
        CdnFileManager.Instance.DownloadFile(url, true, OnDownloadCallback, 30u);
    }

    /// <summary>
    /// Reads a JSON file under the asset path with WWW and parses it into the service list only,
    /// whatever the current type is. An empty result falls back to the local service table.
    /// </summary>
    IEnumerator ReadJson(string path)
    {
        var li = string.Format("{0}{1}", GlobalTool.GetAssetPath(), path);
        WWW www = new WWW(li);
        yield return www;

        string content = www.text;

        _tDictAgreementList = ConvertData(content);
        if (_tDictAgreementList.Count == 0)
        {
            _tDictAgreementList = DictManager.Instance.getDictList<tDictAgreement>();
        }

        SetCurPageContent(1);
    }

    private void OnDownloadCallback(HttpResult ret, HttpFile file)
    {
        string content = string.Empty;
        // On failure, or with no text, the lists stay as they were, and the checks below decide
        // whether to fall back to the local tables.
        if (ret == HttpResult.Succ)
        {
            HttpTxt txt = (HttpTxt)file;
            if (txt != null && !txt.strContent.IsNullOrDestroyed())
            {
                content = txt.strContent;

                if (_agreementType == AgreementType.ServiceProtocol)
                {
                    _tDictAgreementList = ConvertData(content);
                }
                else
                {
                    _tDictAgreementSecretList = ConvertDataEx(content);
                }
            }
        }

        if (_agreementType == AgreementType.ServiceProtocol)
        {
            // A list that is still null or came back empty switches to the local table.
            if (_tDictAgreementList == null || _tDictAgreementList.Count == 0)
            {
                LoadDataFromLocal();
            }
            else
            {
                SetCurPageContent(1);
            }
        }
        else
        {
            if (_tDictAgreementSecretList == null || _tDictAgreementSecretList.Count == 0)
            {
                LoadDataFromLocal();
            }
            else
            {
                SetCurPageContent(1);
            }
        }
    }

    /// <summary>
    /// Each element of the parsed JSON becomes one page through init, in array order. When the
    /// parsed data is null, the list is empty, which callers treat as a reason to fall back to the
    /// local table.
    /// </summary>
    private List<tDictAgreement> ConvertData(string content)
    {
        var tDictAgreementList = new List<tDictAgreement>();

        JsonData jsonData = JsonExtension.ToJsonData(content);
        if (!jsonData.IsNullOrDestroyed())
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                var dict = new tDictAgreement();
                dict.init(jsonData[i]);
                tDictAgreementList.Add(dict);
            }
        }

        return tDictAgreementList;
    }

    /// <summary>
    /// Same conversion as ConvertData, building privacy entries instead.
    /// </summary>
    private List<tDictAgreementSecret> ConvertDataEx(string content)
    {
        var tDictAgreementSecretList = new List<tDictAgreementSecret>();

        JsonData jsonData = JsonExtension.ToJsonData(content);
        if (!jsonData.IsNullOrDestroyed())
        {
            for (int i = 0; i < jsonData.Count; i++)
            {
                var dict = new tDictAgreementSecret();
                dict.init(jsonData[i]);
                tDictAgreementSecretList.Add(dict);
            }
        }

        return tDictAgreementSecretList;
    }
}
