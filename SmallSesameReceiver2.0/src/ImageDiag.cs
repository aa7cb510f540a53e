using System;
using System.Drawing;
using System.Windows.Forms;

namespace SmallSesameReceiver2._0
{
    public partial class ImageDiag : Form
    {
        public ImageDiag()
        {
            InitializeComponent();
        }

        public Bitmap Image
        {
            // Getter is private: other code can set the picture, but only this form reads it back.
            private get => pictureContain.Image as Bitmap;
            set => pictureContain.Image = value;
        }

        private void toolstripSaveAs_Click(object sender, EventArgs e)
        {
            Save();
        }

       private void Save()
        {
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "*.jpg|*.jpg";
            save.FileName = string.Empty;
            // Checked before the dialog opens, so an empty picture never prompts for a file name.
            if (Image != null)
            {
                if (save.ShowDialog() == DialogResult.OK)
                {
                    // Always writes JPEG, whatever extension the user typed.
                    Image.Save(save.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    MessageBox.Show("保存成功！");
                }
            }
            else
            {
                MessageBox.Show("图片不能为空");
            }
        }

        private void 另存为ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Save();
        }
    }
}
