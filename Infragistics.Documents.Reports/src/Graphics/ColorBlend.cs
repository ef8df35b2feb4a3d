using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Represents an expression for a linear gradient brush.
	/// </summary>
	public class ColorBlendEntry : SealableBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorBlendEntry"/> class
		/// </summary>
		/// <param name="color">The color of the entry</param>
		/// <param name="position">The position of the entry</param>
		public ColorBlendEntry(Color color, float position)
		{
			// Color is compared to null, so it is treated as a reference type here; entries never
			// hold a null color.
			if (color == null)
				throw new ArgumentNullException("color");

			_color = color;
			_position = position;
		}

		#region Properties

		private Color _color;
		/// <summary>
		/// Provides the color of the entry
		/// </summary>
		public Color Color
		{
			get { return this._color; }
			set 
			{ 
				SealableBase.VerifyNotSealed(this);
				
				if (value == null)
					throw new ArgumentNullException();

				this._color = value; 
			}
		}

		private float _position;
		/// <summary>
		/// Gets the position of the entry
		/// </summary>
		public float Position
		{
			get { return this._position; }
			set 
			{
				SealableBase.VerifyNotSealed(this);

				this._position = value; 
			}
		}

		#endregion // Properties

		#region Methods

		#region Clone

		/// <summary>
		/// Clones the instance
		/// </summary>
		public ColorBlendEntry Clone()
		{
			return new ColorBlendEntry(this._color, this._position);
		}
		#endregion // Clone

		#region Equals

		/// <summary>
		/// Determine if the blends are equal
		/// </summary>
		public bool Equals(ColorBlendEntry entry)
		{
			if (entry == null) return false;
			if (entry == this) return true;

			// Positions are compared exactly as floats, so 0.5 and a computed 0.49999 differ.
			if (this._color.Equals(entry.Color) && this._position == entry.Position)
				return true;

			return false;
		}

		#endregion // Equals

		#endregion // Methods
	}

	/// <summary>
	/// Represents an expression for a color blend.
	/// </summary>
	public class ColorBlend : List<ColorBlendEntry>, ISealable
	{
		/// <summary>
		/// Creates an instance of <see cref="ColorBlend"/>
		/// </summary>
		public ColorBlend()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorBlend"/> class with the specifed <see cref="System.Drawing.Drawing2D.ColorBlend"/>
		/// </summary>
		public ColorBlend(System.Drawing.Drawing2D.ColorBlend blend)
		{
			if (blend == null) throw new ArgumentNullException("blend");

			// Positions is read at the same index as Colors, so it must be at least as long as
			// Colors or an index exception is thrown.
			int length = blend.Colors.Length;
			for (int i = 0; i < length; i++)
			{
				Color color = new Color(blend.Colors[i]);
				float position = blend.Positions[i];

				this.Add(color, position);
			}
		}

		#region Methods

		/// <summary>
		/// Adds a color blend entry to the list
		/// </summary>
		public void Add(Color color, float position)
		{
			SealableBase.VerifyNotSealed(this);

			this.Add(new ColorBlendEntry(color, position));
		}

		#region Clone
		///<summary>
		/// Clones the instance
		/// </summary>
		public ColorBlend Clone()
		{
			// The copy is deep per entry and comes back unsealed even if this blend is sealed.
			ColorBlend colorBlend = new ColorBlend();
			foreach (ColorBlendEntry entry in this)
				colorBlend.Add(entry.Clone());

			return colorBlend;
		}
		#endregion // Clone

		#region Complete
		/// <summary>
		/// Complete a color blend
		/// </summary>
		public ColorBlend Complete()
		{
			ColorBlend colorBlend = new ColorBlend();
			if (this[0].Position != 0.0f)
				colorBlend.Add(this[0].Color, 0.0f);

			foreach (ColorBlendEntry entry in this)
				colorBlend.Add(entry.Clone());

			if (this[this.Count - 1].Position != 1.0f)
				colorBlend.Add(this[this.Count - 1].Color, 1.0f);

			return colorBlend;
		}
		#endregion

		#region Insert

		/// <summary>
		/// Adds a color blend entry to the list
		/// </summary>
		public void Insert(int index, Color color, float position)
		{
			// Checks the seal before inserting; the inherited List methods, such as
			// Add(ColorBlendEntry), do not check it.
			SealableBase.VerifyNotSealed(this);

			base.Insert(index, new ColorBlendEntry(color, position));
		}

		#endregion // Insert

		#region Equals

		/// <summary>
		/// Determie if this color blend is equal to another
		/// </summary>
		public bool Equals(ColorBlend blend)
		{
			if (blend == null) return false;
			if (blend == this) return true;
			if (blend.Count != this.Count) return false;

			int index = 0;
			foreach (ColorBlendEntry entry in this)
			{
				// Order matters: equal entries in a different order are not equal.
				if (entry.Equals(blend[index++]) == false)
					return false;
			}
			return true;

		}
		#endregion // Equals
		#endregion // Methods

		#region ISealable Members
		private bool _sealed = false;

		/// <summary>
		/// Seals the instance so that no further changes are allowed.
		/// </summary>
		public void Seal()
		{
			// Sealing cascades to every current entry so their colors and positions also become
			// read-only.
			this._sealed = true;

			foreach(ColorBlendEntry entry in this)
				entry.Seal();
		}

		/// <summary>
		/// Indicates if the instance is currently sealed.
		/// </summary>
		public bool IsSealed
		{
			get { return this._sealed; }
		}

		#endregion

		/// <summary>
		/// Copies colors and positions one for one. No padding is done, so call Complete first if
		/// the native blend must start at 0 and end at 1.
		/// </summary>
		internal System.Drawing.Drawing2D.ColorBlend ToNative()
		{
			int length = this.Count;
			System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend(length);
			for (int i = 0; i < length; i++)
			{
				ColorBlendEntry entry = this[i];
				colorBlend.Colors[i] = entry.Color.ToNative();
				colorBlend.Positions[i] = entry.Position;
			}

			return colorBlend;
		}
	}
}
