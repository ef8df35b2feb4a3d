/*
 * Collects SiteListItemSerializer snapshots for a whole site list. The collection is built either
 * from a live ArcSite or from the child elements of an XML node, and it saves the entries back as
 * a series of SiteListItem elements. Comparison reduces each collection to a map from alias to MAC
 * text that covers existing sites only. As a result, names, addresses, ports and other fields play
 * no part in IsEqualTo.
 */
#region Using Declarations
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.XPath;

using ValreVex.Core;
using ValreVex.Core.IO;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.RemoteControls.ArcPlus.IO;

#endregion

namespace ValreVex.RemoteControls.ArcPlus
{
    public class SiteListItemSerializerCollection : Collection<SiteListItemSerializer>, ISupportsSave
    {

        #region Serializable Methods

        public void Save(XmlWriter xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            foreach (SiteListItemSerializer item in this)
            {
                // Entries whose site does not exist are skipped, so a free slot leaves no element
                // in the output.
                if (item.SiteExists)
                    item.Save(xml);
            }

        }
        #endregion


        public bool IsEqualTo(ArcSite site)
        {
            if ((object)site == null)
            {
                throw new ArgumentNullException("site");
            }

            // The live site is first snapshotted into a temporary collection so that both sides
            // are reduced in the same way.
            return IsEqualTo(new SiteListItemSerializerCollection(site));
            
        }
        
        public bool IsEqualTo(SiteListItemSerializerCollection value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
                


            IDictionary<ushort, string> myThisSites = GetExistingSites();
            IDictionary<ushort, string> myValueSites = value.GetExistingSites(); ;

            // Both maps have unique keys. So when the counts are equal and every key here is found
            // in the other map with a matching MAC, the key sets are identical. For example,
            // {1:"aa", 2:"bb"} equals {1:"AA", 2:"bb"}, but {1:"aa"} does not equal {2:"aa"}.
            bool myEquality = myThisSites.Count == myValueSites.Count;

            if (myEquality)
            {
                foreach (var item in myThisSites)
                {
                    if (myValueSites.ContainsKey(item.Key))
                    {
                        if (item.Value.Equals(myValueSites[item.Key], StringComparison.InvariantCultureIgnoreCase) == false)
                        {
                            myEquality = false;
                            break;
                        }
                    }
                    else
                    {
                        myEquality = false;
                        break;
                    }
                }
            }

            return myEquality;

        }

       

        public IDictionary<ushort, string> GetExistingSites()
        {
            Dictionary<ushort, string> myDictionary = new Dictionary<ushort, string>();

            foreach (var item in this)
            {
                if (item.SiteExists)
                {
                    // When aliases repeat, only the MAC of the first existing entry is kept, so
                    // later duplicates do not affect IsEqualTo.
                    if (!myDictionary.ContainsKey(item.Alias))
                        myDictionary.Add(item.Alias, item.MacAddress);
                }
            }

            return myDictionary;
        }

        /// <summary>
        /// Returns the first entry with this alias whether or not its site exists, or null when no
        /// entry matches.
        /// </summary>
        public SiteListItemSerializer FindByAlias(UInt16 alias)
        {
            foreach (SiteListItemSerializer item in this)
            {
                if (item.Alias == alias)
                    return item;
            }

            return null;
        }


        #region From Site Constructor
        public SiteListItemSerializerCollection(ArcSite site)
        {
            if ((object)site == null)
            {
                throw new ArgumentNullException("site");
            }

            // Adds one snapshot per list item, in list order, including items whose site does not
            // exist. Save and GetExistingSites filter those out later.
            foreach (SiteListItem item in site.ArcPlus.SiteList)
            {
                Add(new SiteListItemSerializer(item));
            }
        }

        #endregion

        #region From XML Constructor
        public SiteListItemSerializerCollection(IXPathNavigable xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }

            // Every child element is read as a site entry whatever its name, and each one is
            // marked as existing.
            XPathNodeIterator siteListIterator = xml.CreateNavigator().SelectChildren(XPathNodeType.Element);

            while (siteListIterator.MoveNext())
            {
                Add(new SiteListItemSerializer((IXPathNavigable) siteListIterator.Current));
            }
        }
        #endregion



    }
}
