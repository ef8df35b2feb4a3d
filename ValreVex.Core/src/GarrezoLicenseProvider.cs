using ValreVex.Core.KeyGenerator;
using System;
using System.ComponentModel;
using System.IO;

namespace ValreVex.Core
{
    /// <summary>
    /// Allows VS to display the license provider.
    /// </summary>
    public class GarrezoLicenseProvider : LicenseProvider
    {
        static string ReadLicenseKey(Type type)
        {
            // The key file sits next to the component's assembly, named after the full type name
            // plus ".license".
            string path = Path.Combine(Path.GetDirectoryName(type.Assembly.Location), type.FullName + ".license");
            if (File.Exists(path))
            {
                // Surrounding whitespace is trimmed, so a trailing newline in the file does not
                // spoil the key.
                return File.ReadAllText(path).Trim();
            }
            return null;
        }

        /// <summary>
        /// Gets the product code for the assembly.
        /// </summary>
        protected virtual int ProductCode
        {
            // Derived providers override this to check keys against a different product code.
            get { return 2000; }
        }

        /// <summary>
        /// Gets a license for the given context.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="type"></param>
        /// <param name="instance"></param>
        /// <param name="allowExceptions"></param>
        /// <returns></returns>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            string licenseKey = null;

            if (context.UsageMode == LicenseUsageMode.Designtime)
            {
                //You're in the designer, so grab the license if one exists, and
                //save it out so that it can be seen at runtime.
                licenseKey = ReadLicenseKey(type);
                // Saving the key lets the designer embed it, so it can be read back at runtime
                // without the file.
                context.SetSavedLicenseKey(type, licenseKey);
            }
            else
            {
                //You're at runtime, so grab the saved license key if it is provided,
                //otherwise read it from the license file.
                licenseKey = context.GetSavedLicenseKey(type, null);
                //This is a bit leaky, because you could have a license key
                //that doesn't match the last saved license key, and it would be acceptable.
                if (licenseKey == null)
                {
                    // Used only when no key was saved at design time.
                    licenseKey = ReadLicenseKey(type);
                }
            }

            //Check to see if a key was found, and then see if it is valid.
            if ((licenseKey != null)
                && (LicenseKey.CheckKey((LicenseKey.ProductCode)this.ProductCode, licenseKey)))
            {
                //The license key was found and is a valid key.
                return new GarrezoLicense(licenseKey);
            }
            //No key was found, or the key is invalid.
            if (allowExceptions)
            {
                // With exceptions off, a missing or invalid key returns null rather than throwing.
                throw new LicenseException(type, instance, "A valid license key was not found for this component");
            }
            return null;
        }
    }

    /// <summary>
    /// Concrete class used by the GarrezoLicenseProvider.
    /// </summary>
    public sealed class GarrezoLicense : License
    {
        string m_licenseKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="GarrezoLicense"/> class.
        /// </summary>
        /// <param name="licenseKey">The license key to use for the license.</param>
        public GarrezoLicense(string licenseKey)
        {
            this.m_licenseKey = licenseKey;
        }

        /// <summary>
        /// Represents the license key for the <see cref="Core.GarrezoLicense"/> instance.
        /// </summary>
        public override string LicenseKey
        {
            get { return this.m_licenseKey; }
        }

        /// <summary>
        /// Disposes of the <see cref="GarrezoLicense"/> instance.
        /// </summary>
        public sealed override void Dispose()
        {
            // Holds no resources, so Dispose only suppresses finalization.
            GC.SuppressFinalize(this);
        }
    }
}
