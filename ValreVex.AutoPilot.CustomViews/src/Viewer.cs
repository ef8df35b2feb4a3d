/*
 * Displays a custom view. Components read from a file by CustomViewStorage, or passed in directly,
 * become child controls, and each is sited in a private container whose sites supply the report
 * and default view services. Controls are then nested into one another according to their
 * rectangles. The whole control is scaled so the content fits its parent; for a file-based viewer,
 * each parent resize undoes the last scale, reloads the file and scales again. Key presses and the
 * context menu item are routed to key-mapped components and to the nearest ICustomViewDisplayer
 * ancestor.
 */
#region Imports

using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValreVex.AutoPilot.Jet.Engine;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

#endregion //Imports

namespace ValreVex.AutoPilot.CustomViews
{
    public class Viewer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Factor passed to the last Scale call in ApplyScalingFactor. RescaleToView divides by it
        /// to get back to unscaled sizes.
        /// </summary>
        public float ScalingFactor { get; set; }

        /// <summary>
        /// Raised at the end of every component load, including the reloads that follow a resize.
        /// </summary>
        public event EventHandler ContentChanged;

        /// <summary>
        /// Init runs first because it creates the container that every LoadContent call uses.
        /// </summary>
        public Viewer(IReportService reportService, IDefaultViewService defaultViewService)
        {
            Init(reportService, defaultViewService);

            ScalingFactor = 1.0f;

            ContextMenu cm = new ContextMenu();
            MenuItem mi = new MenuItem(ToggleFullScreenStr);
            mi.Click += Mi_Click;
            cm.MenuItems.Add(mi);
            ContextMenu = cm;
        }

        /// <summary>
        /// Walks up the parent chain and toggles full screen on the first ancestor that implements
        /// ICustomViewDisplayer. If there is no such ancestor, nothing happens.
        /// </summary>
        private void Mi_Click(object sender, EventArgs e)
        {
            for (Control p = this; p.Parent != null; p = p.Parent)
            {
                if (p.Parent is ICustomViewDisplayer)
                {
                    (p.Parent as ICustomViewDisplayer).ToggleFullScreen();
                    return;
                }
            }
        }

        /// <summary>
        /// Does the same parent walk as Mi_Click, but for a ToolStrip item, and only when the
        /// item's text is the toggle string.
        /// </summary>
        private void Cm_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string toolStrip = e.ClickedItem.Text;

