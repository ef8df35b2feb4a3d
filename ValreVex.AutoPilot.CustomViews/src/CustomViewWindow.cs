/*
 * Hosts one Viewer loaded from a custom view file in a form, stores each view's position, size and
 * window state in the per-user view info XML file, and switches the form in and out of full
 * screen. LoadView has to run before the form loads, because OnLoad reads the saved state under
 * the viewer's FileName and OnClosing writes it back under the same name. F11 and the viewer's
 * context menu both end up in ToggleFullScreen, which keeps the pre-full-screen bounds in fields
 * so that leaving full screen can restore them. Other keys go to the viewer's key maps, and
 * requests to open another view go to the main form passed to the constructor.
 */
#region Imports

using ValreVex.AutoPilot.Framework;
using ValreVex.AutoPilot.Jet.Engine;
using ValreVex.Core;
using ValreVex.Core.ApplicationEvents;
using ValreVex.Core.UI.Design;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.ComponentModel;
using System.IO;

#endregion // Imports

namespace ValreVex.AutoPilot.CustomViews
{
    public class CustomViewWindow : Form, ICustomViewDisplayer
    {
        /// <summary>
        /// The single viewer shown. It is null until LoadView runs, and OnClosing, the key handler
        /// and GetCustomViewFileName all read it.
        /// </summary>
        private Viewer m_customView;

        /// <summary>
        /// Bounds and state captured when ToggleFullScreen enters full screen and applied again
        /// when it leaves. The size starts as 100x100, so leaving full screen without having
        /// entered it through the toggle gives a 100x100 Normal window at (0,0). This happens, for
        /// example, when the window opens with FullScreen true and F11 is then pressed.
        /// </summary>
        private Point m_preFullScreenLocation;
        private Size m_preFullScreenSize;
        private FormWindowState m_preFullScreenState;

        /// <summary>
        /// True while in full-screen mode. ToggleFullScreen compares against it to skip requests
        /// that would not change the mode.
        /// </summary>
        private bool m_FullScreen;
        /// <summary>
        /// Screen that held the main form at construction. SetToFullScreen fills this screen, while
        /// ToggleFullScreen uses the primary screen.
        /// </summary>
        private Screen m_Screen;

        /// <summary>
        /// Null when the main form does not implement IDefaultViewService, because of the as cast
        /// in the constructor.
        /// </summary>
        private IDefaultViewService m_MyForm;

        private System.ComponentModel.Container components;

        public System.Windows.Forms.Panel panView;

        /// <summary>
        /// Element names under each View node, in the same order as the values SaveWindowState
        /// writes and LoadWindowState parses. Index 4 holds WindowState as its integer value.
        /// </summary>
        protected string[] PropertyNodes = new string[] { "Top", "Left", "Width", "Height", "WindowState" };

        #region Construction/Destruction

        public CustomViewWindow(bool FullScreen, Control MainForm)
        {
            m_FullScreen = FullScreen;
            m_preFullScreenSize = new Size(100, 100);

            m_Screen = Screen.FromControl(MainForm);

            InitializeComponent();
            m_MyForm = MainForm as IDefaultViewService;
        }

        /// <summary>
        /// Disposes the viewer whether or not disposing is true. The designer components are
        /// disposed only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_customView != null)
            {
                m_customView.Dispose();
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion // Construction/Destruction

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomViewWindow));
            this.panView = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panView
            // 
            this.panView.AutoScroll = true;
            this.panView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panView.Location = new System.Drawing.Point(0, 0);
            this.panView.Name = "panView";
            this.panView.Size = new System.Drawing.Size(632, 453);
            this.panView.TabIndex = 0;
            // 
            // CustomViewWindow
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(632, 453);
            this.Controls.Add(this.panView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "CustomViewWindow";
            this.Text = "Custom View";
            this.KeyDown += CustomViewWindow_KeyDown;
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Fills the screen recorded at construction with a borderless window. WindowState is set
        /// to Normal first so the Bounds apply to a normal window. It neither saves the previous
        /// bounds nor sets m_FullScreen.
        /// </summary>
        public void SetToFullScreen()
        {
            BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
            WindowState = FormWindowState.Normal;
            FormBorderStyle = FormBorderStyle.None;
            Bounds = m_Screen.Bounds;
            BringToFront();
            Console.WriteLine("CV Form SetToFullScreen");
        }

        #region Public Methods

        /// <summary>
        /// Creates the viewer for the file with the given services and docks it to fill the
        /// scrolling panel. The window is titled with the file name without its extension, so
        /// "C:\Views\Plant.cvw" gives "Plant". Subscribing to ContentChanged keeps that title in
        /// step with later reloads.
        /// </summary>
        public void LoadView(string fileName, IReportService reportService, IDefaultViewService defaultViewService)
        {
            m_customView = new Viewer(fileName, reportService, defaultViewService);
            m_customView.ContentChanged += m_customView_ContentChanged;
            m_customView.Dock = DockStyle.Fill;

            panView.Controls.Add(m_customView);

            Text = System.IO.Path.GetFileNameWithoutExtension(fileName);
        }

        #endregion // Public Methods

        #region Overrides

        /// <summary>
        /// Saved bounds are applied before base.OnLoad raises Load, and full screen is applied
        /// after it. A window opened in full screen therefore covers the screen instead of keeping
        /// its saved bounds.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (m_customView != null)
                LoadWindowState(m_customView.FileName);

            base.OnLoad(e);
            if (m_FullScreen == true)
                SetToFullScreen();
        }

