using System;

namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Radial (type 3) shading: the gradient runs from the focus point (radius 0) out to the
	/// circle around the centre, with colours taken from a gradient function built from the blend.
	/// </summary>
	internal class RadialShading : Shading
	{
		private Graphics.Point _center;
		private float _radius;
		private Graphics.Point _focus;
		private GradientFunction _function;

		public RadialShading(Graphics.Point center, float radius, Graphics.Point focus, Graphics.ColorBlend blend)
		{
			if (center == null)
				throw new ArgumentNullException("center");
			if (focus == null)
				throw new ArgumentNullException("focus");

			_center = center;
			_radius = radius;
			_focus = focus;
			_function = new GradientFunction(blend);
		}

		/// <summary>
		/// The gradient function is a separate PDF object, so it is added to the document too.
		/// </summary>
		public override void AddNotify()
		{
			_document.Add(_function);
		}

		public override void Write(Writer writer)
		{
			writer.Write(_id);
			writer.Write(" 0 obj");
			writer.Write((byte)'\n');

			Atoms.Dictionary pdict = new Atoms.Dictionary();
			pdict.WrapBound = 1;
			pdict.Add(new Atoms.Name("ShadingType"), new Atoms.Integer(3));
			pdict.Add(new Atoms.Name("ColorSpace"), new Atoms.Name("DeviceRGB"));
			pdict.Add(new Atoms.Name("AntiAlias"), new Atoms.Boolean(false));

			Atoms.Array coords = new Atoms.Array();
			coords.Add(new Atoms.Real(_focus.X));
			coords.Add(new Atoms.Real(_focus.Y));
			coords.Add(new Atoms.Real(0));
			coords.Add(new Atoms.Real(_center.X));
			coords.Add(new Atoms.Real(_center.Y));
			coords.Add(new Atoms.Real(_radius));
			pdict.Add(new Atoms.Name("Coords"), coords);
			pdict.Add(new Atoms.Name("Function"), new Atoms.Reference(_function));

			Atoms.Array extend = new Atoms.Array();
			extend.Add(new Atoms.Boolean(true));
			extend.Add(new Atoms.Boolean(true));
			pdict.Add(new Atoms.Name("Extend"), extend);

			pdict.Write(writer);
			writer.Write((byte)'\n');
			writer.Write("endobj");
			writer.Write((byte)'\n');
		}
	}
}
