using System;
using System.ComponentModel;
using Microsoft.Win32;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.Text;

namespace TorroVia.Licensing
{
	/// <summary>
	/// This LicenseProvider allows for controlling how software components are dispatched 
	/// to unauthorized users. This LicenseProvider will save the verified license key
	/// at design-time, which means that a permanent license key will be stored with the
	/// using application (as opposed to a key which is only looked up in the registry
	/// during program execution). A simple message box will be displayed when no
	/// usable license is found.
	/// </summary>
	public class TorroViaLicenseProvider : LicenseProvider
	{
		/// <summary>
		/// This is a MachineScope ProductNames parameter. It is an ArrayList
		/// of all products (components). The strings in this list are the 
		/// ProductName of each LicensePacket (certificate) in a 
		/// HKEY_LOCAL_MACHINE/Software/TorroVia/Licenses subkey. This 
		/// ArrayList exists so that it may be accessed prior to the licenseed
		/// object's creation. When we are called, the string that identifies
		/// our component may be different than the string that is stored in
		/// our registry subkey.
		/// </summary>
		protected ArrayList _productnames = new ArrayList();
		private string _component = "";
		private string _publickey = System.Text.Encoding.Default.GetString(Convert.FromBase64String(_secret));
		private bool _showmsgs = true;

		private const string _secret = "";

		private static Hashtable _reglics = new Hashtable();

		/// <summary>
		/// Normal constructor. If the software is located in an ASP.NET application and the dll is referenced
		/// in the code behind file, the IDE will not be recognized as current executing domain so
		/// we make sure that the actual entry assembly is not set in which case this is recognized as an
		/// ASP application and no message boxes will be displayed. 
		/// </summary>
		public TorroViaLicenseProvider():base()
		{
			if(!this.InVisualStudio() && this.InAsp())
			{ // we don't want to show message boxes in web apps
				_showmsgs = false;
			}
		}

