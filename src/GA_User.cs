/// <summary>
/// Builds a user-profile record for analytics. Each of the three public NewUser overloads passes
/// its arguments to CreateNewUser, with null for the fields it does not take. CreateNewUser copies
/// each given value into a Hashtable, keyed by names from GA_ServerFieldTypes.Fields, and hands it
/// to GA_Queue under the GA_User category. No record is queued when no field is given.
/// </summary>
public class GA_User
{
	/// <summary>
	/// Only Male and Female add a gender entry; Unknown leaves the field out.
	/// </summary>
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}

	public void NewUser(Gender gender, int? birth_year, int? friend_count)
	{
		// Fills all fifteen string fields with null, so only gender, birth year and friend count
		// can appear in the record.
		CreateNewUser(gender, birth_year, friend_count, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
	}

	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device,
		string os, string osVersion, string sdk, string android_adID)
	{
		// The seven install and facebookID fields get null, while android_adID is passed as the
		// last argument.
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, null, null, null, null, null, null, null, android_adID);
	}
	public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device,
		                  string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign,
		                  string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		CreateNewUser(gender, birth_year, friend_count, ios_id, android_id, platform, device, os, osVersion, sdk, installPublisher, installSite, installCampaign, installAdgroup, installAd, installKeyword, facebookID, android_adID);
	}

	private void CreateNewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device,
                                          string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign,
                                          string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
	{
		// Hashtable.Add throws if a key is already present, so two FieldType values mapping to the
		// same name in Fields would make this method fail.
		System.Collections.Hashtable data = new System.Collections.Hashtable();

		if (gender == Gender.Male)
		{
			// Gender is stored as the char 'M' or 'F', while every other value is a string.
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
		}
		else if (gender == Gender.Female)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
		}
		// A birth year of 0 counts as absent, like null; 1990 is stored as "1990".
		if (birth_year != null && birth_year != 0)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
		}
		// Unlike birth_year, a friend count of 0 is still recorded, as "0".
		if (friend_count != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
		}

		// String fields are checked only for null, so an empty string is still added.
		if (ios_id != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);
		}

		if (android_id != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);
		}

		if (platform != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform);
		}

		if (device != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device);
		}

		if (os != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os);
		}

		if (osVersion != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion);
		}

		if (sdk != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);
		}

		if (installPublisher != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);
		}

		if (installSite != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);
		}

		if (installCampaign != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);
		}

		if (installAdgroup != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);
		}

		if (installAd != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);
		}

		if (installKeyword != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);
		}

		if (facebookID != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);
		}

		if (android_adID != null)
		{
			data.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);
		}

		// For example, NewUser(Gender.Unknown, null, null) builds an empty table and returns here
		// with a warning.
		if (data.Count == 0)
		{
			GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
			return;
		}
		GA_Queue.AddItem(data, GA_Submit.CategoryType.GA_User, false);
	}

}
