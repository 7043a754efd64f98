using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace QWLib
{
    /// <summary>
    /// Shows the splash background and logo by downloading each picture from the asset path and
    /// swapping it into an existing Image.
    /// </summary>
    public class LogoManager : SingletonMonoBehaviorAutoCreateNoDestroy<LogoManager>, ILogoManager
    {
        public void SetBackImage(Image image)
        {
            StartCoroutine(onSetImage(image, "m4bc121g785sd4o7io332n"));
        }
        public void SetLogoImage(Image image)
        {
            StartCoroutine(onSetImage(image, "l2bcdefg785sad89i8946g"));
        }
        /// <summary>
        /// The image is hidden while the download runs and shown again afterwards even if the
        /// download failed, so a failed fetch leaves the old sprite visible.
        /// </summary>
        private IEnumerator onSetImage(Image image, string picPath)
        {
            //图片下载前先隐藏
            if (!image.IsNullOrDestroyed())
            {
                image.gameObject.SetActive(false);
            }

            string picUrl = string.Format("{0}{1}", GlobalTool.GetAssetPath(), picPath);
            WWW www = new WWW(picUrl);
            yield return www;

            if (www.isDone && www.error.IsNullOrEmpty())
            {
                SetImage(image, www.texture);
            }

            if (!image.IsNullOrDestroyed())
            {
                image.gameObject.SetActive(true);
            }
        }

        private bool SetImage(Image image, Texture2D picTexture)
        {
            if (picTexture.IsNullOrDestroyed())
            {
                return false;
            }
            if (image.IsNullOrDestroyed())
            {
                return false;
            }

            // Keeps the previous sprite's pivot so the replacement lines up the same way; a centre
            // pivot is used when there was no sprite. The old pivot is in pixels, so it is divided
            // by the old sprite's rect size, as Sprite.Create expects a normalized pivot.
            Vector2 oldPivot = new Vector2(0.5f, 0.5f);
            if (!image.sprite.IsNullOrDestroyed())
            {
                Rect oldRect = image.sprite.rect;
                oldPivot = new Vector2(image.sprite.pivot.x / oldRect.width, image.sprite.pivot.y / oldRect.height);
            }
            // The new sprite covers the whole texture, e.g. a 512x256 picture gives a 512x256
            // rect.
            image.sprite = Sprite.Create(picTexture, new Rect(0, 0, picTexture.width, picTexture.height), oldPivot);

            return true;
        }
    }
}
