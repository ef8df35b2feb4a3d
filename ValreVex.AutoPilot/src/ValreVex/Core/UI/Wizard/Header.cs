using System.Drawing;
using System.Windows.Forms;

namespace ValreVex.Core.UI.Wizard
{
    /// <summary>
    /// The band at the top of a wizard page: a bold title, a description under it and an image at the right.
    /// </summary>
    public class Header : UserControl
    {
        private readonly Label m_title = new Label();
        private readonly Label m_description = new Label();
        private readonly PictureBox m_image = new PictureBox();

        public Header()
        {
            BackColor = SystemColors.Window;
            Height = 64;
            m_image.Dock = DockStyle.Right;
            m_image.Width = 64;
            m_image.SizeMode = PictureBoxSizeMode.CenterImage;
            m_title.Dock = DockStyle.Top;
            m_title.Height = 20;
            m_title.Font = new Font(Font, FontStyle.Bold);
            m_description.Dock = DockStyle.Fill;
            m_description.Padding = new Padding(16, 0, 0, 0);
            Controls.Add(m_description);
            Controls.Add(m_title);
            Controls.Add(m_image);
        }

        public string Title
        {
            get { return m_title.Text; }
            set { m_title.Text = value; }
        }

        public string Description
        {
            get { return m_description.Text; }
            set { m_description.Text = value; }
        }

        public Image Image
        {
            get { return m_image.Image; }
            set { m_image.Image = value; }
        }
    }
}
