//*****************************************************************************
// AutoSyncFolder
//
// Description:  Class to contain the IP Address of the Device
//               and also a .net File Watcher Object that will
//               initiate an FTP upload when called.
//*****************************************************************************

using System;
using System.IO;
using System.Windows;
using FTP;
using System.Windows.Forms;
using System.Drawing;

namespace AutoSync
{
   /// <summary>
   /// Pairs one local directory with one FTP session. Local create, change, rename and delete
   /// events are replayed against the server, and a TreeNode view of the local folder is kept for
   /// display.
   /// </summary>
   public class AutoSyncFolder
   {
      #region _member data

      string localPath;
      string status;
      string remoteHost;
      string remotePath;
      string username;
      string password;
      /// <summary>
      /// Raises the events handled below. It is created by InitFolder or the five-argument
      /// constructor and released by DestroyThisObject.
      /// </summary>
      FileSystemWatcher localWatcher;
      /// <summary>
      /// Rebuilt from disk on every Changed event, so any node handed in from outside is soon
      /// replaced.
      /// </summary>
      TreeNode myNode;
      /// <summary>
      /// One session shared by every event handler. Its working directory is set to remotePath at
      /// startup, and each handler passes paths taken relative to localPath.
      /// </summary>
      FTPClient ftpClient;
      #endregion

      #region _methods_properties

      public string Status
      {
         get
         {
            return status;
         }
         set
         {
            status = value;
         }
      }

      public string LocalPath
      {
         get
         {
            return localPath;
         }
         set
         {
            localPath = value;
         }
      }

      public string RemoteHost
      {
         get
         {
            return remoteHost;
         }
         set
         {
            remoteHost = value;
         }
      }

      public string RemotePath
      {
         get
         {
            return remotePath;
         }
         set
         {
            remotePath = value;
         }
      }

      public string Username
      {
         get
         {
            return username;
         }
         set
         {
            username = value;
         }
      }

      public string Password
      {
         get
         {
            return password;
         }
         set
         {
            password = value;
         }
      }

      /// <summary>
      /// The node passed in is stored and then at once overwritten by a freshly built tree, so tn
      /// itself is not kept.
      /// </summary>
      public void SetTreeNode(TreeNode tn)
      {
         myNode = tn;

         myNode = BuildFolderTree(this);
      }

      public TreeNode getTreeNode()
      {
         return myNode;
      }

      /// <summary>
      /// Events are switched off before Dispose so no handler starts on a released watcher, and
      /// Quit then ends the FTP session. Both objects must have been created by InitFolder or the
      /// five-argument constructor before this is called.
      /// </summary>
      public void DestroyThisObject()
      {
         localWatcher.EnableRaisingEvents = false;
         localWatcher.Dispose();
         localWatcher = null;
         ftpClient.Quit();
         ftpClient = null;
      }

      #endregion

      #region Local Functions

      /// <summary>
      /// Leaves every field null. Set LocalPath, RemoteHost, RemotePath, Username and Password
      /// first, then call InitFolder.
      /// </summary>
      public AutoSyncFolder()
      {

      }

      /// <summary>
      /// The handlers are attached and the client is logged in, switched to binary and moved into
      /// remotePath before EnableRaisingEvents is set. This way the first event finds a ready
      /// session.
      /// </summary>
      public void InitFolder()
      {
         //-- Init FileSystemWatcher
         localWatcher = new FileSystemWatcher(localPath);
         localWatcher.Created += new FileSystemEventHandler(localWatcher_Created);
         localWatcher.Deleted += new FileSystemEventHandler(localWatcher_Deleted);
         localWatcher.Renamed += new RenamedEventHandler(localWatcher_Renamed);
         localWatcher.Changed += new FileSystemEventHandler(localWatcher_Changed);
         // Nested folders are watched too, which is why remote paths are built from the full path
         // minus localPath rather than from the bare file name.
         localWatcher.IncludeSubdirectories = true;

         //-- Init FTP Client
         ftpClient = new FTPClient(remoteHost);
         ftpClient.Login(username, password);
         ftpClient.TransferType = FTPTransferType.BINARY;
         ftpClient.DebugResponses(false);
         ftpClient.Chdir(remotePath);
         localWatcher.EnableRaisingEvents = true;
      }

