/*
 * Wraps common file system operations for command-line tools. The create, copy and delete methods
 * catch every exception and return false, and most of them print the exception to the console. The
 * two listing methods let exceptions pass through. Copying walks a directory tree recursively,
 * rebuilds its structure in the target and overwrites files that have the same name.
 */
using System;
using System.IO;

namespace Talnetro.Core.CommandLine
{
    public class IoService
    {
        /// <summary>
        /// Empties a directory but keeps the directory itself, and a directory that does not exist
        /// counts as success. A failure partway through returns false without printing anything,
        /// and the deletions already made stay done.
        /// </summary>
        public bool DeleteFilesInDirectory(string directoryToRemove)
        {
            try
            {
                var di = new DirectoryInfo(directoryToRemove);
                if (Directory.Exists(directoryToRemove))
                {
                    foreach (var file in di.GetFiles())
                    {
                        file.Delete();
                    }
                    foreach (var dir in di.GetDirectories())
                    {
                        dir.Delete(true);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string[] GetAllFilesInThisDirectory(string directory)
        {
            // Returns the paths of files and of directories alike, from every level below the
            // given directory.
            return Directory.GetFileSystemEntries(directory, "*.*", SearchOption.AllDirectories);
        }

        public bool CreateDirectory(string directoryToCreate)
        {
            try
            {
                Directory.CreateDirectory(directoryToCreate);
                return true;
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception);
                return false;
            }
        }

        public bool DeleteFile(string outputFile)
        {
            // A file that does not exist counts as success.
            if (File.Exists(outputFile))
            {
                try
                {
                    File.Delete(outputFile);
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception);
                    return false;
                }
            }
            return true;
        }

        public string[] GetAllFilesInThisDirectory(string destinationDirectory, string fileExtension)
        {
            // The second argument is a search pattern such as "*.txt". Directories whose names
            // match it are returned as well.
            return Directory.GetFileSystemEntries(destinationDirectory, fileExtension, SearchOption.AllDirectories);
        }

        public bool CopyFilesAndSubdirectories(string sourceDirectory, string targetDirectory)
        {
            DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(sourceDirectory);
            DirectoryInfo targetDirectoryInfo = new DirectoryInfo(targetDirectory);
            try
            {
                // If an error happens partway, the files copied so far stay in the target.
                CopyAll(sourceDirectoryInfo, targetDirectoryInfo);
            }
            catch(Exception exception)
            {
                Console.WriteLine(exception.ToString());
                return false;
            }
            return true;
        }

        private void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            // Creating a directory that already exists does nothing, so copying into an existing
            // target merges into it.
            Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                Console.WriteLine(@"Copying {0}\{1}", target.FullName, fi.Name);
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory also accepts a folder that already exists, and the recursive
                // call then fills it.
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }
    }
}
