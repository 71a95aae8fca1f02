//*****************************************************************************
// Form1
//
// Description:  Main window.  Adds and removes synced folders, shows the
//               tree of each and the Status of the folder selected.
//*****************************************************************************

using System;
using System.Windows.Forms;

namespace AutoSync
{
   public partial class Form1 : Form
   {
      #region _member data

      AutoSyncFolderCollection folders = new AutoSyncFolderCollection();
      #endregion

      #region Local Functions

      public Form1()
      {
         InitializeComponent();
      }

      //-- Folders and roots of the tree share one index; -1 when nothing is selected.
      int SelectedFolder()
      {
         TreeNode tn = treeViewFolders.SelectedNode;
         while (tn != null && tn.Parent != null)
            tn = tn.Parent;
         return tn == null ? -1 : tn.Index;
      }

      private void buttonAdd_Click(object sender, EventArgs e)
      {
         AutoSyncFolder asf = new AutoSyncFolder();
         asf.LocalPath = textBoxLocalPath.Text;
         asf.RemoteHost = textBoxRemoteHost.Text;
         asf.RemotePath = textBoxRemotePath.Text;
         asf.Username = textBoxUsername.Text;
         asf.Password = textBoxPassword.Text;
         try
         {
            asf.InitFolder();
            asf.SetTreeNode(new TreeNode(asf.RemoteHost));
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, "AutoSync");
            return;
         }
         folders.Add(asf);
         treeViewFolders.Nodes.Add(asf.getTreeNode());
      }

      private void buttonRemove_Click(object sender, EventArgs e)
      {
         int i = SelectedFolder();
         if (i < 0)
            return;
         folders[i].DestroyThisObject();
         folders.RemoveAt(i);
         treeViewFolders.Nodes.RemoveAt(i);
      }

      //-- The watcher rebuilds a folder's tree on its own thread; the new root is put in place
      //-- here, on the window's thread.
      private void timerRefresh_Tick(object sender, EventArgs e)
      {
         int selected = SelectedFolder();
         for (int i = 0; i < folders.Count; i++)
         {
            TreeNode tn = folders[i].getTreeNode();
            if (treeViewFolders.Nodes[i] != tn)
            {
               treeViewFolders.Nodes[i] = tn;
               if (i == selected)
                  treeViewFolders.SelectedNode = tn;
            }
         }
         labelStatus.Text = selected < 0 ? "" : "Status: " + folders[selected].Status;
      }
      #endregion
   }
}