		private void ShowMessage(string message)
		{
			if(_showmsgs)
			{
				MessageBox.Show(message);
			}
		}
		private TorroViaLicensePacket GetHighestLicenseFromRegistry()
		{
			TorroViaLicensePacket ret = null;
			TorroViaLicensePacket tmp = null;
			if(!_reglics.Contains(_component))
			{
				RegistryKey key;
				key = Registry.LocalMachine.OpenSubKey("Software\\TorroVia\\Licenses\\");
				if(key != null)
				{
					object material;
					foreach(string pn in _productnames)
					{
						material = key.GetValue(pn);
						/* 
							* the GetValue method will return null if the 
							* subkey does not contain the value. We need
							* the value to be a REG_SZ type, which is a 
							* string and corresponding to the license data.
							* This data comes in a Base64 encoded string,
							* so we need to decode the data into a byte []
							* to process it, that is handled by our LicensePacket
							* class.
							*/ 
						if(material != null)
						{
							if (material.GetType().ToString().Equals("System.String"))
							{
								tmp = new TorroViaLicensePacket((string)material, _publickey);
								if(tmp.Valid)
								{
									if(tmp.Licenses[0].SupportsComponent(_component))
									{
										if(tmp.Licenses[0].Header.Type == TorroViaLicenseType.Full)
										{ // this is a full license which will take precedence over trials
											if(ret == null || (ret.Licenses[0].Header.Type != TorroViaLicenseType.Full))
											{ // no matter what we take this one
												ret = tmp;
											} // if both are/are not full then who cares which one we use
										} 
										else
										{
											// if we don't have one at all check the type
											if(ret == null)
											{
												if(tmp.Licenses[0].Header.Type == TorroViaLicenseType.Trial)
												{ // check to see if the trial is over
													if(tmp.Y != null && tmp.Y.Length >0)
													{ // we need to check this to see if it has expired
														if(GetDaysLeftInTrial(tmp) > 0)
														{
															ret = tmp;
														}
													} // else we don't care - it hasn't been used yet
													else
													{ // we need to set the date and continue
														ret = tmp;
													}
												}
												else 
												{ // all other licenses are checked by their expiration date
													if(tmp.Licenses[0].Body.ExpirationDate >= System.DateTime.Now.ToUniversalTime().Date)
													{	
														ret = tmp; // one which hasn't expired
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{ // we can't find the registry key - this is impossible if we were installed
					ShowMessage("Unable to open registry or there is no license for this product installed.");
				}
				if(ret != null)
				{ // store our license
					_reglics.Add(_component, ret); // add the license to skip the registry hit next time
				}
			}
			else
			{
				ret = (TorroViaLicensePacket)_reglics[_component];
			}
			return ret;
		}
		private TorroViaLicensePacket GetTheKey(LicenseContext context, Type type)
		{
			string key;
			// this will get us a key to check,
			// we take the highest level
			// of license we have available
			if(context.UsageMode == LicenseUsageMode.Runtime)
			{
				key = context.GetSavedLicenseKey(type, null);
				if(key != null && key.Length > 0)
				{
					return new TorroViaLicensePacket(key, _publickey, false); // it was already verified in an earlier session
				}
			}
			return GetHighestLicenseFromRegistry();
		}
		private bool InVisualStudio()
		{
			Assembly[] site = AppDomain.CurrentDomain.GetAssemblies();
			foreach(Assembly a in site)
			{
				if(a.FullName.ToLower().IndexOf("visualstudio") > -1)
				{
					return true;
				}
			}
			return false;
		}
		private bool InAsp()
		{// always returns true in a web app
			if(Assembly.GetEntryAssembly() == null)
			{
				return true;
			}
			return false;
		}
		private int GetDaysLeftInTrial(TorroViaLicensePacket license)
		{
			int trialdaysleft = 0;
			DateTime dtnow = DateTime.Now.ToUniversalTime().Date;
			DateTime dtexp = DateTime.Parse(license.Y).ToUniversalTime().Date;
			/* check to see if this was installed before today and that not
				 * more time has passed than the length of this trial license
				 */ 
			if( dtexp <= dtnow)
			{ // this check is so that they can't capture a dll and set the date in the past
				dtexp = dtexp.AddDays(license.Licenses[0].Body.TimeToLive);
				if(dtexp > dtnow)
				{
					TimeSpan ddiff = dtexp - dtnow;
					trialdaysleft = ddiff.Days;
				}
			}
			return trialdaysleft;
		}
		private bool HandleLicense(TorroViaLicensePacket license)
		{
			bool ret = false;
			switch(license.Licenses[0].Header.Type)
			{ // this make sure that we add only valid licenses
				case TorroViaLicenseType.Full:
					ret = true;
					break;
				case TorroViaLicenseType.Trial:
					if(license.Y != null && license.Y.Length > 0)
					{
						int days = GetDaysLeftInTrial(license);
						if(days > 0)
						{
							ret = true;
						} // else it is expired and doesn't get added
						else
						{
							ShowMessage("The trial license has expired. Please contact sales@vendor.example for information on purchasing this product or if you need to extend the trial period.");
						}
					}
					else
					{ // set the date:
						license.Y = System.DateTime.Now.ToUniversalTime().Date.ToString("R"); // r rfc-1123: Tue, 28 May 2002 16:16:25 GMT
						RegistryKey key;
						key = Registry.LocalMachine.OpenSubKey("Software\\TorroVia\\Licenses\\", true);
						if(key != null)
						{ // Overwrite unused license so that the next time we don't have to parse all keys and use the UE field also
							key.SetValue(license.Licenses[0].Header.ProductName, license.LicenseKey);
							key.Close();
							ShowMessage("Thank you for choosing TorroVia. You have " + license.Licenses[0].Body.TimeToLive.ToString() + " days left in the trial period. Please contact sales@vendor.example for information on purchasing this product.");
							ret = true;
						}
						else
						{
							ShowMessage("Unable to open the registry.");
						}
					}
					break;
				case TorroViaLicenseType.Beta:
					// check the expiration date - this license doesn't have a time to live attribute
					if(license.Licenses[0].Body.ExpirationDate >= DateTime.Now.ToUniversalTime().Date)
					{ 
						ret = true;
					}
					else
					{
						ShowMessage("The beta license has expired. Please contact sales@vendor.example for more information on this product.");
					}
					break;
			}
			return ret;
		}
		private bool IsLicenseValid(TorroViaLicensePacket license)
		{ // all the following must be true
			bool ret = false;
			if(license.Valid)
			{

				// verify license header for product name = type name = component name
				if(license.Licenses[0].SupportsComponent(_component))
				{
					// handle all the license options
					ret = HandleLicense(license); // make sure we match up with the right data
				}
				else
				{
					ShowMessage("The license is not a valid license for component " + _component + ".");
				}
			}
			else
			{
				ShowMessage("The license does not contain a valid signature.");
			}
			return ret;
		}
		
		/// <summary>
		/// This overridden member takes the passed context and processes it. This is a Machine
		/// scope LicenseProvider you may sign a single component (object) multiple times with a license
		/// issued for multiple components.
		/// </summary>
		/// <param name="context">The LicenseContext.</param>
		/// <param name="type">The Type that is licensed.</param>
		/// <param name="instance">The instance of this class. This is the object which is checked by .Net</param>
		/// <param name="allowExceptions">A boolean parameter which specifies whether or not to allow
		/// exceptions to occur. It is not used by this provider.</param>
		/// <returns>The license if there is one - if there isn't then null is returned which causes
		/// .Net to fail it's license verification.</returns>
		public override License GetLicense(LicenseContext context, Type type,object instance, bool allowExceptions)
		{
			TorroViaLicensePacket license = null;
			/* Keep the name of the licensed type, which is
				* checked against the components supported by
				* the license. This allowes us to now which part of the 
				* software has been licensed.
				*/
			_component = type.ToString();

			license = GetTheKey(context, type); // get a license, or nothing

			if(license != null)
			{
				if(!IsLicenseValid(license))
				{
					license = null; // fail the creation of the detectlicense
				}
				else
				{
					if(context.UsageMode == LicenseUsageMode.Designtime)
					{
						// in this case we are a COM licenseprovider and
						// we should store the key somewhere so that we may
						// always find it. meta-data in the win form or 
						// the user data is where it belongs logically.
						context.SetSavedLicenseKey(type, license.LicenseKey);
					}
				}
			}
			else
			{
				ShowMessage("Could not find a valid license for component " + _component + ".");
			}
			return license;
		}
	}
}
