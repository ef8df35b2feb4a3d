namespace ValreVex.AutoPilot.CustomViews.UI.Design
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinListView;
    using Infragistics.Win;

	using ValreVex.Core.UI.Design;
	using ValreVex.Core.UI.Design.Undo;
    using ValreVex.AutoPilot.CustomViews.UI;

	public class CustomViewEditor : Editor<EditorClipboard>, IDrawExtents
	{
        private ExtentsControl ctrlExtents;

		public CustomViewEditor()
		{
            this.ctrlExtents = new ExtentsControl(this.ctrlSurface);

            // Add to designer panel
            this.pnlDesigner.Controls.Add(this.ctrlExtents);
            this.ctrlExtents.Dock = DockStyle.Fill;
            this.pnlDesigner.Controls.SetChildIndex(this.ctrlExtents, 1);
        }

        // Implement IDrawExtents
        //
        public void SetExtents(Size size)
        {
            this.ctrlExtents.ExtentSize = size;
            this.Refresh();
        }

		public System.Xml.XmlDocument	Save()
		{
            System.Collections.Generic.List<System.ComponentModel.IComponent> components = new System.Collections.Generic.List<System.ComponentModel.IComponent>();

			foreach(Component component in Components)
			{
				components.Add (component);
			}

            ContentObject co = new ContentObject();
            co.EncodeComponents(components.ToArray());

			System.Xml.XmlDocument xmlContent = new System.Xml.XmlDocument();
			xmlContent.LoadXml("<form version='1' />");
            co.SaveToXml(xmlContent.DocumentElement);

			return xmlContent;
		}

		public bool Load(System.Xml.XmlDocument xmlContent)
		{
            ContentObject co = new ContentObject();

            co.LoadFromXml(xmlContent.DocumentElement);

			foreach(IComponent component in co.DecodeComponents())
			{
				string sName = null;

				if(component.Site != null)
				{
					sName = component.Site.Name;
				}

				Add(component, sName, false, false, true);
			}

            return co.Dirty;
        }

		public override bool FilterProperties(IComponent component, IDictionary properties)
		{
			HidePropertyAttribute[] hide_attributes = (HidePropertyAttribute[])component.GetType().GetCustomAttributes(typeof(HidePropertyAttribute), true);

			foreach(HidePropertyAttribute hpa in hide_attributes)
			{
				properties.Remove(hpa.PropertyName);
			}

			return false;
		}

		public override void EditPaste()
		{
            if (Clipboard.IsCustomViewControl())
            {
                base.EditPaste();
            }
            else if (Clipboard.IsBitmap())
            {
                EditPasteBitmap();
            }
        }

        public void EditPasteBitmap()
        {
           // Retrieve image from the Clipboard
            Image pasteImage = Clipboard.GetImage();
            if (pasteImage == null)
            {
                return;
            }

            // Create a new AutoPilot.CustomViews.Picture with the image
            Picture ctrl = new Picture();
            ctrl.Image = pasteImage;

            ((CustomViewComponentBase)ctrl).BorderStyle = CVBorderStyle.None;
            ctrl.SizeMode = PictureBoxSizeMode.AutoSize;
            // Add it to the designer
            this.Add(ctrl, null, true, true, true);

            // undo
            this.UndoStack.Add(new UndoablePasteImage(ctrl, this));

            OnCommandLogicUpdateRequired();
        }

		public override void EditDelete()
		{
			// In addition to deleting, we need to update the TabOrder properties
			// Component.Remove below removes us a sites collection. This is how we get ahold of
			// the tab order properties. We can't enumerate over the components, because they will
			// change on the Remove

			System.Collections.Generic.List<IComponent> list = new System.Collections.Generic.List<IComponent>();

            foreach(Component comp in this.GetSelectedControls())
            {
                if (comp != null)
                {
                    list.Add(comp);
                }
            }

            SetSelectedComponents(null);

			UndoableActionCollection uac = new UndoableActionCollection();

			foreach(IComponent comp in list)
			{
				CustomViewComponentBase cvc = comp as CustomViewComponentBase;
				if(cvc != null)
				{
					uac.Add(new UndoableDelete(cvc, this));
				}

				Remove(comp);
			}

			if(uac.Count > 0)
			{
				UndoStack.Add(uac);
			}

			Invalidate();

			this.OnCommandLogicUpdateRequired();
		}

        internal void SelectContents()
        {
            List<Control> listToAdd = new List<Control>();

            // Start by adding previously selected items
            foreach (Control c in SelectedComponents)
            {
                AddNonduplicateItem(listToAdd, c);
            }

            foreach (Control parent in SelectedComponents)
            {
                // Now add the parent control's children
                int i = 0;
                for (i = this.ctrlSurface.Controls.Count - 1; i >= 0; i--)
                {
                    Control child = this.ctrlSurface.Controls[i];
                    if (parent.Bounds.Contains(child.Bounds))
                    {
                        AddNonduplicateItem(listToAdd, child);
                    }
                }
            }

            SetSelectedComponents(listToAdd);
        }

        private void AddNonduplicateItem(List<Control> listToAdd, Control c)
        {
            foreach (Control duplicateControl in listToAdd)
            {
                if (duplicateControl.Equals(c))
                {
                    return;
                }
            }
            listToAdd.Add(c);
        }
    }
}
