// Stand-in for nsoftware IPWorksSNMP (README): a MIB reader that loads MIB modules (SMI text) and
// finds a node's OID, label and description, for naming the traps a unit sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace nsoftware.IPWorksSNMP
{
    public class Mibbrowser
    {
        private class Node
        {
            public string Label;
            public string Parent;
            public string Number;
            public string Description = "";
        }

        // Assignments such as "sysDescr OBJECT-TYPE ... DESCRIPTION "..." ... ::= { system 1 }".
        private static readonly Regex s_assignment = new Regex(
            @"(?<label>[a-z][A-Za-z0-9-]*)\s+(?<kind>OBJECT-TYPE|OBJECT\s+IDENTIFIER|NOTIFICATION-TYPE|MODULE-IDENTITY|OBJECT-IDENTITY|OBJECT-GROUP|NOTIFICATION-GROUP|MODULE-COMPLIANCE|TRAP-TYPE)(?<body>(?:(?!::=)[\s\S])*?)::=\s*\{\s*(?<parent>[A-Za-z0-9-]+)\s+(?:[A-Za-z0-9-]+\s*\(\s*)?(?<number>\d+)\s*\)?\s*\}",
            RegexOptions.Compiled);
        private static readonly Regex s_description = new Regex(@"DESCRIPTION\s+""(?<text>[^""]*)""", RegexOptions.Compiled);
        private static readonly Regex s_comment = new Regex(@"--[^\r\n]*", RegexOptions.Compiled);

        private readonly Dictionary<string, Node> m_nodes = new Dictionary<string, Node>();
        private readonly Dictionary<string, string> m_known = new Dictionary<string, string>
        {
            { "iso", "1" }, { "org", "1.3" }, { "dod", "1.3.6" }, { "internet", "1.3.6.1" },
            { "directory", "1.3.6.1.1" }, { "mgmt", "1.3.6.1.2" }, { "mib-2", "1.3.6.1.2.1" },
            { "system", "1.3.6.1.2.1.1" }, { "transmission", "1.3.6.1.2.1.10" }, { "experimental", "1.3.6.1.3" },
            { "private", "1.3.6.1.4" }, { "enterprises", "1.3.6.1.4.1" }, { "security", "1.3.6.1.5" },
            { "snmpV2", "1.3.6.1.6" }, { "snmpModules", "1.3.6.1.6.3" },
        };

        public string NodeOid { get; private set; }
        public string NodeLabel { get; private set; }
        public string NodeDescription { get; private set; }

        /// <summary>Loads the definitions of one MIB module file.</summary>
        public void LoadMib(string fileName)
        {
            string text = s_comment.Replace(File.ReadAllText(fileName), "");
            foreach (Match match in s_assignment.Matches(text))
            {
                Match description = s_description.Match(match.Groups["body"].Value);
                m_nodes[match.Groups["label"].Value] = new Node
                {
                    Label = match.Groups["label"].Value,
                    Parent = match.Groups["parent"].Value,
                    Number = match.Groups["number"].Value,
                    Description = description.Success ? Regex.Replace(description.Groups["text"].Value.Trim(), @"\s+", " ") : "",
                };
            }
        }

        /// <summary>
        /// Selects a node by dotted OID or by label; NodeOid is empty when no loaded node matches.
        /// </summary>
        public void SelectNode(string node)
        {
            NodeOid = "";
            NodeLabel = "";
            NodeDescription = "";
            foreach (Node item in m_nodes.Values)
            {
                string oid = Resolve(item.Label, 0);
                if (oid != null && (oid == node.TrimStart('.') || item.Label == node))
                {
                    NodeOid = oid;
                    NodeLabel = item.Label;
                    NodeDescription = item.Description;
                    return;
                }
            }
        }

        private string Resolve(string label, int depth)
        {
            string oid;
            if (m_known.TryGetValue(label, out oid))
            {
                return oid;
            }
            Node node;
            if (depth > 64 || !m_nodes.TryGetValue(label, out node))
            {
                return null;
            }
            string parent = Resolve(node.Parent, depth + 1);
            return parent == null ? null : parent + "." + node.Number;
        }
    }
}
