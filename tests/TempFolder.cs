using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// FindAllImages is a singleton, so no two tests may search at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DupeImageFinder.Tests
{
    /// <summary>
    /// A folder under the system's temporary path that the tests fill and that is deleted with
    /// everything below it when disposed.
    /// </summary>
    sealed class TempFolder : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public string Write(string relativePath, byte[] bytes)
        {
            string path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }

        /// <summary>
        /// Pumps the UI thread's messages until the condition holds, failing after 30 seconds.
        /// </summary>
        public static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
