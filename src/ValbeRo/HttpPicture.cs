/*
 * Downloads an image, optionally caches it, and shows it in a RawImage and/or an Image. SetUrl
 * picks JPG or PNG from the URL text. onRecvData takes the decoded texture and, when UseCache is
 * on and no cache file existed, re-encodes and saves it. It then assigns the texture to whichever
 * targets are set and reports Succ through both onCallback and the base _onFunc.
 */
using System;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using QWLib;

namespace ValbeRo
{
    public class HttpPicture : HttpFile
    {
        private enum PictureType
        {
            Unknown = 0,
            Png = 1,
            Jpg = 2
        }

        /// <summary>
        /// Stays Unknown when the URL contains neither '.jpg' nor '.png', for example '.jpeg'. In
        /// that case onRecvData does not set _saveData before saving.
        /// </summary>
        private PictureType _picType = PictureType.Unknown;

        public Image imageObj { get; set; }

        public RawImage rawImageObj { get; set; }

        protected override void onRecvData()
        {
            Texture2D texture = null;
            if (!_www.texture.IsNullOrDestroyed())
            {
                texture = _www.texture;
                if (UseCache && !_bHaveCache)
                {
                    if (_picType == PictureType.Jpg)
                        _saveData = texture.EncodeToJPG();
                    else if (_picType == PictureType.Png)
                        _saveData = texture.EncodeToPNG();
                    saveData(_saveData);
                }
            }
            else
            {
                // Only onCallback hears of the failure; the base _onFunc is not called.
                CallBack(HttpResult.Error);
                return;
            }

            if (!rawImageObj.IsNullOrDestroyed())
            {
                rawImageObj.texture = texture;
                rawImageObj.gameObject.SetActive(true);
            }
            Vector2 pivot = new Vector2(0.5f, 0.5f);
            if (!imageObj.IsNullOrDestroyed())
            {
                // Keeps the old sprite's pivot. That value is in pixels, so it is divided by the
                // old sprite's rect size, as Sprite.Create expects a normalized pivot, and the
                // default here is 0.5, 0.5.
                if (!imageObj.sprite.IsNullOrDestroyed())
                {
                    Rect oldRect = imageObj.sprite.rect;
                    pivot = new Vector2(imageObj.sprite.pivot.x / oldRect.width, imageObj.sprite.pivot.y / oldRect.height);
                }

                imageObj.gameObject.SetActive(true);
                imageObj.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), pivot);
            }
            if (onCallback != null)
                CallBack(HttpResult.Succ);
            base.onRecvData();
        }

        public override void SetUrl(string url)
        {
            base.SetUrl(url);
            // Matches the substring anywhere in the URL, so a query part can decide the type;
            // '.jpg' wins when both appear.
            string lowerUrl = url.ToLower();
            if (lowerUrl.Contains(".jpg")) _picType = PictureType.Jpg;
            else if (lowerUrl.Contains(".png")) _picType = PictureType.Png;
        }
    }
}
