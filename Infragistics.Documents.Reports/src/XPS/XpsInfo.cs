using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.XPS
{
	/// <summary>
	/// The core and custom properties of an XPS package.
	/// </summary>
	internal class XpsInfo : IXpsInfo
	{
		private Dictionary<string, string> _properties = new Dictionary<string, string>();

		public XpsInfo()
		{
			Created = DateTime.Now;
			Modified = Created;
		}

		public string Category { get; set; }
		public string Content { get; set; }
		public DateTime Created { get; set; }
		public string Creator { get; set; }
		public string Description { get; set; }
		public string Identifier { get; set; }
		public string Keywords { get; set; }
		public string Language { get; set; }
		public DateTime Modified { get; set; }
		public string Status { get; set; }
		public string Subject { get; set; }
		public string Title { get; set; }
		public string Version { get; set; }

		public Dictionary<string, string> Properties
		{
			get { return _properties; }
		}

		public void AddProperty(string name, string value)
		{
			if (name == null)
				throw new ArgumentNullException("name");
			_properties[name] = value;
		}
	}
}
