/*
 * Holds a list of child areas laid out inside a scene region and tracks how much of that scene's
 * height is used so far. Mark records the current content count and used height, and Rollback
 * later discards any areas added since then. SaveScene pushes the current scene and works in a
 * fresh copy until RestoreScene pops it back. Draw renders the children inside optional clipping,
 * background and borders, and the static AlignHorizontal and AlignVertical move the children after
 * they have been added.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Projection
{
	internal class Composition : Area
	{
		#region Members

		/// <summary>
		/// Height already used within the scene; ResidualHeight subtracts it from the scene height,
		/// and Mark/Rollback save and restore it.
		/// </summary>
		protected float _activeHeight;

        /// <summary>
        /// Scenes pushed by SaveScene, most recent on top; RestoreScene pops them in reverse order.
        /// </summary>
        protected Stack<Scene> _scenes;

		protected AreaCollection _content;

		#endregion // Members

		#region Class Marker

		/// <summary>
		/// Checkpoint pairing the content count with the active height at the time Mark was called.
		/// </summary>
		protected class Marker
		{
			private int _index;
			private float _activeHeight;

			#region Constructor

			public Marker(int index, float activeHeight)
			{
				_index = index;
				_activeHeight = activeHeight;
			}
			#endregion // Constructor

			#region Properties

			public float ActiveHeight
			{
				get
				{
					return _activeHeight;
				}
			}

			public int Index
			{
				get
				{
					return _index;
				}
			}
			#endregion // Properties
		}
		#endregion // Class Marker

		#region Markers

        /// <summary>
        /// Markers nest, so each Rollback undoes only the most recent Mark that has not yet been
        /// rolled back.
        /// </summary>
        protected Stack<Marker> _markers;
		#endregion // Markers

		#region Constructor

		public Composition()
		{
            _scenes = new Stack<Scene>();
			_content = new AreaCollection();
            _markers = new Stack<Marker>();
		}
		#endregion // Constructor

		#region Properties

        #region ActiveHeight

		public float ActiveHeight
		{
			get
			{
				return _activeHeight;
			}
			set
			{
				_activeHeight = value;
			}
		}
        #endregion // ActiveHeight

        #region Content

		public AreaCollection Content
		{
			get
			{
				return _content;
			}
		}
        #endregion // Content

        #region ResidualHeight

		/// <summary>
		/// Example: scene height 500 with active height 320 gives 180. The result goes negative
		/// once the active height exceeds the scene.
		/// </summary>
		public float ResidualHeight
		{
			get
			{
				return _scene.Height - _activeHeight;
			}
		}
        #endregion // ResidualHeight

        #region Empty

        /// <summary>
        /// True if the flag is set, or if no child reports itself non-empty, so a composition with
        /// no content counts as empty.
        /// </summary>
        public override bool Empty
        {
            get
            {
                if (_empty)
                {
                    return true;
                }
                foreach (Area area in _content)
                {
                    if (!area.Empty)
                    {
                        return false;
                    }
                }
                return true;
            }
            set
            {
                _empty = value;
            }
        }
        #endregion // Empty
        #endregion // Properties

        #region Methods

        #region Draw

        public override void Draw(IGraphics graphics)
        {
            // A zero or negative size skips drawing entirely, children included.
            if (_width <= 0 || _height <= 0) return;

            Point point = this.ClientToView(0.0f, 0.0f);
            float left = point.X;
            float top = point.Y;

            // Fake compositions draw only their children, with no clipping, background, borders or
            // saved graphics state.
            if (!_fake)
            {
                graphics.SaveState();
                
                Area.ClipBounds(graphics, left, top, _width, _height, _borders);
                Area.DrawBackground(graphics, left, top, _width, _height, _background);
            }


            foreach (Area area in _content)
            {
                if (area.RotationAngle == 0)
                {
                    area.Draw(graphics);
                }
                else
                {
                    graphics.SaveState();
                    // Each rotated child gets its own saved state, rotated about the view origin
                    // offset by the child's Left and Top, so the rotation does not leak to later
                    // siblings.
                    graphics.Rotate(left + area.Left, top + area.Top, area.RotationAngle);
                    area.Draw(graphics);
                    graphics.RestoreState();
                }
            }

            if (!_fake)
            {
                // Borders are drawn after the children so they sit on top; the restore then undoes
                // the clip set up before the children.
                Area.DrawBorders(graphics, left, top, _width, _height, _borders);
                graphics.RestoreState();
            }
        }
        #endregion // Draw

        #region Mark

        public void Mark()
        {
            // The index is the count before any later additions, which is exactly where Rollback
            // starts removing.
            _markers.Push( new Marker(_content.Count, _activeHeight));
        }
        #endregion // Mark

        #region RestoreScene

        public void RestoreScene()
        {
            // With no saved scene this does nothing and the current scene stays.
            if (_scenes.Count > 0)
            {
                _scene = _scenes.Pop();
            }
        }
        #endregion // RestoreScene

        #region Rollback

        public void Rollback()
        {
            if (_markers.Count > 0)
            {
                Marker marker = _markers.Pop();
                // Example: marker index 3 with 7 items removes 4 items, those at indices 3 through
                // 6.
                _content.RemoveRange(marker.Index, _content.Count - marker.Index);
                _activeHeight = marker.ActiveHeight;
            }
        }
        #endregion // Rollback

        #region SaveScene

        public void SaveScene()
        {
            _scenes.Push(_scene);
            // The saved scene stays on the stack, and a new Scene with the same bounds becomes
            // current until RestoreScene.
            _scene = new Scene(_scene.Left, _scene.Top, _scene.Width, _scene.Height);
        }
        #endregion // SaveScene

        #region AlignHorizontal

        public static void AlignHorizontal( Composition composition, ContentAlignment alignment, Layout layout )
		{
			int count = composition.Content.Count;
			if ( count == 0 )
				return;

			// In vertical layout the horizontal axis is the cross axis, so each area is aligned on
			// its own within the scene width minus its margins. Justify and Left leave it at its
			// left margin.
			if ( layout == Layout.Vertical )
			{
				float initLeft = composition.Scene.Left;
				foreach ( Area area in composition.Content )
				{
					area.Left = initLeft + area.MarginsResolved.Left;
				}

				foreach ( Area area in composition.Content )
				{
					float width = composition.Scene.Width - area.MarginsResolved.Left - area.MarginsResolved.Right;
					switch ( alignment.Horizontal )
					{
						case Alignment.Center:
							// Example: scene width 200, margins 10 and 10 give width 180; an area
							// 80 wide ends at scene left plus 10 plus 50.
							area.Left = area.Left + (width - area.Width) / 2;
							break;
						case Alignment.Right:
							area.Left = area.Left + width - area.Width;
							break;
					}
				}
			}
			else
			{
				// Areas are packed left to right, and residualWidth is what remains of the scene
				// width; it is negative if they overflow, which shifts Center and Right leftwards.
				float residualWidth = composition.Scene.Width;
				float nextLeft = composition.Scene.Left;
				foreach ( Area area in composition.Content )
				{
					nextLeft += area.MarginsResolved.Left;
					area.Left = nextLeft;
					nextLeft += area.Width + area.MarginsResolved.Right;
					residualWidth -= area.Width + area.MarginsResolved.Left + area.MarginsResolved.Right;
				}

				// Justify spreads the leftover over the count minus 1 gaps. Example: scene 300,
				// two areas 100 wide with no margins leave 100, and the second area moves from 100
				// to 200. A single area is not shifted, because its index is 0.
				if ( alignment.Horizontal == Alignment.Justify && count > 1 )
					residualWidth = residualWidth / (count - 1);

				int index = 0;
				foreach ( Area area in composition.Content )
				{
					switch ( alignment.Horizontal )
					{
						case Alignment.Center:
							area.Left = area.Left + residualWidth / 2;
							break;
						case Alignment.Right:
							area.Left = area.Left + residualWidth;
							break;
						case Alignment.Justify:
							area.Left = area.Left + residualWidth * index;
							break;
					}
					index++;
				}
			}
		}
        #endregion // AlignHorizontal

        #region AlignVertical

        public static void AlignVertical( Composition composition, ContentAlignment alignment, Layout layout )
		{
			int count = composition.Content.Count;
			if ( count == 0 )
				return;

			// Vertical layout stacks areas top to bottom, and residualHeight is the unused scene
			// height, handled like residualWidth in AlignHorizontal.
			if ( layout == Layout.Vertical )
			{
				float residualHeight = composition.Scene.Height;
				float nextTop = composition.Scene.Top;
				foreach ( Area area in composition.Content )
				{
					nextTop += area.MarginsResolved.Top;
					area.Top = nextTop;
					nextTop += area.Height + area.MarginsResolved.Bottom;
					residualHeight -= area.Height + area.MarginsResolved.Top + area.MarginsResolved.Bottom;
				}

				// Each area moves down by its index times the gap, so the first stays at the top
				// and the last ends at the bottom edge.
				if ( alignment.Vertical == Alignment.Justify && count > 1 )
					residualHeight = residualHeight / (count - 1);
				
				int index = 0;
				foreach ( Area area in composition.Content )
				{
					switch ( alignment.Vertical )
					{
						case Alignment.Middle:
							area.Top = area.Top + residualHeight / 2;
							break;
						case Alignment.Bottom:
							area.Top = area.Top + residualHeight;
							break;
						case Alignment.Justify:
							area.Top = area.Top + residualHeight * index;
							break;
					}
					index++;
				}
			}
			else
			{
                // In horizontal layout each area is placed independently from the scene top plus
                // its top margin, then centered or bottom-aligned within the scene height minus
                // its margins.
                float initTop = composition.Scene.Top;
                foreach (Area area in composition.Content)
                {
                    area.Top = initTop + area.MarginsResolved.Top;
                }

                foreach (Area area in composition.Content)
                {
                    float height = composition.Scene.Height - area.MarginsResolved.Top - area.MarginsResolved.Bottom;
                    switch (alignment.Vertical)
                    {
                        case Alignment.Middle:
                            area.Top = area.Top + (height - area.Height) / 2;
                            break;
                        case Alignment.Bottom:
                            area.Top = area.Top + height - area.Height;
                            break;
                    }
                }
            }
		}
        #endregion // AlignVertical
        #endregion // Methods
	}
}
