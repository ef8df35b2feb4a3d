using System.Windows.Forms;

namespace ValreVex.Core.UI.IPAddress
{
    /// <summary>
    /// A text box for a dotted IPv4 address; Value parses its text.
    /// </summary>
    public class IPAddressControl : TextBox
    {
        /// <summary>
        /// The address typed, or IPAddress.None where the text is not one.
        /// </summary>
        public System.Net.IPAddress Value
        {
            get
            {
                System.Net.IPAddress address;
                return System.Net.IPAddress.TryParse(Text, out address) ? address : System.Net.IPAddress.None;
            }
        }

        /// <summary>
        /// "..." (the dots between four empty fields) is an empty address: the box starts empty.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value == "..." ? "" : value; }
        }

        public bool AutoHeight
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }
    }
}
