using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DupeImageFinder
{
    /// <summary>
    /// Lists the duplicate groups that the finished search left, a node for each size with its
    /// paths below it. The selected path is shown, and the delete button removes it from disk.
    /// </summary>
    public partial class DupeImagesList : Form
    {
        public DelSearch Check;

        public DupeImagesList(Size size)
        {
            InitializeComponent();
            ClientSize = size;

            foreach (KeyValuePair<long, List<string>> keyValue in FindAllImages.Inst._sameSizes)
            {
                TreeNode group = paths.Nodes.Add(keyValue.Key + " bytes");
                foreach (string path in keyValue.Value)
                    group.Nodes.Add(path);
            }
            paths.ExpandAll();
        }

        /// <summary>
        /// The image is made from a copy of the file's bytes, so the file is not held open and can
        /// be deleted. A size node, or a file that is no image, shows no picture.
        /// </summary>
        private void paths_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (picture.Image != null)
                picture.Image.Dispose();
            picture.Image = null;
            if (e.Node.Parent == null) return;

            try
            {
                picture.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(e.Node.Text)));
            }
            catch (Exception)
            { }
        }

        private void delete_Click(object sender, EventArgs e)
        {
            TreeNode node = paths.SelectedNode;
            if (node == null || node.Parent == null) return;

            File.Delete(node.Text);
            foreach (List<string> group in FindAllImages.Inst._sameSizes.Values)
                group.Remove(node.Text);
            node.Remove();
        }

        private void DupeImagesList_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Check != null) Check(this);
        }
    }
}
