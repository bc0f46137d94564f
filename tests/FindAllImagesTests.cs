using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace DupeImageFinder.Tests
{
    public class FindAllImagesTests
    {
        static List<string>[] Search(string root)
        {
            FindAllImages search = FindAllImages.Inst;
            bool done = false;
            search.Done = (status) => { if (status == DoneStatus.Done) done = true; };
            search.StartSearch(root);
            TempFolder.PumpUntil(() => done);
            return search._sameSizes.Values.Select(group => group.OrderBy(path => path).ToList()).ToArray();
        }

        [Fact]
        public void SearchGroupsCopiesFromSubfoldersAndDropsUniqueSizes()
        {
            using (TempFolder folder = new TempFolder())
            {
                string first = folder.Write("a/one.png", new byte[] { 1, 2, 3 });
                string second = folder.Write("b/c/two.png", new byte[] { 1, 2, 3 });
                folder.Write("unique.txt", new byte[] { 1, 2, 3, 4 });

                List<string>[] groups = Search(folder.Root);

                Assert.Equal(new[] { first, second }, Assert.Single(groups));
            }
        }

        [Fact]
        public void CompareRemovesEveryPathWhoseBytesDifferFromTheFirst()
        {
            using (TempFolder folder = new TempFolder())
            {
                // Same length, other letters: each must be compared, not only the first mismatch.
                folder.Write("p", Encoding.ASCII.GetBytes("hello world"));
                folder.Write("q", Encoding.ASCII.GetBytes("hello WORLD"));
                folder.Write("r", Encoding.ASCII.GetBytes("HELLO world"));
                // Bytes that are no valid UTF-8 must not read alike.
                folder.Write("s", new byte[] { 0x41, 0x42, 0xFF, 0xFF });
                folder.Write("t", new byte[] { 0x41, 0x42, 0xFE, 0xFE });
                // Subfolders are searched first, so a copy is the group's reference.
                string copy1 = folder.Write("sub/copy1", new byte[] { 9, 9, 9, 9, 9 });
                string copy2 = folder.Write("sub/copy2", new byte[] { 9, 9, 9, 9, 9 });
                folder.Write("other", new byte[] { 9, 9, 9, 9, 8 });
                // A path that cannot be read is no duplicate, and a group whose reference cannot
                // be read is not shown.
                string locked = folder.Write("locked", new byte[] { 9, 9, 9, 9, 9 });
                string lockedReference = folder.Write("sub2/reference", new byte[] { 7, 7, 7 });
                folder.Write("copy", new byte[] { 7, 7, 7 });

                List<string>[] groups;
                using (File.Open(locked, FileMode.Open, FileAccess.Read, FileShare.None))
                using (File.Open(lockedReference, FileMode.Open, FileAccess.Read, FileShare.None))
                    groups = Search(folder.Root);

                Assert.Equal(new[] { copy1, copy2 }, Assert.Single(groups));
            }
        }
    }
}
