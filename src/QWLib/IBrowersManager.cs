/*
 * Ways to display a URL: showUrl for share pages, an external browser, or one of three web view
 * variants (plain, normal and service).
 */
using System;

namespace QWLib
{
    public interface IBrowersManager
    {
        /// <summary>
        /// 弹出浏览器浏览指定URL分享页面
        /// 如：Application.Instance.showUrl("http://www.baidu.com")
        /// </summary>
        /// <param name="strUrl"></param>
        void showUrl(String strUrl);

        void showByBrowser(String strUrl);

        void showWebView(String strUrl);

        void ShowNormalWebView(String strUrl);

        void ShowServiceWebView(String strUrl);
    }
}
