using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Wizard
{
    /// <summary>
    /// The body of a welcome or finish page: an image down the left and a large title; the page
    /// adds its own controls to it.
    /// </summary>
    public class InfoContainer : UserControl
    {
        private readonly PictureBox m_image = new PictureBox();
        private readonly Label m_title = new Label();

        public InfoContainer()
        {
            BackColor = SystemColors.Window;
            m_image.Dock = DockStyle.Left;
            m_image.Width = 164;
            m_title.Location = new Point(172, 16);
            m_title.AutoSize = true;
            m_title.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            Controls.Add(m_title);
            Controls.Add(m_image);
        }

        public string PageTitle
        {
            get { return m_title.Text; }
            set { m_title.Text = value; }
        }

        public Image Image
        {
            get { return m_image.Image; }
            set { m_image.Image = value; }
        }

        public PictureBoxSizeMode ImageSizeMode
        {
            get { return m_image.SizeMode; }
            set { m_image.SizeMode = value; }
        }
    }

    /// <summary>
    /// An InfoContainer with a paragraph of text under its title.
    /// </summary>
    public class InfoPage : InfoContainer
    {
        private readonly Label m_text = new Label();

        public InfoPage()
        {
            m_text.Location = new Point(172, 56);
            m_text.Size = new Size(320, 200);
            Controls.Add(m_text);
        }

        public string PageText
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }
    }
}
