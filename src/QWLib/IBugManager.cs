/*
 * Suggestion feedback requests: fetch the suggestion number, submit text, and read history.
 */
using LitJson;
using UnityEngine;

namespace QWLib
{
    public interface IBugManager
    {
        void ReqSuggestNumber();
        void ReqSuggestSubmit(string text);
        void ReqSuggestHistory();
    }
}
