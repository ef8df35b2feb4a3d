/*
 * Holds a named set of email recipients and the channel definitions that decide which alarms they
 * receive; Settings asks each list for its addresses, one alarm at a time.
 */
using System;
using System.Collections.Generic;
using ValreVex.RemoteControls.ObjectModel;
using ValreVex.AutoPilot.Framework.Smtp;

namespace ValreVex.AutoPilot.EmailAlerts
{
    [Serializable]
    public class AddressList
    {
        public string Name { get; set; }
        public List<string> Addresses { get; set; }
        public List<ChannelDefinition> ChannelDefinitions { get; set; }

        public AddressList()
        {
            Addresses = new List<string>();
            ChannelDefinitions = new List<ChannelDefinition>();
        }

        /// <summary>
        /// Returns a new list, so callers can change it freely; break stops at the first matching
        /// definition, so the recipients are added once however many definitions match.
        /// </summary>
        public IEnumerable<string> GetEmailAddresses(IAlarm alarm)
        {
            List<string> list = new List<string>();
            foreach (ChannelDefinition definition in ChannelDefinitions)
            {
                if (definition.Matches(alarm))
                {
                    list.AddRange(Addresses);
                    break;
                }
            }
            return list;
        }

        /// <summary>
        /// Keeps every entry the splitter returns, empty ones included; Settings.GetEmailAddresses
        /// drops empties later.
        /// </summary>
        public void SetEmailAddresses(string addressList)
        {
            Addresses.Clear();
            foreach (string address in SmtpManager.SplitAddressList(addressList))
            {
                Addresses.Add(address);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
