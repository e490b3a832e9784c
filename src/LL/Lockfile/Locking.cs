/*
 * Manages five separate lock files in the user's local application data folder. Each Create method
 * takes its lock by opening the file with FileMode.CreateNew and FileShare.None, and returns that
 * open stream as the lock. If the file cannot be created for any reason, the method returns null
 * instead. FreeLock releases a lock by closing the stream and deleting the file. The DPS lock also
 * deletes itself as soon as its stream is closed.
 */
using System;
using System.IO;

namespace SydaVan.LL.Lockfile
{
    public static class Locking
    {
        public static string LockFile()
        {
            // The folder is per user, so two users get separate lock files.
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(dir, "HAVLOCKEXCLUSIVEONLY");
        }

        public static FileStream CreateLock()
        {
            string lockfile = LockFile();
            try
            {
                // CreateNew throws if the file already exists, which is what makes the lock
                // exclusive. Without DeleteOnClose the file stays on disk after the stream closes,
                // so later calls keep returning null until FreeLock deletes it.
                return new FileStream(lockfile, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            }
            catch
            {
                // Every exception becomes null, whether the file exists or the folder cannot be
                // written, so callers cannot tell a held lock from an I/O error.
                return null;
            }
        }



        public static string DPSLockFile()
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(dir, "DPSVLOCKEXCLUSIVEONLY");
        }

        public static FileStream CreateDPSLock() 
        {
            string lockfile = DPSLockFile();
            // DeleteOnClose removes the file when the stream is closed or disposed. FreeLock still
            // works on this stream because File.Delete does not throw for a missing file.
            try
            {
                // The run's lock (OperationLogger.NewLogStream): the batch frees it by disposing the stream.
                return new FileStream(lockfile, FileMode.CreateNew, FileAccess.Write, FileShare.None, 4096, FileOptions.DeleteOnClose);
            }
            catch
            {
                return null;
            }
        }




        public static string HelpLockFile() 
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(dir, "DPSHLOCKEXCLUSIVEONLY");
        }

        public static FileStream CreateHelpLock() 
        {
            string lockfile = HelpLockFile();
            try
            {
                return new FileStream(lockfile, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            }
            catch
            {
                return null;
            }
        }



        public static string SSResourcesLockFile()
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(dir, "HAVLOCKEXCLUSIVESSRESOURCESKICK");
        }

        public static FileStream CreateResourceUpdateLock()
        {
            string lockfile = SSResourcesLockFile();
            try
            {
                return new FileStream(lockfile, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            }
            catch
            {
                return null;
            }
        }



        public static string DPSResourcesLockFile()
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(dir, "HAVLOCKEXCLUSIVEDPSRESOURCESKICK");
        }

        public static FileStream CreateDPSResourceUpdateLock()
        {
            string lockfile = DPSResourcesLockFile();
            try
            {
                return new FileStream(lockfile, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// The stream must be closed first: it holds the file with FileShare.None, so deleting it
        /// while open would fail. A null argument throws, so check the Create result before
        /// calling.
        /// </summary>
        public static void FreeLock(FileStream lockfile)
        {
            lockfile.Close();
            File.Delete(lockfile.Name);
        }
    }
}
