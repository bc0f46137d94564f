/*
 * Exercises the main window and the review list end to end on real files in temporary folders.
 * Each search test writes files through TempFolder, starts the shared FindAllImages search and
 * pumps messages until one of the two end screens appears. OpenReview then clicks the link and
 * maps the review list's path nodes by their text, so a test can select a node, press delete and
 * check both the disk and the shared groups. The tests depend on the assembly setting that runs
 * them one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DupeImageFinder.Tests
{
    public class MainWindowTests
    {
        static T Find<T>(Control parent, string name) where T : Control
        {
            // The string indexer looks only at direct children by Name and gives null when none
            // matches, so a missing control fails later as a null reference.
            return (T)parent.Controls[name];
        }

        /// <summary>
        /// Raises the control's Click as a mouse click on it does.
        /// </summary>
        static void Click(Control control)
        {
            // OnClick is protected, so it is reached by reflection; a LinkLabel has no
            // PerformClick to raise Click with.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        static byte[] Png(Color color)
        {
            using (Bitmap bitmap = new Bitmap(4, 4))
            using (MemoryStream stream = new MemoryStream())
            {
                // Setting the same pixel to the same color gives identical bytes, so two files
                // made with one color always fall in one size group.
                bitmap.SetPixel(0, 0, color);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Shows the window that the program starts with and runs a search on it to its end screen.
        /// </summary>
        static MainWindow SearchFromWindow(string root)
        {
            MainWindow window = new MainWindow();
            window.Show();
            FindAllImages.Inst.StartSearch(root);
            // The condition covers both end screens: the link reads Review Images when duplicates
            // exist, or the NoDupes label is visible when none do.
            TempFolder.PumpUntil(() => Find<LinkLabel>(window, "menus").Text == "Review Images"
                || Find<Label>(window, "NoDupes").Visible);
            return window;
        }

        [Fact]
        public void StartScreenAsksForARootFolder()
        {
            using (MainWindow window = new MainWindow())
            {
                Assert.Equal("Select Folder", Find<LinkLabel>(window, "menus").Text);
                Assert.Equal("Select a root path to search for duplicates", Find<Label>(window, "progTxt").Text);
            }
        }

        [Fact]
        public void EndScreenCountsImagesAndOffersReviewOnlyWithDuplicates()
        {
            using (TempFolder folder = new TempFolder())
            {
                folder.Write("one.png", Png(Color.Red));
                folder.Write("sub/one.png", Png(Color.Red));
                using (MainWindow window = SearchFromWindow(folder.Root))
                {
                    // The status refresh, every 500 ms during the search, has stopped.
                    DateTime later = DateTime.Now.AddMilliseconds(600);
                    // Waiting 600 ms, longer than one 500 ms refresh interval, gives a late status
                    // update time to overwrite the label before it is checked.
                    TempFolder.PumpUntil(() => DateTime.Now > later);
                    Assert.Equal("Total Images Found: 2", Find<Label>(window, "stats").Text);
                    Assert.True(Find<LinkLabel>(window, "menus").Visible);
                    Assert.Equal("Review Images", Find<LinkLabel>(window, "menus").Text);
                }

                // With only sub/one.png left, one image is found and no size is shared, so the
                // second search must end on the no-duplicates screen.
                File.Delete(Path.Combine(folder.Root, "one.png"));
                using (MainWindow window = SearchFromWindow(folder.Root))
                {
                    Assert.Equal("Total Images Found: 1", Find<Label>(window, "stats").Text);
                    Assert.Equal("No duplicate images found!", Find<Label>(window, "NoDupes").Text);
                    Assert.False(Find<LinkLabel>(window, "menus").Visible);
                }
            }
        }

        /// <summary>
        /// Clicks "Review Images" and returns the review list that opens, with the nodes of the
        /// paths that it lists.
        /// </summary>
        static Form OpenReview(MainWindow window, out Dictionary<string, TreeNode> nodes)
        {
            Click(Find<LinkLabel>(window, "menus"));
            // Assert.Single checks that exactly one owned form exists and returns it.
            Form list = Assert.Single(window.OwnedForms);
            // Size nodes are flattened to their path nodes; ToDictionary throws if one path is
            // listed twice.
            nodes = Find<TreeView>(list, "paths").Nodes.Cast<TreeNode>()
                .SelectMany(group => group.Nodes.Cast<TreeNode>()).ToDictionary(node => node.Text);
            return list;
        }

        [Fact]
        public void ReviewListShowsAndDeletesADuplicateAndReopensAfterClosing()
        {
            using (TempFolder folder = new TempFolder())
            {
                string red1 = folder.Write("red1.png", Png(Color.Red));
                string red2 = folder.Write("a/red2.png", Png(Color.Red));
                // Two 3-byte text files share a size, so files that are not images also form a
                // group and must be listed.
                string note1 = folder.Write("note1.txt", new byte[] { 1, 2, 3 });
                string note2 = folder.Write("b/note2.txt", new byte[] { 1, 2, 3 });
                using (MainWindow window = SearchFromWindow(folder.Root))
                {
                    Dictionary<string, TreeNode> nodes;
                    Form list = OpenReview(window, out nodes);
                    Assert.Equivalent(new[] { red1, red2, note1, note2 }, nodes.Keys);
                    Assert.False(Find<LinkLabel>(window, "menus").Visible);

                    Find<TreeView>(list, "paths").SelectedNode = nodes[red2];
                    Assert.NotNull(Find<PictureBox>(list, "picture").Image);
                    Find<Button>(list, "delete").PerformClick();
                    Assert.False(File.Exists(red2));
                    // Only red1 is left in its group because delete_Click removes the path from
                    // every list in the shared groups.
                    Assert.Equivalent(new[] { red1 }, FindAllImages.Inst._sameSizes[new FileInfo(red1).Length]);
                    // A node taken out of its tree has a null TreeView.
                    Assert.Null(nodes[red2].TreeView);

                    // Closing calls Check, which shows the link again, and the link opens a new list.
                    list.Close();
                    Assert.True(Find<LinkLabel>(window, "menus").Visible);
                    // The new list is built again from the shared groups, so the deleted red2 does
                    // not come back.
                    Assert.NotSame(list, OpenReview(window, out nodes));
                    Assert.Equivalent(new[] { red1, note1, note2 }, nodes.Keys);
                }
            }
        }

        [Fact]
        public void ReviewListShowsNoPictureForOtherFilesAndDeletesNothingForASizeNode()
        {
            using (TempFolder folder = new TempFolder())
            {
                string red1 = folder.Write("red1.png", Png(Color.Red));
                folder.Write("a/red2.png", Png(Color.Red));
                string note1 = folder.Write("note1.txt", new byte[] { 1, 2, 3 });
                string note2 = folder.Write("b/note2.txt", new byte[] { 1, 2, 3 });
                using (MainWindow window = SearchFromWindow(folder.Root))
                {
                    Dictionary<string, TreeNode> nodes;
                    Form list = OpenReview(window, out nodes);
                    TreeView paths = Find<TreeView>(list, "paths");

                    paths.SelectedNode = nodes[red1];
                    // Selecting the text file disposes red1's picture, and the load then fails for
                    // the text file, leaving no image.
                    paths.SelectedNode = nodes[note1];
                    Assert.Null(Find<PictureBox>(list, "picture").Image);

                    paths.SelectedNode = nodes[note1].Parent;
                    // A size node has no parent, so delete_Click returns before touching any file
                    // or group.
                    Find<Button>(list, "delete").PerformClick();
                    Assert.True(File.Exists(note1) && File.Exists(note2));
                    Assert.Equal(2, nodes[note1].Parent.Nodes.Count);
                }
            }
        }
    }
}
