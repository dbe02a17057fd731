using System;
using System.IO;

namespace DeleteWebCache
{
    class Program
    {
       
        /// <summary>
        /// Deletes the contents of path, never path itself; each failure is reported and the rest
        /// continue.
        /// </summary>
        static void DeleteRecursivelySkippingErrors(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                Console.WriteLine("Invalid path.");
                return;
            }

            if (!Directory.Exists(path))
            {
                Console.WriteLine("Directory not found: " + path);
                return;
            }

            // Files
            foreach (var file in Directory.EnumerateFiles(path))
            {
                try
                {
                    // Clearing read-only first, because File.Delete throws on a read-only file.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                    Console.WriteLine("Deleted file: " + file);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Skipped file: " + file + " (" + ex.Message + ")");
                }
            }

            // Subfolders
            foreach (var dir in Directory.EnumerateDirectories(path))
            {
                try
                {
                    DeleteRecursivelySkippingErrors(dir);
                    // Non-recursive delete fails on a folder that still holds anything, so only
                    // folders emptied by the call above are removed; anything skipped keeps its
                    // parents.
                    Directory.Delete(dir, false); // ⬅ NEVER RECURSE HERE
                    Console.WriteLine("Deleted folder: " + dir);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Skipped folder: " + dir + " (" + ex.Message + ")");
                }
            }
        }


        static void Main()
            {
                // Relative path, resolved against the current working directory, not the
                // executable's folder.
                string dir = @"emailclient/webcache/";
                
                DeleteRecursivelySkippingErrors(dir);
                // Printed even when the folder was missing or items were skipped.
                Console.WriteLine("Cleanup completed."); 
            }



    }
}
