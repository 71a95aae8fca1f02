//*****************************************************************************
// FTPClient
//
// Description:  Stand-in for the outside FTP client library that AutoSyncFolder
//               uses, with only the members it calls.  The protocol itself is
//               handed to NuGet's FluentFTP.  Every failure throws,
//               but Quit, which closes the session whatever the reply.
//*****************************************************************************

using System.Net;
using FluentFTP;
using FluentFTP.Exceptions;

namespace FTP
{
   public enum FTPTransferType
   {
      ASCII,
      BINARY
   }

   public class FTPClient
   {
      #region _member data

      FtpClient ftp;
      FTPTransferType transferType;
      #endregion

      #region _methods_properties

      public FTPTransferType TransferType
      {
         get
         {
            return transferType;
         }
         set
         {
            lock (ftp)
            {
               transferType = value;
               ftp.Config.UploadDataType = ftp.Config.DownloadDataType = value == FTPTransferType.BINARY ? FtpDataType.Binary : FtpDataType.ASCII;
            }
         }
      }
      #endregion

      #region Local Functions

      public FTPClient(string remoteHost)
      {
         ftp = new FtpClient(remoteHost, 21);
      }

      //-- Each call holds the lock for its whole length: watcher events arrive together,
      //-- and one control connection carries one command at a time.
      public void Login(string user, string password)
      {
         lock (ftp)
         {
            ftp.Credentials = new NetworkCredential(user, password);
            ftp.Connect();
         }
      }

      public void DebugResponses(bool on)
      {
         lock (ftp)
            ftp.Config.LogToConsole = on;
      }

      public void Chdir(string dir)
      {
         lock (ftp)
            ftp.SetWorkingDirectory(dir);
      }

      public void Put(string localPath, string remoteName)
      {
         lock (ftp)
         {
            if (ftp.UploadFile(localPath, remoteName, FtpRemoteExists.Overwrite) != FtpStatus.Success)
               throw new FtpException("Upload of " + localPath + " failed.");
         }
      }

      public void Delete(string remoteName)
      {
         lock (ftp)
            ftp.DeleteFile(remoteName);
      }

      public void Rename(string from, string to)
      {
         lock (ftp)
            ftp.Rename(from, to);
      }

      public void Quit()
      {
         lock (ftp)
            ftp.Disconnect();
      }

      public void Mkdir(string dir)
      {
         Send("MKD " + dir);
      }

      public void Rmdir(string dir)
      {
         Send("RMD " + dir);
      }

      //-- A plain command, as MKD and RMD are, with no recursion of its own.
      void Send(string command)
      {
         lock (ftp)
         {
            FtpReply reply = ftp.Execute(command);
            if (!reply.Success)
               throw new FtpCommandException(reply);
         }
      }
      #endregion
   }
}
