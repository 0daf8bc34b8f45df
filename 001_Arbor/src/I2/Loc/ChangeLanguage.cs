/*
 * These components switch the current localization language in three ways: on an OnClick message,
 * through named setter methods, or by cycling through all languages every three seconds. The
 * setters switch only when HasLanguage accepts the name.
 */
using UnityEngine;

namespace I2.Loc
{
	#region Classes
    public class SimpleButton : MonoBehaviour
    {
        public void OnMouseUp()
        {
            // Turns a mouse release on this object into an OnClick message, which components such
            // as dfSetLanguage handle. No receiver is required.
            gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }


    public class ToggleLanguage : MonoBehaviour
	{
		void Start() {
			Invoke ("test", 3);
		}

		void test() {
			var	Languages = LocalizationManager.GetAllLanguages();
			// A language missing from the list gives -1 and restarts at index 0. Otherwise the
			// index wraps; for example, index 2 of 3 languages becomes (2+1)%3 = 0.
			int mLanguageIndex = Languages.IndexOf(LocalizationManager.CurrentLanguage);
			if (mLanguageIndex<0)
				mLanguageIndex = 0;
			else
				mLanguageIndex = (mLanguageIndex+1)%Languages.Count;
			LocalizationManager.CurrentLanguage = Languages[mLanguageIndex];

			Invoke ("test", 3);
		}
	}

	public class tk2dChangeLanguage : MonoBehaviour
	{
		public void SetLanguage_English (){ SetLanguage("English"); }
		public void SetLanguage_French  (){ SetLanguage("French");  }
		public void SetLanguage_Spanish (){ SetLanguage("Spanish"); }

		public void SetLanguage (string LangName)
		{
			if (LocalizationManager.HasLanguage(LangName, true, true))
			{
				LocalizationManager.CurrentLanguage = LangName;
			}
		}
	}

	public class dfSetLanguage : MonoBehaviour
    {
		public string Language;

        void OnClick()  
        {
            if (LocalizationManager.HasLanguage (Language, true, true))
            {
                LocalizationManager.CurrentLanguage = Language;
            }
        }
	}

	public class LanguagePopup : MonoBehaviour
	{
		public LanguageSource Source;
    }
	#endregion
}
