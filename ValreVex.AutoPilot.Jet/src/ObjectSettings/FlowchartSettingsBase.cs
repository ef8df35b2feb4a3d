using System;
using System.IO;
using ValreVex.AutoPilot.Framework;

namespace ValreVex.AutoPilot.Jet.ObjectSettings
{
    /// <summary>
    /// Base for steps that refer to another flowchart file.
    /// </summary>
    public abstract class FlowchartSettingsBase : FlowchartObjectSettingsBase
    {
        private string m_FlowchartPath;
        [FlowchartObjectProperty(0, "Flowchart", FlowchartObjectPropertyType.Flowchart)]
        public string FlowchartPath
        {
            get { return m_FlowchartPath; }
            set
            {
                // Paths saved under the old user folder are moved to the current folder when the
                // old one no longer exists. Example: a path under the AP2010 folder, with that
                // prefix replaced by the current folder. A null value throws here.
                if (value.StartsWith(APPaths.GetAP2010UserFileFolder()) && !Directory.Exists(APPaths.GetAP2010UserFileFolder()))
                {
                    var stringBuilder = new System.Text.StringBuilder(value);
                    stringBuilder.Remove(0, APPaths.GetAP2010UserFileFolder().Length);
                    stringBuilder.Insert(0, APPaths.GetUserFileFolder());

                    value = stringBuilder.ToString();
                }

                m_FlowchartPath = value;
            }
        }

        protected FlowchartSettingsBase(ActiveFlowchart myFlowchart) : base(myFlowchart) { }

        public override bool Validate(out string message)
        {
            if ((base.Validate(out message) == true) && (string.IsNullOrEmpty(FlowchartPath) == true))
            {
                message = "Please select a flowchart.";
            }

            return string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// Path rejects invalid characters by throwing ArgumentException; in that case the raw path
        /// is shown instead.
        /// </summary>
        public string GetFlowchartName()
        {
            try
            {
                return Path.GetFileNameWithoutExtension(this.FlowchartPath);
            }
            catch (ArgumentException)
            {
                return this.FlowchartPath;
            }
        }
    }
}