        /// <summary>
        /// Runs whenever the viewer reloads its content, possibly off the UI thread. The disposal
        /// check comes first because Invoke on a disposed form fails. InvokeRequired is false when
        /// no handle exists yet, so the IsHandleCreated check is what stops an early call. The
        /// containing form's handle is checked the same way before the title changes.
        /// </summary>
        private void m_customView_ContentChanged(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(new EventHandler(m_customView_ContentChanged), sender, e);
                return;
            }
            if (!IsHandleCreated)
            {
                return;
            }
            var form = FindForm();
            if (form == null || !form.IsHandleCreated)
            {
                return;
            }

            Text = System.IO.Path.GetFileNameWithoutExtension(m_customView.FileName);
        }

        /// <summary>
        /// Saves the bounds and state the window has as it closes, full-screen bounds included,
        /// before the base raises Closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            SaveWindowState(m_customView.FileName);
            base.OnClosing(e);
        }
        #endregion // Overrides

        /// <summary>
        /// Looks at every View element at any depth under the root. It returns the first one whose
        /// FileName attribute equals viewFile by exact ordinal comparison, or null if none does.
        /// </summary>
        private static XmlElement FindViewElement(XmlDocument document, string viewFile)
        {
            foreach (XmlNode node in document.DocumentElement.SelectNodes("descendant::View"))
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.HasAttribute("FileName") && element.GetAttribute("FileName") == viewFile)
                    return element;
            }
            return null;
        }

        /// <summary>
        /// Loads the user view info file, or starts a new document with a Views root when the file
        /// does not exist. It then finds or appends the View element for viewFile, fills each
        /// property element (creating any that are missing) and saves the file.
        /// </summary>
        protected void SaveWindowState(string viewFile)
        {
            // Every failure in this block is caught and discarded, so a malformed file or an
            // unwritable path only means the state is not saved.
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, loading the file does not fetch external resources it
                // references.
                document.XmlResolver = null;
                string userInfoFileName = APPaths.UserFiles[AutoPilotUserFile.UserViewInfo];
                if (File.Exists(userInfoFileName))
                {
                    document.Load(userInfoFileName);
                }
                else //create doc
                {
                    document.AppendChild(document.CreateXmlDeclaration("1.0", null, null));
                    document.AppendChild(document.CreateElement("Views"));
                }

                // Uses the current bounds. A maximized window stores WindowState as "2", the value
                // of FormWindowState.Maximized.
                string[] PropertyValues = new string[] { this.Top.ToString(), this.Left.ToString(), this.Width.ToString(), this.Height.ToString(),
                    ((int)this.WindowState).ToString()};

                //Load XmlNode this is the view node
                XmlElement viewRoot = FindViewElement(document, viewFile);
                if (viewRoot == null) //need to add node
                {
                    viewRoot = document.CreateElement("View") as XmlElement;
                    viewRoot.SetAttribute("FileName", viewFile);
                    document.DocumentElement.AppendChild(viewRoot);
                }

                for (int i = 0; i < PropertyNodes.Length; i++)//for each propertynode
                {
                    XmlElement element = viewRoot.SelectSingleNode(PropertyNodes[i]) as XmlElement;
                    if (element == null)
                    {
                        element = document.CreateElement(PropertyNodes[i]);
                        viewRoot.AppendChild(element);
                    }
                    element.InnerText = PropertyValues[i];
                }

                document.Save(userInfoFileName);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads the saved bounds and WindowState for viewFile and applies them. Nothing changes
        /// when the file or the view's entry is absent.
        /// </summary>
        protected void LoadWindowState(string viewFile)
        {
            try
            {
                string userInfoFileName = APPaths.UserFiles[AutoPilotUserFile.UserViewInfo];
                string[] PropertyValues = new string[PropertyNodes.Length];
                if (File.Exists(userInfoFileName))
                {
                    XmlDocument document = new XmlDocument();
                    document.XmlResolver = null;
                    document.Load(userInfoFileName);

                    //Copy old data
                    if (!Directory.Exists(APPaths.GetAP2010UserFileFolder()))
                    {
                        // Runs only when the folder from GetAP2010UserFileFolder does not exist.
                        // Every View FileName that starts with that folder gets the prefix
                        // replaced by GetUserFileFolder, and the file is rewritten only if at
                        // least one name changed.
                        bool changed = false;

                        foreach (XmlNode node in document.DocumentElement.SelectNodes("descendant::View"))
                        {
                            // A View without a FileName attribute throws here. The outer catch
                            // absorbs it and leaves the window as it was.
                            if (node.Attributes["FileName"].Value.StartsWith(APPaths.GetAP2010UserFileFolder()))
                            {
                                StringBuilder b = new StringBuilder(node.Attributes["FileName"].Value);
                                // With an old folder "A\" and a new one "B\", "A\x.view" becomes
                                // "B\x.view".
                                b.Remove(0, APPaths.GetAP2010UserFileFolder().Length);
                                b.Insert(0, APPaths.GetUserFileFolder());
                                node.Attributes["FileName"].Value = b.ToString();
                                changed = true;
                            }
                        }
                        if (changed)
                            document.Save(userInfoFileName);
                    }

                    //Load XmlNode this is the view node
                    XmlElement viewRoot = FindViewElement(document, viewFile);
                    if (viewRoot != null)
                    {
                        for (int i = 0; i < PropertyNodes.Length; i++)//for each propertynode
                        {
                            XmlElement element = viewRoot.SelectSingleNode(PropertyNodes[i]) as XmlElement;
                            // A missing property element leaves element null and throws here,
                            // before any value is applied. A parse failure further down keeps the
                            // properties already assigned, for example Top and Left when Width is
                            // not a number.
                            PropertyValues[i] = element.InnerText;
                        }
                        Top = int.Parse(PropertyValues[0]);
                        Left = int.Parse(PropertyValues[1]);
                        Width = int.Parse(PropertyValues[2]);
                        Height = int.Parse(PropertyValues[3]);
                        this.WindowState = (FormWindowState)int.Parse(PropertyValues[4]);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// KeyPreview lets the form see keys before its controls. F11 switches full screen, and
        /// every other key goes to the viewer's key map, which needs LoadView to have run.
        /// </summary>
        private void CustomViewWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11)
            {
                ToggleFullScreen();
                return;
            }
            m_customView.CheckForKeyMapInControls(e);
        }

        /// <summary>
        /// Called by F11 and, through ICustomViewDisplayer, by the viewer's context menu.
        /// </summary>
        public void ToggleFullScreen()
        {
            ToggleFullScreen(!m_FullScreen);
        }

        /// <summary>
        /// Entering full screen saves the current location, size and state, then sizes the window
        /// from the primary screen's bounds. Leaving full screen applies the saved values. In both
        /// directions WindowState is set before the border, size and location, and TopMost follows
        /// the mode. Exceptions are logged, not thrown.
        /// </summary>
        private void ToggleFullScreen(bool fullScreenMode)
        {
            try
            {
                // Do nothing if setting ToggleToFullscreen to what it already is.
                if (m_FullScreen == fullScreenMode)
                    return;

                // Set ToggleToFullscreen as desired.
                m_FullScreen = fullScreenMode;

                // Save default comtrol attributes
                Point pnt = m_preFullScreenLocation;
                // These saved values are used when leaving full screen. The entering branch
                // replaces them with values from the primary screen.
                Size size = m_preFullScreenSize;
                // Save current state, and switch to FullScreen or EmbeddedInWindow
                if (fullScreenMode)
                {
                    m_preFullScreenLocation = this.Location;
                    m_preFullScreenSize = this.Size;
                    m_preFullScreenState = this.WindowState;

                    pnt = new Point(Screen.PrimaryScreen.Bounds.Top, Screen.PrimaryScreen.Bounds.Left);
                    size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                }

                // Make the changes in the main form (this) to switch to/from full-screen
                this.WindowState = fullScreenMode ? FormWindowState.Normal : m_preFullScreenState;// set .Normal. So 'not FullScreen mode'.
                this.TopMost = fullScreenMode;  // Puts form on top while in FullScreen mode, lets it drop behind other apps if windowed.
                this.FormBorderStyle = fullScreenMode ? FormBorderStyle.None : FormBorderStyle.Sizable; // No border while in FullScreen mode.
                this.Size = size;           // Full screen, or set to preset size for 'not FullScreen mode'.
                this.Location = pnt;
            }
            catch (Exception e)
            {
                ApplicationLog.WriteEntry(e);
            }
        }

        #region ICustomViewDisplayer Members


        /// <summary>
        /// Reads the viewer's FileName, so LoadView must have run first.
        /// </summary>
        public string GetCustomViewFileName()
        {
            return m_customView.FileName;
        }

        /// <summary>
        /// Ignores the state, location and size arguments and asks the main form to open fileName
        /// in a new window. This requires m_MyForm to be non-null.
        /// </summary>
        public void DisplayCustomView(string fileName, Jet.ObjectSettings.CustomViewWindowState state, bool SetLocationAndSize, int Top, int Left, int Width, int Height)
        {
            m_MyForm.DisplayViewNewWindow(fileName);
        }

        /// <summary>
        /// Returns this window whatever fileName is passed.
        /// </summary>
        public Form FindCustomViewWindow(string fileName)
        {
            return this;
        }

        #endregion
    }
}
