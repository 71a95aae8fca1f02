namespace AutoSync
{
   partial class Form1
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.labelLocalPath = new System.Windows.Forms.Label();
         this.textBoxLocalPath = new System.Windows.Forms.TextBox();
         this.labelRemoteHost = new System.Windows.Forms.Label();
         this.textBoxRemoteHost = new System.Windows.Forms.TextBox();
         this.labelRemotePath = new System.Windows.Forms.Label();
         this.textBoxRemotePath = new System.Windows.Forms.TextBox();
         this.labelUsername = new System.Windows.Forms.Label();
         this.textBoxUsername = new System.Windows.Forms.TextBox();
         this.labelPassword = new System.Windows.Forms.Label();
         this.textBoxPassword = new System.Windows.Forms.TextBox();
         this.buttonAdd = new System.Windows.Forms.Button();
         this.buttonRemove = new System.Windows.Forms.Button();
         this.treeViewFolders = new System.Windows.Forms.TreeView();
         this.labelStatus = new System.Windows.Forms.Label();
         this.timerRefresh = new System.Windows.Forms.Timer(this.components);
         this.SuspendLayout();
         this.labelLocalPath.AutoSize = true;
         this.labelLocalPath.Location = new System.Drawing.Point(12, 15);
         this.labelLocalPath.Name = "labelLocalPath";
         this.labelLocalPath.Text = "Local folder";
         this.textBoxLocalPath.Location = new System.Drawing.Point(110, 12);
         this.textBoxLocalPath.Name = "textBoxLocalPath";
         this.textBoxLocalPath.Size = new System.Drawing.Size(330, 20);
         this.textBoxLocalPath.TabIndex = 0;
         this.labelRemoteHost.AutoSize = true;
         this.labelRemoteHost.Location = new System.Drawing.Point(12, 41);
         this.labelRemoteHost.Name = "labelRemoteHost";
         this.labelRemoteHost.Text = "Remote host";
         this.textBoxRemoteHost.Location = new System.Drawing.Point(110, 38);
         this.textBoxRemoteHost.Name = "textBoxRemoteHost";
         this.textBoxRemoteHost.Size = new System.Drawing.Size(330, 20);
         this.textBoxRemoteHost.TabIndex = 1;
         this.labelRemotePath.AutoSize = true;
         this.labelRemotePath.Location = new System.Drawing.Point(12, 67);
         this.labelRemotePath.Name = "labelRemotePath";
         this.labelRemotePath.Text = "Remote folder";
         this.textBoxRemotePath.Location = new System.Drawing.Point(110, 64);
         this.textBoxRemotePath.Name = "textBoxRemotePath";
         this.textBoxRemotePath.Size = new System.Drawing.Size(330, 20);
         this.textBoxRemotePath.TabIndex = 2;
         this.labelUsername.AutoSize = true;
         this.labelUsername.Location = new System.Drawing.Point(12, 93);
         this.labelUsername.Name = "labelUsername";
         this.labelUsername.Text = "User name";
         this.textBoxUsername.Location = new System.Drawing.Point(110, 90);
         this.textBoxUsername.Name = "textBoxUsername";
         this.textBoxUsername.Size = new System.Drawing.Size(330, 20);
         this.textBoxUsername.TabIndex = 3;
         this.labelPassword.AutoSize = true;
         this.labelPassword.Location = new System.Drawing.Point(12, 119);
         this.labelPassword.Name = "labelPassword";
         this.labelPassword.Text = "Password";
         this.textBoxPassword.Location = new System.Drawing.Point(110, 116);
         this.textBoxPassword.Name = "textBoxPassword";
         this.textBoxPassword.Size = new System.Drawing.Size(330, 20);
         this.textBoxPassword.TabIndex = 4;
         this.textBoxPassword.UseSystemPasswordChar = true;
         this.buttonAdd.Location = new System.Drawing.Point(110, 142);
         this.buttonAdd.Name = "buttonAdd";
         this.buttonAdd.TabIndex = 5;
         this.buttonAdd.Text = "Add";
         this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
         this.buttonRemove.Location = new System.Drawing.Point(191, 142);
         this.buttonRemove.Name = "buttonRemove";
         this.buttonRemove.TabIndex = 6;
         this.buttonRemove.Text = "Remove";
         this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
         this.treeViewFolders.Location = new System.Drawing.Point(12, 171);
         this.treeViewFolders.Name = "treeViewFolders";
         this.treeViewFolders.Size = new System.Drawing.Size(428, 200);
         this.treeViewFolders.TabIndex = 7;
         this.labelStatus.AutoSize = true;
         this.labelStatus.Location = new System.Drawing.Point(12, 380);
         this.labelStatus.Name = "labelStatus";
         this.timerRefresh.Enabled = true;
         this.timerRefresh.Interval = 1000;
         this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
         this.ClientSize = new System.Drawing.Size(452, 402);
         this.Controls.Add(this.labelLocalPath);
         this.Controls.Add(this.textBoxLocalPath);
         this.Controls.Add(this.labelRemoteHost);
         this.Controls.Add(this.textBoxRemoteHost);
         this.Controls.Add(this.labelRemotePath);
         this.Controls.Add(this.textBoxRemotePath);
         this.Controls.Add(this.labelUsername);
         this.Controls.Add(this.textBoxUsername);
         this.Controls.Add(this.labelPassword);
         this.Controls.Add(this.textBoxPassword);
         this.Controls.Add(this.buttonAdd);
         this.Controls.Add(this.buttonRemove);
         this.Controls.Add(this.treeViewFolders);
         this.Controls.Add(this.labelStatus);
         this.Name = "Form1";
         this.Text = "AutoSync";
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      private System.Windows.Forms.Label labelLocalPath;
      private System.Windows.Forms.TextBox textBoxLocalPath;
      private System.Windows.Forms.Label labelRemoteHost;
      private System.Windows.Forms.TextBox textBoxRemoteHost;
      private System.Windows.Forms.Label labelRemotePath;
      private System.Windows.Forms.TextBox textBoxRemotePath;
      private System.Windows.Forms.Label labelUsername;
      private System.Windows.Forms.TextBox textBoxUsername;
      private System.Windows.Forms.Label labelPassword;
      private System.Windows.Forms.TextBox textBoxPassword;
      private System.Windows.Forms.Button buttonAdd;
      private System.Windows.Forms.Button buttonRemove;
      private System.Windows.Forms.TreeView treeViewFolders;
      private System.Windows.Forms.Label labelStatus;
      private System.Windows.Forms.Timer timerRefresh;
   }
}
