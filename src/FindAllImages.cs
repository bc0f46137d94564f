/*
 * Finds files with matching contents under a root folder, running on one background thread that
 * lists every file, groups them by byte length and then compares the bytes within each group using
 * four worker threads. All callers share one instance, and StartSearch aborts and joins any
 * earlier search before it replaces the shared lists. Done is raised from the search thread at
 * each stage change, so a UI handler must marshal to its own thread. Access to the shared lists
 * and counter goes through the static _lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace DupeImageFinder
{
    public delegate void DelDone(DoneStatus done);
    public delegate void DelSearch(object obj);
    /// <summary>
    /// AsynSearch raises these in declared order: SearchingUpdate before listing, FindingImages
    /// after listing, CompairSizes after size grouping, and Done after comparison and cleanup.
    /// </summary>
    public enum DoneStatus { SearchingUpdate, FindingImages, CompairSizes, CompairBytes, Done }
    
    public class FindAllImages
    {
        public DelDone Done;
        Thread _search;
        List<string> _imgFiles;
        /// <summary>
        /// Maps a byte length to the paths of that length; once a run finishes, only groups of two
        /// or more paths remain.
        /// </summary>
        public Dictionary<long, List<string>> _sameSizes;
        /// <summary>
        /// Each group is dequeued once, so only one worker ever changes a given list.
        /// </summary>
        Queue<List<string>> _byteCheckQueue = new Queue<List<string>>();
        static object _lock = new object();
        static FindAllImages _inst = null;
        /// <summary>
        /// Number of groups whose bytes have been compared, read through Progress.
        /// </summary>
        int _current;

        private FindAllImages() { }
        public static FindAllImages Inst
        {
            get
            {
                if (_inst == null)
                    _inst = new FindAllImages();
                return _inst;
            }
        }

        /// <summary>
        /// Returns a copy, so callers can enumerate it while the search thread keeps adding paths.
        /// </summary>
        public string[] GetFiles
        {
            get
            {
                lock (_lock)
                {
                    return _imgFiles.ToArray();
                }
            }
        }
        public int FileCount
        {
            get
            {
                lock (_lock)
                {
                    return _imgFiles.Count;
                }
            }
        }
        public int Progress
        {
            get
            {
                lock (_lock)
                {
                    return _current;
                }
            }
        }
        public int Count
        {
            get
            {
                lock (_lock)
                {
                    return _sameSizes.Count;
                }
            }
        }
        /// <summary>
        /// The old thread is aborted and awaited before the lists are replaced, so it cannot add
        /// entries to the new run.
        /// </summary>
        public void StartSearch(string path)
        {
            if (_search != null)
            {
                _search.Abort();
                _search.Join();
            }

            _search = new Thread(AsynSearch);
            _imgFiles = new List<string>();
            _sameSizes = new Dictionary<long, List<string>>();
            _current = 0;
            _search.Name = "Search For Files";
            _search.Start(path);
        }

        private void AsynSearch(object obj)
        {
            // Called on the search thread, not on the caller's thread.
            if (Done != null) Done(DoneStatus.SearchingUpdate);
            SearchDir((string)obj);
            if (Done != null) Done(DoneStatus.FindingImages);
            CheckSizes();
            if (Done != null) Done(DoneStatus.CompairSizes);
            StartCompairBytes();
            ClearUp();
            if (Done != null) Done(DoneStatus.Done);
        }

        private void StartCompairBytes()
        {
            List<string>[] classes;
            lock (_lock)
            {
                // Takes a snapshot under the lock; workers then shrink the group lists in place
                // without locking them.
                classes = _sameSizes.Values.ToArray();
            }

            _byteCheckQueue.Clear();
            foreach (List<string> dupes in classes)
                _byteCheckQueue.Enqueue(dupes);

            // Workers pull from the queue until it is empty, and joining them makes ClearUp run
            // only after every group is settled.
            Thread[] workers = new Thread[4];
            for (int i = 0; i < workers.Length; i++)
            {
                workers[i] = new Thread(CheckBytes);
                workers[i].IsBackground = true;
                workers[i].Name = "Compaire Bytes " + i;
                workers[i].Start();
            }

            for (int i = 0; i < workers.Length; i++)
                workers[i].Join();
        }

        /// <summary>
        /// Drops groups that comparison left with fewer than two paths; for example, {a, b} where b
        /// differs becomes {a} and is removed. Keys are collected first because a dictionary cannot
        /// change while it is enumerated.
        /// </summary>
        private void ClearUp()
        {
            List<long> toRemove = new List<long>();
            foreach (KeyValuePair<long, List<String>> keyValue in _sameSizes)
                if (keyValue.Value.Count < 2)
                    toRemove.Add(keyValue.Key);
            for (int i = 0; i < toRemove.Count; i++)
                _sameSizes.Remove(toRemove[i]);
            _current = 0;
        }

        private void CheckBytes()
        {
            // Every worker resets the counter as it starts, so it may be zeroed up to four times
            // near the beginning.
            lock (_lock)
                _current = 0;

            while (true)
            {
                List<string> dupes = null;

                lock (_lock)
                {
                    if (_byteCheckQueue.Count > 0)
                        dupes = _byteCheckQueue.Dequeue();
                }

                if (dupes == null) return;

                // A group whose first path ends in .mov in any case is not read, stays matched by
                // size alone and does not advance _current.
                if (Path.GetExtension(dupes[0]).ToLower() != ".mov")
                {
                    BinaryReader r1 = null, r2 = null;
                    try
                    {
                        r1 = new BinaryReader(File.OpenRead(dupes[0]));
                        byte[] f1 = null;
                        lock (_lock)
                            f1 = r1.ReadBytes((int)r1.BaseStream.Length);
                        for (int i = 1; i < dupes.Count; i++)
                        {
                            try
                            {
                                r2 = new BinaryReader(File.OpenRead(dupes[i]));

                                byte[] f2 = null;
                                lock (_lock)
                                    f2 = r2.ReadBytes((int)r2.BaseStream.Length);
                                // Files in a group share one length, so f1 is as long as f2; with
                                // f1 = [1,2,3] and f2 = [1,9,3], the mismatch at j = 1 removes the
                                // path.
                                for (int j = 0; j < f2.Length; j++)
                                {
                                    if (f1[j] != f2[j])
                                    {
                                        // On a mismatch the path is removed from its group and
                                        // the next path takes its index.
                                        dupes.RemoveAt(i--);
                                        break;
                                    }
                                }

                                r2.Close();
                            }
                            catch (Exception)
                            {
                                // A path that cannot be read or compared is removed like a
                                // mismatch, and the rest of the group is still compared.
                                if (r2 != null)
                                    r2.Close();
                                dupes.RemoveAt(i--);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Without its reference the group cannot be shown to hold duplicates, so
                        // ClearUp drops it.
                        dupes.Clear();
                    }
                    finally
                    {
                        if (r1 != null)
                            r1.Close();
                        if (r2 != null)
                            r2.Close();
                    }

                    lock (_lock)
                    {
                        _current++;
                    }
                }
            }
        }

        private void CheckSizes()
        {
            // Holds sizes seen exactly once so far: sizes 10, 20, 10 leave [10], then [10, 20],
            // then [20], so the lone size-20 group is removed below.
            List<long> alreadyThere = new List<long>();

            lock (_lock)
            {
                foreach (string file in _imgFiles)
                {
                    FileInfo info = new FileInfo(file);

                    List<string> sameSize;
                    if (!_sameSizes.TryGetValue(info.Length, out sameSize))
                    {
                        sameSize = new List<string>();
                        _sameSizes.Add(info.Length, sameSize);
                        alreadyThere.Add(info.Length);
                    }
                    else
                        alreadyThere.Remove(info.Length);

                    sameSize.Add(file);
                }

                foreach (long size in alreadyThere)
                    _sameSizes.Remove(size);
            }
        }

        /// <summary>
        /// Recurses into subdirectories before adding this folder's files, and adds every file
        /// whatever its extension. A folder that refuses access is skipped with its subtree,
        /// because each recursive call catches its own UnauthorizedAccessException.
        /// </summary>
        private void SearchDir(string currentPath)
        {
            try
            {
                string[] dirs = Directory.GetDirectories(currentPath);
                foreach (string dir in dirs)
                    SearchDir(dir);

                string[] files = Directory.GetFiles(currentPath);
                foreach (string file in files)
                    lock (_lock)
                        _imgFiles.Add(file);

            }
            catch (UnauthorizedAccessException)
            { }
        }
    }
}
