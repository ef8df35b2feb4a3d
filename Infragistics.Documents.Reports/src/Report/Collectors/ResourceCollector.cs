using System.Collections.Generic;
using System.IO;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	/// <summary>
	/// The embedded fonts, images and metafiles of the report with their data, numbered from 1
	/// within their kind.
	/// </summary>
	internal class ResourceCollector : ObjectCollector
	{
		private ResourceCollection _resources = new ResourceCollection();
		private Dictionary<object, Resource> _byObject = new Dictionary<object, Resource>();
		private int[] _counts = new int[3];

		public ResourceCollection Resources
		{
			get { return _resources; }
		}

		public Resource GetResource(object value)
		{
			Resource resource;
			return value != null && _byObject.TryGetValue(value, out resource) ? resource : null;
		}

		protected override void Found(object value)
		{
			if (value == null || _byObject.ContainsKey(value))
				return;

			Graphics.Font font = value as Graphics.Font;
			if (font != null && font.Preferences.Embed)
			{
				Add(value, ResourceType.Font, font.ToStream());
				return;
			}
			Graphics.Image image = value as Graphics.Image;
			if (image != null && image.Preferences.Embed)
			{
				Add(value, ResourceType.Image, image.ToStream());
				return;
			}
			Graphics.Metafile metafile = value as Graphics.Metafile;
			if (metafile != null && metafile.Preferences.Embed)
			{
				Add(value, ResourceType.Metafile, metafile.ToStream());
			}
		}

		private void Add(object value, ResourceType type, MemoryStream data)
		{
			if (data == null)
				return;
			int id = ++_counts[(int)type];
			Resource resource = new Resource(type, id, data);
			_resources.Add(resource);
			_byObject.Add(value, resource);
		}
	}
}
