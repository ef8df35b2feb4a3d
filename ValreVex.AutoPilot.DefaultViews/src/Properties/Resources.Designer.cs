namespace ValreVex.AutoPilot.DefaultViews.Properties {
    
    
    /// <summary>
    ///   The default views' images (blank placeholders in Resources.resources).
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ValreVex.AutoPilot.DefaultViews.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Next {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Next", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Previous {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Previous", resourceCulture)));
            }
        }
    }
}
