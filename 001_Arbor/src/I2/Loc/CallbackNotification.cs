/*
 * Replaces {PLAYER_COLOR} in the current main translation with the translation of the Color/Red
 * term. Null or empty translations are skipped.
 */
using UnityEngine;
using I2.Loc;

namespace I2.Loc
{
	public class CallbackNotification : MonoBehaviour 
	{	
		public void OnModifyLocalization()
		{
			if (string.IsNullOrEmpty (Localize.MainTranslation))
				return;

			string mPlayerColor = LocalizationManager.GetTermTranslation ("Color/Red");
			Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_COLOR}", mPlayerColor);
		}
	}
}
