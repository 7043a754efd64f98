/*
 * Declares the localization contract. It reads and switches the current language, looks up strings
 * by int id or by string key, and loads sprites by source name.
 */
using UnityEngine;

namespace QWLib
{
	public enum RETURN_TYPE
	{
		KEY=0,
		VALUE=1,
		EMPTY=2,
	}
	
	public interface ILanguageManager
	{
		LanuageItem getCurLangType();
		
		LanuageItem[] getLanguages();
		
		bool switchLanguage(LanuageItem item);
		
		string getString(int id);
		
		string getString(string key);
		
		/// <summary>
		/// The RETURN_TYPE argument defaults to VALUE.
		/// </summary>
		void setReturnType(RETURN_TYPE type = RETURN_TYPE.VALUE);

		/// <summary>
		/// Callback form of the key lookup: the result is delivered through
		/// LanguageManager.LanguageFunc instead of being returned.
		/// </summary>
		void getString(string key,LanguageManager.LanguageFunc func);

        Sprite getSprite(string sourceName, System.Action cb = null);
	}
}
