//*****************************************************************************
// SyncTests
//
// Description:  Tests of AutoSyncFolder and Form1 against Debian's
//               pyftpdlib, run on 127.0.0.1:21 over a fresh temporary folder.
//*****************************************************************************

using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AutoSync.Tests
{
   public class FtpServer : IDisposable
   {
      /// <summary>
      /// Tests read the server's copies straight from this folder on disk, not over FTP.
      /// </summary>
      public string Root = SyncTests.NewFolder();
      Process server;

      public FtpServer()
      {
         server = Process.Start("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 21 -w -d " + Root + " -u sync -P secret");
         // The constructor returns only after a TCP connect to the port succeeds. If the server
         // never listens, WaitFor's assert fails construction, and with it every test in the
         // class.
         SyncTests.WaitFor(delegate
         {
            try
            {
               new TcpClient("127.0.0.1", 21).Close();
               return true;
            }
            catch
            {
               return false;
            }
         });
      }

      public void Dispose()
      {
         server.Kill();
      }
   }

   /// <summary>
   /// Each test makes its own local folder, but all tests write into the shared server root. Each
   /// test therefore uses file names no other test uses.
   /// </summary>
   public class SyncTests : IClassFixture<FtpServer>
   {
      FtpServer ftp;

      public SyncTests(FtpServer _ftp)
      {
         ftp = _ftp;
      }

      #region Local Functions

      //-- A bounded poll: up to ten seconds.
      internal static void WaitFor(Func<bool> done)
      {
         // The predicate runs up to 100 times, 100 ms apart. It then runs once more inside the
         // assert, so it must give the same answer when called twice and may have side effects
         // each time, as the form test's DoEvents does. For example, a predicate that turns true
         // after 350 ms ends the loop at about the fourth check, and the assert passes.
         for (int i = 0; i < 100 && !done(); i++)
            Thread.Sleep(100);
         Assert.True(done());
      }

      internal static string NewFolder()
      {
         return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
      }

      //-- The server's copy, or null while it is missing or being replaced.
      string Remote(string name)
      {
         try
         {
            return File.ReadAllText(Path.Combine(ftp.Root, name));
         }
         catch
         {
            return null;
         }
      }

      /// <summary>
      /// Fills an AutoSyncFolder as buttonAdd_Click does, but sets no tree node. Any exception from
      /// InitFolder reaches the caller. The defaults match the credentials FtpServer starts with.
      /// </summary>
      AutoSyncFolder Sync(string local, string password = "secret", string remotePath = "/")
      {
         AutoSyncFolder asf = new AutoSyncFolder();
         asf.LocalPath = local;
         asf.RemoteHost = "127.0.0.1";
         asf.RemotePath = remotePath;
         asf.Username = "sync";
         asf.Password = password;
         asf.InitFolder();
         return asf;
      }

      //-- The FTP sessions open from this machine to port 21.
      static int Sessions()
      {
         int n = 0;
         // Connections from any process count, so callers compare counts taken before and after an
         // action rather than testing a fixed number.
         foreach (TcpConnectionInformation c in IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections())
            if (c.RemoteEndPoint.Port == 21 && c.State == TcpState.Established)
               n++;
         return n;
      }

      static Control Find(Form form, string name)
      {
         // The search includes nested controls; if no control has that name, indexing the empty
         // result throws.
         return form.Controls.Find(name, true)[0];
      }
      #endregion

      [Fact]
      public void CreatedFileAndFolderAreMadeOnServer()
      {
         string local = NewFolder();
         Sync(local);
         File.WriteAllText(Path.Combine(local, "created.txt"), "new");
         Directory.CreateDirectory(Path.Combine(local, "createdDir"));
         WaitFor(() => Remote("created.txt") == "new" && Directory.Exists(Path.Combine(ftp.Root, "createdDir")));
      }

      [Fact]
      public void ChangedFileIsUploadedAgainAndItsTreeRebuilt()
      {
         string local = NewFolder();
         File.WriteAllText(Path.Combine(local, "changed.txt"), "old");
         AutoSyncFolder asf = Sync(local);
         File.WriteAllText(Path.Combine(local, "changed.txt"), "changed");
         // Waiting for Status OK as well as the content means the tree checks below run after the
         // rebuild has finished.
         WaitFor(() => Remote("changed.txt") == "changed" && asf.Status == "OK");
         Assert.Equal(Color.Yellow, asf.getTreeNode().BackColor);
         Assert.Equal("changed.txt", asf.getTreeNode().Nodes[0].Text);

         //-- A changed file that cannot be read is not uploaded, and the server keeps its copy.
         local = NewFolder();
         File.WriteAllText(Path.Combine(local, "locked.txt"), "old");
         // The server copy differs from the local one, so an upload that replaced it would show.
         File.WriteAllText(Path.Combine(ftp.Root, "locked.txt"), "kept");
         asf = Sync(local);
         // FileShare.None makes every other open of the file fail while this stream lives. Writing
         // and flushing one byte raises a change event while the file is still locked.
         using (FileStream locked = new FileStream(Path.Combine(local, "locked.txt"), FileMode.Open, FileAccess.Write, FileShare.None))
         {
            locked.WriteByte(33);
            locked.Flush();
            // The wait stays inside the using block, so the lock holds while the watcher tries to
            // read the file.
            WaitFor(() => asf.Status == "ERROR");
            Assert.Equal("kept", Remote("locked.txt"));
         }
      }

      [Fact]
      public void RenamedFileIsRenamedOnServer()
      {
         string local = NewFolder();
         File.WriteAllText(Path.Combine(local, "before.txt"), "renamed");
         // The server needs the old name in place for a rename to have a source.
         File.WriteAllText(Path.Combine(ftp.Root, "before.txt"), "renamed");
         Sync(local);
         // The separate mv process renames in place rather than writing a new file. WaitForExit
         // ensures the rename has happened before polling starts.
         Process.Start("mv", local + "/before.txt " + local + "/after.txt").WaitForExit();
         WaitFor(() => Remote("after.txt") == "renamed" && Remote("before.txt") == null);
      }

      [Fact]
      public void DeletedFileAndFolderAreGoneFromServer()
      {
         string local = NewFolder();
         File.WriteAllText(Path.Combine(local, "deleted.txt"), "deleted");
         File.WriteAllText(Path.Combine(ftp.Root, "deleted.txt"), "deleted");
         Directory.CreateDirectory(Path.Combine(local, "deletedDir"));
         // Both targets exist on the server first, so the deletions have something to remove.
         Directory.CreateDirectory(Path.Combine(ftp.Root, "deletedDir"));
         Sync(local);
         File.Delete(Path.Combine(local, "deleted.txt"));
         Directory.Delete(Path.Combine(local, "deletedDir"));
         WaitFor(() => Remote("deleted.txt") == null && !Directory.Exists(Path.Combine(ftp.Root, "deletedDir")));
      }

      [Fact]
      public void MistakesInAFolderThrow()
      {
         string local = NewFolder();
         // Three inputs InitFolder must reject: a missing local folder, a wrong password and a
         // missing remote folder.
         Assert.ThrowsAny<Exception>(() => Sync(Path.Combine(local, "missing")));
         Assert.ThrowsAny<Exception>(() => Sync(local, "wrong"));
         Assert.ThrowsAny<Exception>(() => Sync(local, "secret", "/missing"));
      }

      [Fact]
      public void Form1AddsShowsAndRemovesAFolder()
      {
         string local = NewFolder();
         Form1 form = new Form1();
         // Showing the form creates its handle, so the enabled timer can tick.
         form.Show();
         Find(form, "textBoxLocalPath").Text = local;
         Find(form, "textBoxRemoteHost").Text = "127.0.0.1";
         Find(form, "textBoxRemotePath").Text = "/";
         Find(form, "textBoxUsername").Text = "sync";
         Find(form, "textBoxPassword").Text = "secret";
         ((Button)Find(form, "buttonAdd")).PerformClick();
         TreeView tree = (TreeView)Find(form, "treeViewFolders");
         // buttonAdd_Click names each root after its remote host.
         Assert.Equal("127.0.0.1", tree.Nodes[0].Text);

         //-- The timer puts the rebuilt, yellow root in place and keeps it selected.
         tree.SelectedNode = tree.Nodes[0];
         File.WriteAllText(Path.Combine(local, "form.txt"), "form");
         WaitFor(delegate
         {
            // DoEvents pumps window messages so that timerRefresh_Tick runs during the wait.
            Application.DoEvents();
            return Remote("form.txt") == "form" && tree.Nodes[0].BackColor == Color.Yellow && Find(form, "labelStatus").Text == "Status: OK";
         });

         // The count is taken before the click; the assertion afterwards needs Remove to leave
         // fewer established sessions to port 21.
         int sessions = Sessions();
         ((Button)Find(form, "buttonRemove")).PerformClick();
         // The selected root has index 0, so buttonRemove_Click removes folder 0 and its tree root
         // together.
         Assert.Empty(tree.Nodes);
         Assert.True(Sessions() < sessions);
         form.Close();
      }
   }
}
