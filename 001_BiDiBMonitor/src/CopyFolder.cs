/*
 * Copies or moves a directory tree without recursion, using a stack of Folders pairs that map each
 * source directory to its target path. For each popped pair, the target directory is created and
 * each of its files is copied or moved over, replacing any file already there. Then each
 * subdirectory is pushed, paired with a same-named directory under the target. MoveDirectory then
 * deletes the source tree, which by then holds the emptied directories.
 */
using System.Collections.Generic;
using System.IO;

namespace BiDiBMonitor
{
    public static class CopyFolder
    {
        #region "Public methods"
        public static void CopyDirectory(string source, string target)
        {
            var stack = new Stack<Folders>();
            stack.Push(new Folders(source, target));

            while (stack.Count > 0)
            {
                var folders = stack.Pop();
                Directory.CreateDirectory(folders.Target);
                string tempPath = "";
                foreach (var file in Directory.GetFiles(folders.Source, "*.*"))
                {
                    tempPath = Path.Combine(folders.Target, Path.GetFileName(file));
                    // File.Copy without an overwrite flag throws when the target exists, so an
                    // existing file of that name is removed first.
                    if (File.Exists(tempPath))
                        File.Delete(tempPath);

                    File.Copy(file, tempPath);
                }

                foreach (var folder in Directory.GetDirectories(folders.Source))
                {
                    // A subdirectory named d under a source mapped to target T is pushed as T/d,
                    // so the target keeps the source layout.
                    stack.Push(new Folders(folder, Path.Combine(folders.Target, Path.GetFileName(folder))));
                }
            }
        }
        #region "Public methods"
        public static void MoveDirectory(string source, string target)
        {
            var stack = new Stack<Folders>();
            stack.Push(new Folders(source, target));

            while (stack.Count > 0)
            {
                var folders = stack.Pop();
                Directory.CreateDirectory(folders.Target);
                string tempPath = "";
                foreach (var file in Directory.GetFiles(folders.Source, "*.*"))
                {
                    tempPath = Path.Combine(folders.Target, Path.GetFileName(file));
                    if (File.Exists(tempPath))
                        File.Delete(tempPath);

                    File.Move(file, tempPath);
                }

                foreach (var folder in Directory.GetDirectories(folders.Source))
                {
                    stack.Push(new Folders(folder, Path.Combine(folders.Target, Path.GetFileName(folder))));
                }
            }
            // This runs only after the stack is drained; the recursive delete removes the
            // directories whose files were moved out.
            Directory.Delete(source, true);
        }
#endregion
#endregion

        public class Folders
        {
            public string Source { get; private set; }
            public string Target { get; private set; }

            public Folders(string source, string target)
            {
                Source = source;
                Target = target;
            }
        }
    }
}