      /// <summary>
      /// Stores the five settings and does the same setup as InitFolder in one step, so the object
      /// is live once this returns.
      /// </summary>
      public AutoSyncFolder(string _localPath, string _remoteHost, string _remotePath, string _username, string _password)
      {
         localPath = _localPath;
         remoteHost = _remoteHost;
         remotePath = _remotePath;
         username = _username;
         password = _password;

         //-- Init FileSystemWatcher
         localWatcher = new FileSystemWatcher(localPath);
         localWatcher.Created += new FileSystemEventHandler(localWatcher_Created);
         localWatcher.Deleted += new FileSystemEventHandler(localWatcher_Deleted);
         localWatcher.Renamed += new RenamedEventHandler(localWatcher_Renamed);
         localWatcher.Changed += new FileSystemEventHandler(localWatcher_Changed);
         localWatcher.IncludeSubdirectories = true;

         //-- Init FTP Client
         ftpClient = new FTPClient(remoteHost);
         ftpClient.Login(username, password);
         ftpClient.TransferType = FTPTransferType.BINARY;
         ftpClient.DebugResponses(false);
         ftpClient.Chdir(_remotePath);
         localWatcher.EnableRaisingEvents = true;
      }

      /// <summary>
      /// The root node is labelled with the remote host, not the folder name. Subfolders are
      /// expanded recursively through GetChildren first, then the root's files are added as leaf
      /// nodes.
      /// </summary>
      public TreeNode BuildFolderTree(AutoSyncFolder asf)
      {
         DirectoryInfo d = new DirectoryInfo(asf.LocalPath);
         TreeNode tn = new TreeNode(asf.RemoteHost);

         //-- Cycle through all of the sub directories.
         foreach (DirectoryInfo di in d.GetDirectories())
         {
            tn.Nodes.Add(GetChildren(di));
         }

         //-- Get all the files in the directory
         foreach (FileInfo fi in d.GetFiles())
         {
            tn.Nodes.Add(fi.Name);
         }

         return tn;
      }

      /// <summary>
      /// Recurses through the whole subtree. Each folder becomes a node named after it, holding its
      /// subfolders first and then its files.
      /// </summary>
      public TreeNode GetChildren(DirectoryInfo path)
      {
         TreeNode tn = new TreeNode(path.Name);

         foreach (DirectoryInfo dir in path.GetDirectories())
            tn.Nodes.Add(GetChildren(dir));

         foreach (FileInfo file in path.GetFiles())
            tn.Nodes.Add(file.Name);

         return tn;
      }

      /// <summary>
      /// The tree is rebuilt before anything else, so the yellow colour set below lands on the new
      /// root. For a file, the remote copy is deleted and then uploaded again. With LocalPath
      /// C:\sync, a change to C:\sync\docs\a.txt gives the remote path /docs/a.txt.
      /// </summary>
      private void localWatcher_Changed(object sender, FileSystemEventArgs e)
      {
         myNode = BuildFolderTree(this);

         // Only files are uploaded here. Changes to a folder fail the isFile test and are ignored.
         if (e.ChangeType != WatcherChangeTypes.Deleted)
         {
            if (isFile(e.FullPath))
            {
               try
               {
                  myNode.BackColor = Color.Yellow;
                  //-- The remote copy is kept while the local file cannot be read for the upload.
                  File.OpenRead(e.FullPath).Close();
                  //-- No invoke because there is a problem with rename and create files.
                  ftpClient.Delete(e.FullPath.Replace(LocalPath, "").Replace("\\", "/"));
               }
               catch
               {
                  // Reached on any exception in the block above, including a failed local read, so
                  // the message does not always mean the remote file was absent.
                  Console.WriteLine("File does not exist on the remote server.");
               }
               // The upload is tried whether or not the delete worked. Status reflects only this
               // step.
               try
               {
                  myNode.BackColor = Color.Yellow;
                  //-- No invoke because there is a problem with rename and create files.
                  ftpClient.Put(e.FullPath, e.FullPath.Replace(localPath, "").Replace("\\", "/"));
                  Status = "OK";
               }
               catch
               {
                  Console.WriteLine("File was not uploaded.");
                  Status = "ERROR";
               }
            }
         }
      }

