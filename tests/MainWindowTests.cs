using System.Windows.Forms;
using Xunit;

namespace DupeImageFinder.Tests
{
    public class MainWindowTests
    {
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls[name];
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
    }
}
