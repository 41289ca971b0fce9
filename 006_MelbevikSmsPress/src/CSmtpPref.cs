/*
 * Holds an SMTP preference together with the value it was constructed with, so setPreference can
 * replace it and restoreOriginalPreferences can go back to the first one. It also records when the
 * constructor or setPreference last ran.
 */
using System;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Provides a container class for Smtp server & port information as used in this application.
	/// </summary>
	public class CSmtpPref
	{
		public SMTPPreference.Preference EmailPreference;
		private SMTPPreference.Preference shadow_EmailPreference;
		private System.DateTime assigned;
		public CSmtpPref(SMTPPreference.Preference pref)
		{
			EmailPreference = pref;
			shadow_EmailPreference = pref; 
			assigned = System.DateTime.Now;
		}
		public void setPreference(SMTPPreference.Preference pref) 
		{
			EmailPreference = pref;
			assigned = System.DateTime.Now;
		}
		public void restoreOriginalPreferences() 
		{
			EmailPreference = shadow_EmailPreference;
		}
		public int LastAssignedTime() 
		{
			System.TimeSpan timeDifference = System.DateTime.Now.Subtract(assigned);
			// Whole minutes since the last constructor or setPreference call, truncated: 2 min 50
			// s gives 2. restoreOriginalPreferences does not reset this time.
			return (int)timeDifference.TotalMinutes;	
		}

	}
}