            if (toolStrip == ToggleFullScreenStr)
            {
                for (Control p = this; p.Parent != null; p = p.Parent)
                {
                    if (p.Parent is ICustomViewDisplayer)
                    {
                        (p.Parent as ICustomViewDisplayer).ToggleFullScreen();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// FileName stays null and ParentChanged is not subscribed, so this viewer is not rescaled
        /// when its parent resizes.
        /// </summary>
        public Viewer(IComponent[] components, IReportService reportService, IDefaultViewService defaultViewService)
            : this(reportService, defaultViewService)
        {
            LoadContent(components);
        }

        /// <summary>
        /// The first load runs before there is a parent, so its scaling factor is 1. The real fit
        /// happens when ParentChanged fires.
        /// </summary>
        public Viewer(string filename, IReportService reportService, IDefaultViewService defaultViewService)
            : this(reportService, defaultViewService)
        {
            LoadContent(filename);
            AutoScaleMode = AutoScaleMode.Font;
            ParentChanged += Viewer_ParentChanged;
        }

        void Parent_Resize(object sender, EventArgs e)
        {
            RescaleToView();
        }

        /// <summary>
        /// Scaling by the inverse of the last factor returns controls to their original sizes
        /// before the file is reloaded and scaled again. For example, a factor of 0.5 is undone
        /// with Scale(2). The elapsed time is written to the console.
        /// </summary>
        private void RescaleToView()
        {
            if (Parent == null)
                return;
            DateTime before = DateTime.Now;
            var scalefactor = 1.0f / ScalingFactor;
            Scale(new SizeF(new PointF(scalefactor, scalefactor)));
            LoadContent(FileName);
            DateTime after = DateTime.Now;
            Console.WriteLine(string.Format("Resize: {0}", after - before));
        }

        /// <summary>
        /// Subscribes to the new parent's Resize and remembers the parent in oldParent so the
        /// handler can be removed on detach. It then scales the content to fit.
        /// </summary>
        void Viewer_ParentChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                Parent.Resize += Parent_Resize;
                oldParent = Parent;
            }
            else
            {
                oldParent.Resize -= Parent_Resize;
                oldParent = null;
            }
            ApplyScalingFactor();
        }

        /// <summary>
        /// Services not registered here are looked up in the global service provider, which is the
        /// container's parent. Null services are not registered.
        /// </summary>
        private void Init(IReportService reportService, IDefaultViewService defaultViewService)
        {
            InitializeComponent();

            m_serviceContainer = new ServiceContainer(GlobalServiceProvider.ServiceProvider);
            if (reportService != null)
            {
                m_serviceContainer.AddService(typeof(IReportService), reportService);
            }
            if (defaultViewService != null)
            {
                m_serviceContainer.AddService(typeof(IDefaultViewService), defaultViewService);
            }
            m_container = new ViewerContainer(m_serviceContainer);
            AutoScroll = true;
        }

        public string FileName
        {
            get;
            private set;
        }

        public void LoadContent(string filename)
        {
            LoadContent(filename, true);
        }

        /// <summary>
        /// Sets FileName before loading, so later reloads and the window title use it. After
        /// loading and scaling, a full garbage collection is forced and finalizers are waited for.
        /// </summary>
        public void LoadContent(string filename, bool addControls)
        {
            FileName = filename;

            IEnumerable<IComponent> components = CustomViewStorage.LoadComponents(CustomViewStorage.Load(filename), addControls);
            LoadContent(components, addControls);
            ApplyScalingFactor();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void LoadContent(IEnumerable<IComponent> targetComponents)
        {
            LoadContent(targetComponents, true);
        }

        /// <summary>
        /// Replaces the current content. Old controls are removed from the container, unsited and
        /// disposed, and the new components are added and sited. EndInit is called only once every
        /// component is in place, and then controls are nested and the preferred size is updated. A
        /// null sequence throws NullReferenceException.
        /// </summary>
        public void LoadContent(IEnumerable<IComponent> targetComponents, bool addControl)
        {
            if (targetComponents == null)
            {
                throw new NullReferenceException();
            }
            List<IComponent> currentControls = new List<IComponent>();
            // Controls are copied to a list first, because Controls.Clear empties the collection
            // being read.
            foreach (IComponent control in Controls)
            {
                currentControls.Add(control);
            }
            Controls.Clear();
            foreach (Control control in currentControls)
            {
                m_container.Remove(control);
                control.Site = null;
                control.Dispose();
            }

            Size size = new Size(0, 0);
            foreach (IComponent component in targetComponents)
            {
                Control childComponent = component as Control;
                if (childComponent != null)
                {
                    // When addControl is false, controls are still sited and measured but not
                    // shown, so SetParentsOfControls finds nothing to nest.
                    if (addControl)
                    {
                        Controls.Add(childComponent);
                    }
                    // Tracks the furthest right and bottom edges over all controls, for use in the
                    // preferred size.
                    size.Width = Math.Max(size.Width, childComponent.Right);
                    size.Height = Math.Max(size.Height, childComponent.Bottom);
                }
                // Components that are not controls are sited with a null name.
                m_container.Add(component, childComponent != null ? childComponent.Name : null);
            }
            foreach (IComponent component in targetComponents)
            {
                ISupportInitialize supportInitialize = component as ISupportInitialize;
                if (supportInitialize != null)
                {
                    supportInitialize.EndInit();
                }
            }

            SetParentsOfControls();

            // Content extent plus 20 pixels plus the border size. For example, content reaching
            // 300x200, with Width minus ClientSize.Width and Height minus ClientSize.Height both
            // equal to 4, gives 324x224.
            m_preferredSize = new Size((size.Width + 20) + (Width - ClientSize.Width),
                (size.Height + 20) + (Height - ClientSize.Height));

            OnContentChanged();
        }

        /// <summary>
        /// Goes through top-level controls in collection order and keeps a list of those not yet
        /// nested. Each control adopts every earlier listed control that lies strictly inside its
        /// rectangle, unless the control is docked Fill. A container must therefore come after its
        /// contents: a 20x20 label at (10,10) followed by a 100x100 panel at (0,0) ends up in the
        /// panel, but not if the panel comes first. Adopted controls leave the list, so a later,
        /// larger control adopts the panel rather than the label.
        /// </summary>
        private void SetParentsOfControls()
        {
            List<Control> list = new List<Control>();
            foreach (Control control in Controls)
            {
                list.Add(control);
            }

            List<Control> stack = new List<Control>();
            List<Control> children = new List<Control>();
            foreach (Control control in list)
            {
                children.Clear();
                foreach (Control inner in stack)
                {
                    if (IsThisInsideThat(inner, control) && control.Dock != DockStyle.Fill)
                    {
                        children.Add(inner);
                    }
                }

                foreach (Control child in children)
                {
                    MoveChildToParent(control, child);
                    stack.Remove(child);
                }
                stack.Add(control);
            }
        }

        /// <summary>
        /// Converts the child's location from this viewer's client coordinates to the new parent's
        /// client coordinates by way of screen coordinates, then reparents the child. For example,
        /// with a parent whose client area starts at (50,50), the location (60,70) becomes (10,20).
        /// </summary>
        private void MoveChildToParent(Control parent, Control child)
        {
            if (IsDisposed)
            {
                return;
            }
            Point screenLocation = PointToScreen(child.Location);
            Point newLocation = parent.PointToClient(screenLocation);
            child.Parent = parent;
            child.Location = newLocation;
        }

        /// <summary>
        /// Uses strict comparisons, so a child that shares any edge with the parent, such as both
        /// at X 0, does not count as inside.
        /// </summary>
        private bool IsThisInsideThat(Control Child, Control Parent)
        {
            int p_x1 = Parent.Location.X;
            int p_y1 = Parent.Location.Y;
            int p_x2 = p_x1 + Parent.Size.Width;
            int p_y2 = p_y1 + Parent.Size.Height;
            int c_x1 = Child.Location.X;
            int c_y1 = Child.Location.Y;
            int c_x2 = c_x1 + Child.Size.Width;
            int c_y2 = c_y1 + Child.Size.Height;
            if (p_x1 < c_x1 && p_y1 < c_y1 && c_x2 < p_x2 && c_y2 < p_y2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the factor before scaling so that RescaleToView can undo exactly this scale.
        /// Afterwards, controls implementing INonScalingCustomViewControl rescale their own
        /// children.
        /// </summary>
        private void ApplyScalingFactor()
        {
            float factor = CalculateScalingFactor();
            ScalingFactor = factor;
            Scale(new SizeF(new PointF(factor, factor)));
            SpecialScalePictureChildren(Controls);
        }

        /// <summary>
        /// Depth first: children are handled before the control that contains them.
        /// </summary>
        private void SpecialScalePictureChildren(ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                SpecialScalePictureChildren(control.Controls);
                if (control is INonScalingCustomViewControl)
                    (control as INonScalingCustomViewControl).ScaleChildrenControls();
            }
        }

        /// <summary>
        /// Raises maxX and maxY to the largest right and bottom edges found, each taken from a
        /// control's location within its own parent. Fill-docked controls are skipped, Top- and
        /// Bottom-docked ones do not count for width, and Left- and Right-docked ones do not count
        /// for height. Edges of 32767 or more are ignored.
        /// </summary>
        private void FindMaxCorner(ControlCollection controls, ref float maxX, ref float maxY)
        {
            foreach (Control control in controls)
            {
                FindMaxCorner(control.Controls, ref maxX, ref maxY);
                if (control.Dock != DockStyle.Fill)
                {
                    if (control.Dock != DockStyle.Top && control.Dock != DockStyle.Bottom)
                    {
                        if (control.Location.X + control.Size.Width > maxX)
                        {
                            if (control.Location.X + control.Size.Width < 32767)
                            {
                                maxX = control.Location.X + control.Size.Width;
                            }
                        }
                    }
                    if (control.Dock != DockStyle.Left && control.Dock != DockStyle.Right)
                    {
                        if (control.Location.Y + control.Size.Height > maxY)
                        {
                            if (control.Location.Y + control.Size.Height < 32767)
                            {
                                maxY = control.Location.Y + control.Size.Height;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 1 when there is no parent. The content size comes from the first
        /// IExtentsOfScreen control when both of its extents are nonzero, and from FindMaxCorner
        /// otherwise. Each axis ratio is the usable parent size divided by the content size, and
        /// the smaller ratio is used. For example, a 1000x600 parent with margins of 3 has 994x594
        /// usable, and 994x297 content gives min(1, 2) = 1. A zero content size leaves that axis at
        /// 1, and a negative ratio or a ScaleOneToOne extents control gives 1.
        /// </summary>
        private float CalculateScalingFactor()
        {
            if (Parent == null)
            {
                return 1.0f;
            }
            float sizeX = 0.0f;
            float sizeY = 0.0f;
            IExtentsOfScreen extentsControl = FindExtentsControl(Controls);
            if (extentsControl == null || (extentsControl.ExtentSize.Width == 0 || extentsControl.ExtentSize.Height == 0))
            {
                FindMaxCorner(Controls, ref sizeX, ref sizeY);
            }
            else
            {
                sizeX = extentsControl.ExtentSize.Width;
                sizeY = extentsControl.ExtentSize.Height;
            }

            float scaleX = 1.0f;
            float scaleY = 1.0f;
            float useableAreaX = Parent.Size.Width - (Parent.Margin.Right * 2);
            float useableAreaY = Parent.Size.Height - (Parent.Margin.Top * 2);
            if (sizeX > 0.0f)
            {
                scaleX = useableAreaX / sizeX;
            }
            if (sizeY > 0.0f)
            {
                scaleY = useableAreaY / sizeY;
            }
            if (scaleX < 0.0f || scaleY < 0.0f)
            {
                return 1.0f;
            }

            if (extentsControl != null && extentsControl.ScaleOneToOne)
                return 1.0f;
            return Math.Min(scaleX, scaleY);
        }

        /// <summary>
        /// Depth first; checks each control before its children and returns the first match.
        /// </summary>
        private IExtentsOfScreen FindExtentsControl(ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is IExtentsOfScreen)
                {
                    return control as IExtentsOfScreen;
                }
                IExtentsOfScreen returned = FindExtentsControl(control.Controls);
                if (returned != null)
                {
                    return returned;
                }
            }
            return null;
        }

        /// <summary>
        /// Set by the last LoadContent call. It is empty before any load.
        /// </summary>
        [Browsable(false)]
        public Size PreferredSize
        {
            get
            {
                return m_preferredSize;
            }
        }

        protected virtual void OnContentChanged()
        {
            if (ContentChanged != null)
            {
                ContentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Disposing the container also disposes every component still sited in it. A full garbage
        /// collection is then forced.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_container != null)
                {
                    m_container.Dispose();
                }
            }

            base.Dispose(disposing);

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Site given to each component added to the container. DesignMode is always false, and
        /// services come from the viewer's service container.
        /// </summary>
        public class ViewerSite : ISite, IServiceProvider
        {
            private IServiceProvider m_provider;

            public ViewerSite(IComponent component, string name, IContainer container, IServiceProvider provider)
            {
                Component = component;
                Name = name;
                Container = container;
                m_provider = provider;
            }

            public IComponent Component
            {
                get;
                private set;
            }

            public IContainer Container
            {
                get;
                private set;
            }

            public bool DesignMode
            {
                get
                {
                    return false;
                }
            }

            public string Name
            {
                get;
                set;
            }

            public object GetService(Type serviceType)
            {
                return m_provider.GetService(serviceType);
            }
        }

        /// <summary>
        /// Container whose CreateSite gives every added component a ViewerSite that shares the
        /// viewer's service provider.
        /// </summary>
        private class ViewerContainer : System.ComponentModel.Container
        {
            private IServiceProvider m_provider;

            public ViewerContainer(IServiceProvider provider) :
                base()
            {
                m_provider = provider;
            }

            protected override ISite CreateSite(IComponent component, string name)
            {
                return new ViewerSite(component, name, this, m_provider);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Viewer
            // 
            this.Name = "Viewer";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Viewer_KeyDown);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.Container components = null;
        private ServiceContainer m_serviceContainer;
        private ViewerContainer m_container;
        private Size m_preferredSize;
        const string ToggleFullScreenStr = "Toggle Full Screen";
        /// <summary>
        /// The parent whose Resize event is currently subscribed. It is used to unsubscribe when
        /// the viewer is detached.
        /// </summary>
        Control oldParent;

        /// <summary>
        /// Checks only the viewer's direct children, so components that SetParentsOfControls nested
        /// into another control are not matched. The first CustomViewComponentBase whose MapToKey
        /// equals the key code (modifiers excluded) is clicked, and true is returned; otherwise it
        /// returns false.
        /// </summary>
        public bool CheckForKeyMapInControls(KeyEventArgs e)
        {
            var child = Controls;
            foreach (Control control in child)
            {
                if (control is CustomViewComponentBase)
                {
                    CustomViewComponentBase cu = control as CustomViewComponentBase;

                    if ((Keys)cu.MapToKey == e.KeyCode)
                    {
                        cu.PerformClick();
                        return true;
                    }
                }
            }
            return false;
        }

        private void Viewer_KeyDown(object sender, KeyEventArgs e)
        {
            CheckForKeyMapInControls(e);
        }
    }
}
