/*
 * Holds profile fields of a linked account and stores them as a nested Hashtable inside the
 * account's save table under the "facebookData" key. Serialize writes every field, replacing any
 * earlier entry under that key. Deserialize reads them back field by field.
 */
using System;
using System.Collections;
using UnityEngine;

public class FacebookData 
{

	//Save Members//

	string name = string.Empty;
	string link = string.Empty;
	string gender = string.Empty;
	string locale = string.Empty;
	string hometown = string.Empty;
	string userId = string.Empty;
	int minAge;
	int maxAge;
	int timezone;
	bool verified;


	//-------------//

		#region Properties
		public int MinAge
		{
				get
				{
						return minAge;
				}
				set
				{
						minAge = value;
				}
		}
		public int MaxAge
		{
				get
				{
						return maxAge;
				}
				set
				{
						maxAge = value;
				}
		}
		public int Timezone
		{
				get
				{
						return timezone;
				}
				set
				{
						timezone = value;
				}
		}
		public string Name
		{
				get
				{
						return name;
				}
				set
				{
						name = value;
				}
		}
		public string Link
		{
				get
				{
						return link;
				}
				set
				{
						link = value;
				}
		}
		public string Gender
		{
				get
				{
						return gender;
				}
				set
				{
						gender = value;
				}
		}
		public string Locale
		{
				get
				{
						return locale;
				}
				set
				{
						locale = value;
				}
		}
		public string Hometown
		{
				get
				{
						return hometown;
				}
				set
				{
						hometown = value;
				}
		}
		public bool Verified
		{
				get
				{
						return verified;
				}
				set
				{
						verified = value;
				}
		}
		public string UserId
		{
				get
				{
						return userId;
				}
				set
				{
						userId = value;
				}
		}
		#endregion

		public void Serialize(Hashtable accountHT)
		{
				Hashtable ht = new Hashtable();
				ht["userId"] = userId;
				ht["minAge"] = minAge;
				ht["maxAge"] = maxAge;
				ht["timezone"] = timezone;
				ht["name"] = name;
				ht["link"] = link;
				ht["gender"] = gender;
				ht["locale"] = locale;
				ht["hometown"] = hometown;
				ht["verified"] = verified;
				accountHT["facebookData"] = ht;
		}

		public void Deserialize(Hashtable ht)
		{
				// When the nested table is absent, nothing changes. Inside it, each absent key
				// leaves that field at its current value, so loading a partial table does not
				// reset the other fields.
				if (ht.ContainsKey("facebookData"))
				{
						// The entry must be a Hashtable; any other stored type makes this cast
						// throw.
						Hashtable fData = (Hashtable)ht["facebookData"];
						if(fData.ContainsKey("userId"))
						{
								// Unlike the other strings, userId is cast directly, so a
								// non-string value throws here instead of being converted.
								userId = (string)fData["userId"];
						}
						if(fData.ContainsKey("minAge"))
						{
								minAge = Convert.ToInt32(fData["minAge"]);
						}
						if(fData.ContainsKey("maxAge"))
						{
								maxAge = Convert.ToInt32(fData["maxAge"]);
						}
						if(fData.ContainsKey("timezone"))
						{
								timezone = Convert.ToInt32(fData["timezone"]);
						}

						if(fData.ContainsKey("name"))
						{
								// Convert.ToString turns numbers or other stored types into text
								// rather than failing.
								name = Convert.ToString(fData["name"]);
						}
						if(fData.ContainsKey("link"))
						{
								link = Convert.ToString(fData["link"]);
						}
						if(fData.ContainsKey("gender"))
						{
								gender = Convert.ToString(fData["gender"]);
						}
						if(fData.ContainsKey("locale"))
						{
								locale = Convert.ToString(fData["locale"]);
						}
						if(fData.ContainsKey("hometown"))
						{
								hometown = Convert.ToString(fData["hometown"]);
						}
						if(fData.ContainsKey("verified"))
						{
								verified = Convert.ToBoolean(fData["verified"]);
						}
				}
		}
}
