/*
 * Typed list of licenses on CollectionBase. Add writes to InnerList directly, so CollectionBase's
 * OnInsert and OnValidate hooks are not called.
 */
using System.Collections;

namespace TorroVia.Licensing
{
    public class TorroViaLicenseCollection : CollectionBase
    {
        public TorroViaLicenseCollection() : base()
        {
        }

        public TorroViaLicense this[int index]
        {
            get {
                return (TorroViaLicense) InnerList[index];
            }
        }

        public void Add( TorroViaLicense license )
        {
            InnerList.Add(license);
        }
    }
}