      /// <summary>
      /// Returns false for directories and also when attributes cannot be read, for example when
      /// the path no longer exists.
      /// </summary>
      bool isFile(string path)
      {
         try
         {
            FileAttributes attr = File.GetAttributes(path);
            if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
               return false;
            else
               return true;
         }
         catch
         {
            return false;
         }
      }

      /// <summary>
      /// Old and new names go through the same relative-path rule, so a rename inside a subfolder
      /// maps onto the matching remote path.
      /// </summary>
      private void localWatcher_Renamed(object sender, RenamedEventArgs e)
      {
         //-- Rename File with FTP Command
         Console.WriteLine("Trying to rename: " + e.OldFullPath.Replace(localPath, "").Replace("\\", "/") + " To " + e.FullPath.Replace(localPath, "").Replace("\\", "/"));
         try
         {
            ftpClient.Rename(e.OldFullPath.Replace(localPath, "").Replace("\\", "/"), e.FullPath.Replace(localPath, "").Replace("\\", "/"));
         }
         catch
         {
            Console.WriteLine("Cannot rename file or directory.  Check to make sure it exists");
         }
      }

      /// <summary>
      /// After a deletion the local item is gone, so whether it was a file or a folder cannot be
      /// checked. A file delete is tried first, and Rmdir only if that throws.
      /// </summary>
      private void localWatcher_Deleted(object sender, FileSystemEventArgs e)
      {
         //-- Delete File with FTP Command
         try
         {
            ftpClient.Delete(e.FullPath.Replace(localPath, "").Replace("\\", "/"));
         }
         catch
         {
            try
            {
               ftpClient.Rmdir(e.FullPath.Replace(localPath, "").Replace("\\", "/"));
            }
            catch
            {
               Console.WriteLine("Cannot delete file or directory.  Check to make sure it exists");
            }
         }
      }

      /// <summary>
      /// A new file is uploaded, and anything else takes the Mkdir branch. Any exception, such as a
      /// file still being written, ends at the catch with no retry.
      /// </summary>
      private void localWatcher_Created(object sender, FileSystemEventArgs e)
      {
         //-- Upload File with FTP Command
         try
         {
            if (isFile(e.FullPath))
            {
               ftpClient.Put(e.FullPath, e.FullPath.Replace(localPath, "").Replace("\\", "/"));
            }
            else
            {
               String dir = e.FullPath.Replace(localPath, "").Replace("\\", "/");
               ftpClient.Mkdir(dir);
            }
         }
         catch
         {
            Console.WriteLine("File is busy");
         }
      }

      /// <summary>
      /// Splits on backslashes and changes directory one part at a time, starting from "/" plus
      /// remotePath. For docs\sub\a.txt it enters docs, then sub, and returns a.txt. The session is
      /// left inside that parent folder.
      /// </summary>
      private string NavigateToParentDirectory(string path)
      {
         string[] list = path.Split('\\');
         for (int i = 0; i < list.Length - 1; i++)
         {
            if (i == 0)
            {
               ftpClient.Chdir("/" + remotePath);
            }
            ftpClient.Chdir(list[i]);
         }

         return list[list.Length - 1];
      }

      /// <summary>
      /// Returns the shared session to the remote base directory.
      /// </summary>
      private void NavigateToRoot()
      {
         ftpClient.Chdir("/" + remotePath);
      }
      #endregion
   }

   /// <summary>
   /// An ordered list of folders with no behaviour beyond the base collection.
   /// </summary>
   public class AutoSyncFolderCollection : System.Collections.ObjectModel.Collection<AutoSyncFolder>
   {
   }
}
