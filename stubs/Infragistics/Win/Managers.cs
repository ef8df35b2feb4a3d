// Stand-in for the Infragistics core (Infragistics.Win docking-area order, bitmap regions and drop-downs):
// written from the callers in Infragistics.Win.UltraWinDock, not the maker's code.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Keeps the docking areas of the components on a host in order: an area with a higher priority
	/// level is docked nearer the host's edge. Controls that are no docking area count as outermost.
	/// </summary>
	public static class DockingAreaManager
	{
		private static readonly Hashtable parents = new Hashtable();

		public static int GetPriorityLevel(Control control)
		{
			IDockingArea area = control as IDockingArea;
			return area == null ? int.MaxValue : area.PriorityLevel;
		}

		/// <summary>Starts keeping the docking areas of the host in order.</summary>
		public static void RegisterDockingAreaParent(Control parent)
		{
			if (parent == null)
				return;
			lock (parents)
			{
				object count = parents[parent];
				parents[parent] = count == null ? 1 : (int)count + 1;
				if (count != null)
					return;
			}
			parent.ControlAdded += OnControlAdded;
			SortDockingAreas(parent);
		}

		public static void UnregisterDockingAreaParent(Control parent)
		{
			if (parent == null)
				return;
			lock (parents)
			{
				object count = parents[parent];
				if (count == null)
					return;
				if ((int)count > 1)
				{
					parents[parent] = (int)count - 1;
					return;
				}
				parents.Remove(parent);
			}
			parent.ControlAdded -= OnControlAdded;
		}

		private static void OnControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control is IDockingArea)
				SortDockingAreas((Control)sender);
		}

		/// <summary>
		/// Puts the docking areas, in the places they hold among the host's controls, in priority order.
		/// A control later in the collection is docked first, so the highest priority goes last.
		/// </summary>
		private static void SortDockingAreas(Control parent)
		{
			Control.ControlCollection controls = parent.Controls;
			Control[] desired = new Control[controls.Count];
			ArrayList areas = new ArrayList();
			for (int i = 0; i < controls.Count; i++)
			{
				desired[i] = controls[i];
				if (IsSorted(controls[i]))
					areas.Add(controls[i]);
			}
			if (areas.Count < 2)
				return;
			Control[] sorted = (Control[])areas.ToArray(typeof(Control));
			int[] keys = new int[sorted.Length];
			for (int i = 0; i < sorted.Length; i++)
				keys[i] = GetPriorityLevel(sorted[i]);
			StableSort(keys, sorted);
			for (int i = 0, k = 0; i < desired.Length; i++)
				if (IsSorted(desired[i]))
					desired[i] = sorted[k++];
			bool changed = false;
			// Placing the controls in ascending order leaves each placed one where it is.
			for (int i = 0; i < desired.Length; i++)
			{
				if (controls[i] != desired[i])
				{
					controls.SetChildIndex(desired[i], i);
					changed = true;
				}
			}
			if (changed)
				parent.PerformLayout();
		}

		/// <summary>Docking areas and the other controls docked to a side (those count as outermost).</summary>
		private static bool IsSorted(Control control)
		{
			return control is IDockingArea || (control.Dock != DockStyle.Fill && control.Dock != DockStyle.None);
		}

		private static void StableSort(int[] keys, Control[] items)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				int k = keys[i];
				Control c = items[i];
				int j = i - 1;
				while (j >= 0 && keys[j] > k)
				{
					keys[j + 1] = keys[j];
					items[j + 1] = items[j];
					j--;
				}
				keys[j + 1] = k;
				items[j + 1] = c;
			}
		}
	}

	/// <summary>Image helpers.</summary>
	public static class ImageManager
	{
		/// <summary>The region of the bitmap's pixels that are neither transparent nor the given colour.</summary>
		public static Region CreateBitmapRegion(Bitmap bitmap, Color transparentColor)
		{
			Region region = new Region();
			region.MakeEmpty();
			if (bitmap == null)
				return region;
			int key = transparentColor.IsEmpty ? 0 : transparentColor.ToArgb();
			for (int y = 0; y < bitmap.Height; y++)
			{
				int start = -1;
				for (int x = 0; x <= bitmap.Width; x++)
				{
					bool opaque = false;
					if (x < bitmap.Width)
					{
						Color c = bitmap.GetPixel(x, y);
						opaque = c.A != 0 && (transparentColor.IsEmpty || c.ToArgb() != key);
					}
					if (opaque && start < 0)
						start = x;
					else if (!opaque && start >= 0)
					{
						region.Union(new Rectangle(start, y, x - start, 1));
						start = -1;
					}
				}
			}
			return region;
		}

		public static Region CreateBitmapRegion(Image image, Color transparentColor)
		{
			Bitmap bmp = image as Bitmap;
			if (bmp != null)
				return CreateBitmapRegion(bmp, transparentColor);
			using (Bitmap copy = image == null ? null : new Bitmap(image))
				return CreateBitmapRegion(copy, transparentColor);
		}
	}

	/// <summary>Knows the drop-down that is open; this stand-in opens none of its own.</summary>
	public static class DropDownManager
	{
		private static Control current;

		public static Control GetCurrentDropDownControl(Control owner)
		{
			if (current != null && (current.IsDisposed || !current.Visible))
				current = null;
			return current;
		}
	}
}

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>A manager that shows the MDI child forms of a form as tabs.</summary>
	public interface ITabbedMdiManager
	{
		bool Enabled { get; }
		string GetFormText(Form form);
		string GetFormToolTipText(Form form);
		Image GetFormImage(Form form);
	}

	/// <summary>Finds the tabbed MDI manager of an MDI parent form.</summary>
	public static class MdiParentManager
	{
		private static readonly Hashtable managers = new Hashtable();

		public static void RegisterTabbedMdiManager(Form mdiParent, ITabbedMdiManager manager)
		{
			if (mdiParent == null)
				return;
			lock (managers)
			{
				if (manager == null)
					managers.Remove(mdiParent);
				else
					managers[mdiParent] = manager;
			}
		}

		public static ITabbedMdiManager GetTabbedMdiManager(Form mdiParent)
		{
			if (mdiParent == null)
				return null;
			lock (managers)
				return managers[mdiParent] as ITabbedMdiManager;
		}
	}
}
