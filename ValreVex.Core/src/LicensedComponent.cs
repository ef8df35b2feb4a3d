/*
 * Each construction asks LicenseManager to validate this type through its declared license
 * provider.
 */
using System;
using System.ComponentModel;

namespace ValreVex.Core
{
    [LicenseProvider(typeof(GarrezoLicenseProvider))]
    [CLSCompliant(true)]
    public class LicensedComponent
    {
        public LicensedComponent()
        {
            LicenseManager.Validate(typeof(LicensedComponent));
        }
    }
}
