/*
 * Receives the UI Image components used for the logo and for the background.
 */
using UnityEngine.UI;

namespace QWLib
{
	public interface ILogoManager
	{
		void SetLogoImage(Image image);
		void SetBackImage(Image image);

	}
}
