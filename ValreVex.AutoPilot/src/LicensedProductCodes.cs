/*
 * Maps remote-control site classes to license product codes. The mapping table is built lazily on
 * the first lookup, under a lock, and is then reused by every later call. A lookup matches only
 * the object's exact runtime type, so an unmapped type or a null target yields
 * ProductCode.Invalid.
 */
using System;
using System.Collections.Generic;


namespace ValreVex.AutoPilot
{
	static class LicensedProductCodes
	{
		#region Private Data

		/// <summary>
		/// Stays null until the first call to GetProductCode fills it through
		/// InitializeProductCodes.
		/// </summary>
		private static IDictionary<Type, Core.KeyGenerator.LicenseKey.ProductCode> s_productCodes = null;
		private static object s_productCodesLock = new object();

		#endregion Private Data

		#region Private Methods

		private static void InitializeProductCodes()
		{
			s_productCodes = new Dictionary<Type, Core.KeyGenerator.LicenseKey.ProductCode>();
			s_productCodes.Add(typeof(RemoteControls.ArcPlus.ArcSite), Core.KeyGenerator.LicenseKey.ProductCode.AutoPilotPlus);
			s_productCodes.Add(typeof(RemoteControls.Arc16.Arc16Site), Core.KeyGenerator.LicenseKey.ProductCode.Arc16);
			s_productCodes.Add(typeof(RemoteControls.Gsc.GscSite), Core.KeyGenerator.LicenseKey.ProductCode.Gsc);
			s_productCodes.Add(typeof(RemoteControls.ArcSolo.ArcSoloSite), Core.KeyGenerator.LicenseKey.ProductCode.ArcSolo);
			s_productCodes.Add(typeof(RemoteControls.ArcSolo.ArcherSite), Core.KeyGenerator.LicenseKey.ProductCode.Archer);
		}

		#endregion Private Methods

		#region Public methods

		public static Core.KeyGenerator.LicenseKey.ProductCode GetProductCode(object target)
		{
			// The lock ensures the table is built only once even if several callers arrive first
			// at the same time.
			lock (s_productCodesLock)
			{
				if (s_productCodes == null)
				{
					InitializeProductCodes();
				}
			}

			Core.KeyGenerator.LicenseKey.ProductCode productCode = Core.KeyGenerator.LicenseKey.ProductCode.Invalid;
			if (target != null)
			{
				// GetType returns the exact runtime type, so an instance of a subclass of a mapped
				// site class does not match its base class's entry.
				Type targetType = target.GetType();
				if (s_productCodes.ContainsKey(targetType))
				{
					productCode = s_productCodes[targetType];
				}
			}
			return productCode;
		}

		#endregion
	}
}
