/*
 * Runs the SFTP steps of a software upgrade against one host. Each public method is a
 * BackgroundWorker work method: it takes a string list whose first item names an UpAction, and
 * returns that name followed by an ErrorType name. Each call opens its own SftpClient on port 22
 * with the fixed credentials, does one job, disconnects, and pauses ftpPauseMs before reporting
 * success. CreateDirectory makes /ram0/swupgrade. PerformUpload sends a local file into it as
 * upgrade.hif while reporting percent progress, and PerformCreate writes a version string there as
 * done.txt. The only shared state is the host name and the settings fields.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using Renci.SshNet;
using Renci.SshNet.Common;
using Renci.SshNet.Sftp;

namespace FenmeTor
{
    class lannenexFTPWebRequest
    {
        /// <summary>
        /// Read only when a method builds its client, so a change through updateHostname affects
        /// the next call, not a transfer already running.
        /// </summary>
        private string ftpHostname;
        /// <summary>
        /// Pause in milliseconds used after every successful operation and as the polling interval
        /// while an upload runs.
        /// </summary>
        private int ftpPauseMs = 100;
        /// <summary>
        /// Passed with ftpPassword to every SftpClient; neither has a setter, so all connections
        /// log in with these values.
        /// </summary>
        private string ftpUserName = "YOUR_SFTP_USER";
        private string ftpPassword = "YOUR_SFTP_PASSWORD";

        public lannenexFTPWebRequest(string hostname)
        {
            ftpHostname = hostname;
        }

        /// <summary>
        /// Changes the target host without rebuilding the object; clients already created keep
        /// their old host.
        /// </summary>
        public void updateHostname(string hostname)
        {
            ftpHostname = hostname;
        }

       
        /// <summary>
        /// Expects e.Argument to be a List&lt;string&gt; whose first item is the name of an
        /// UpAction; a different argument type leaves paramList null and the index throws.
        /// </summary>
        public List<string> CreateDirectory(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Create return list and preload action
            List<string> returnList = new List<string>();
            List<string> paramList = e.Argument as List<string>;
            // Echoing the action as item 0 lets the caller tell which step a result list belongs
            // to; item 1 is always the ErrorType name.
            returnList.Add(paramList[0]);
            // Enum.Parse throws ArgumentException for a name that is not an UpAction member, and
            // the exception leaves the method.
            UpAction action = (UpAction)Enum.Parse(typeof(UpAction), paramList[0]);
            string targetUri = "";

            // Configure string for the specific target based upon the action
            switch (action)
            {
                case UpAction.SW_DIRECTORY_CREATE:
                    targetUri = "/ram0/swupgrade";
                    break;
                // For any action other than SW_DIRECTORY_CREATE, targetUri stays empty.
                default:
                    break;
            }

            // Update the user
            Console.WriteLine("Target URI: " + targetUri);

            // Create SFTP Client
            SftpClient sftp = new SftpClient(ftpHostname, 22, ftpUserName, ftpPassword);

            // Attempt to connect
            try
            {
                // Only these three exception types are turned into FTP_CONNECT; any other
                // exception propagates out of the method to the BackgroundWorker.
                sftp.Connect();
            }
            catch (SocketException exp)
            {
                Console.WriteLine("Error Opening FTP Connection:", exp);
                returnList.Add(ErrorType.FTP_CONNECT.ToString());
                return returnList;
            }
            catch (SshConnectionException exp)
            {
                Console.WriteLine("Error Opening FTP Connection:", exp);
                returnList.Add(ErrorType.FTP_CONNECT.ToString());
                return returnList;
            }
            catch (SshAuthenticationException exp)
            {
                Console.WriteLine("Error Opening FTP Connection:", exp);
                returnList.Add(ErrorType.FTP_CONNECT.ToString());
                return returnList;
            }

            // Check if directory exists
            if (!sftp.Exists(targetUri))
            {
                // Attempt to create the folder
                try
                {
                    // Reached only when the directory is missing; creation, disconnect and the
                    // pause all happen before success is reported.
                    sftp.CreateDirectory(targetUri);
                    sftp.Disconnect();
                    sftp.Dispose();
                    Thread.Sleep(ftpPauseMs);
                    returnList.Add(ErrorType.NO_ERROR.ToString());
                    return returnList;
                }
                catch (SftpPermissionDeniedException exp)
                {
                    // Caught before the general SshException, which it derives from; both cases
                    // return FTP_RESPONSE.
                    Console.WriteLine("Permission Denied Creating Directory:", exp);
                    sftp.Dispose();
                    returnList.Add(ErrorType.FTP_RESPONSE.ToString());
                    return returnList;
                }
                catch (SshException exp)
                {
                    Console.WriteLine("Error Creating Directory:", exp);
                    sftp.Dispose();
                    returnList.Add(ErrorType.FTP_RESPONSE.ToString());
                    return returnList;
                }
            }
            else
            {
                // A directory that already exists counts as success, so calling this step twice
                // gives NO_ERROR both times.
                sftp.Disconnect();
                sftp.Dispose();
                Thread.Sleep(ftpPauseMs);
                returnList.Add(ErrorType.NO_ERROR.ToString());
                return returnList;
            }
        }
        

        /// <summary>
        /// Expects [UpAction name, version text], e.g. ["SW_DONE_UPLOAD", "1.2.3"], which writes
        /// the five characters 1.2.3 with no trailing newline into done.txt.
        /// </summary>
        public List<string> PerformCreate(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Create return list and preload action
            List<string> returnList = new List<string>();
            List<string> paramList = e.Argument as List<string>;
            returnList.Add(paramList[0]);
            UpAction action = (UpAction)Enum.Parse(typeof(UpAction), paramList[0]);

            // Get the version to write into the file
            string createVersion = paramList[1];
            Console.WriteLine("Create file version: " + createVersion);

            // Create Memory Stream
            MemoryStream ms = new MemoryStream();

            // Create Stream Writer
            StreamWriter sw = new StreamWriter(ms);
            // StreamWriter(Stream) encodes as UTF-8 without a byte order mark, so the file holds
            // just the version bytes.
            sw.Write(createVersion);
            // StreamWriter buffers internally; without Flush the MemoryStream would still be empty
            // when uploaded.
            sw.Flush();
            // Rewinds after writing; left at the end, the upload would read zero bytes and create
            // an empty file.
            ms.Position = 0;

            string targetUri = "";

            // Configure string for the specific target based upon the action
            switch (action)
            {
                case UpAction.SW_DONE_UPLOAD:
                    targetUri = "/ram0/swupgrade/done.txt";
                    break;
                // Any action other than SW_DONE_UPLOAD leaves targetUri empty.
                default:
                    break;
            }

            // Update the user
            Console.WriteLine("Target URI: " + targetUri);

            // Create SFTP Client
            SftpClient sftp = new SftpClient(ftpHostname, 22, ftpUserName, ftpPassword);

            // Attempt to Connect
            try
            {
                sftp.Connect();
            }
            catch (SocketException exp)
            {
                Console.WriteLine("Error Opening FTP Connection:", exp);
                returnList.Add(ErrorType.FTP_CONNECT.ToString());
                return returnList;
            }
            catch (SshConnectionException exp)
            {
                Console.WriteLine("Error Opening FTP Connection:", exp);
                returnList.Add(ErrorType.FTP_CONNECT.ToString());
                return returnList;
            }
            catch (SshAuthenticationException exp)
            {
                Console.WriteLine("Error Opening FTP Connection:", exp);
                returnList.Add(ErrorType.FTP_CONNECT.ToString());
                return returnList;
            }

            // Attempt to Upload File
            try
            {
                // The upload runs synchronously, so the client is disconnected only after the
                // whole stream has been sent.
                sftp.UploadFile(ms, targetUri);
                sftp.Disconnect();
                sftp.Dispose();
            }
            catch (SshConnectionException exp)
            {
                // All three transfer failures map to FTP_TRANSFER; other exception types escape
                // the method.
                Console.WriteLine("Error Uploading Done File:", exp);
                sftp.Dispose();
                returnList.Add(ErrorType.FTP_TRANSFER.ToString());
                return returnList;
            }
            catch (SftpPermissionDeniedException exp)
            {
                Console.WriteLine("Error Uploading Done File:", exp);
                sftp.Dispose();
                returnList.Add(ErrorType.FTP_TRANSFER.ToString());
                return returnList;
            }
            catch (SshException exp)
            {
                Console.WriteLine("Error Uploading Done File:", exp);
                sftp.Dispose();
                returnList.Add(ErrorType.FTP_TRANSFER.ToString());
                return returnList;
            }

            // Sleep for a while
            Thread.Sleep(ftpPauseMs);

            // Reached only when the upload and disconnect completed without an exception.
            returnList.Add(ErrorType.NO_ERROR.ToString());

            return returnList;
        }

        /// <summary>
        /// Expects [UpAction name, local file path], e.g. ["SW_HIF_UPLOAD", "C:\\pkg\\x.hif"]; only
        /// SW_HIF_UPLOAD sets a remote name.
        /// </summary>
        public List<string> PerformUpload(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Create return list and preload action
            List<string> returnList = new List<string>();
            List<string> paramList = e.Argument as List<string>;
            returnList.Add(paramList[0]);
            UpAction action = (UpAction)Enum.Parse(typeof(UpAction), paramList[0]);

            // Get the local file to upload
            string localFile = paramList[1];

            string targetUri = "";

            // Configure string for the specific target based upon the action
            switch (action)
            {
                case UpAction.SW_HIF_UPLOAD:
                    targetUri = "/ram0/swupgrade/upgrade.hif";
                    break;
                default:
                    break;
            }

            // Both names are logged before connecting, so they appear even when the connection
            // fails.
            Console.WriteLine("Remote Filename: " + targetUri);
            Console.WriteLine("Filename: " + localFile);

            // Create SFTP Client
            SftpClient sftp = new SftpClient(ftpHostname, 22, ftpUserName, ftpPassword);

            // Attempt to connect
            try
            {
                // The local file is opened only after the connection succeeds, so a connect
                // failure never leaves it open.
                sftp.Connect();
            }
            catch (SocketException exp)
            {
                Console.WriteLine("Error Opening FTP Connection:", exp);
                returnList.Add(ErrorType.FTP_CONNECT.ToString());
                return returnList;
            }
            catch (SshConnectionException exp)
            {
                Console.WriteLine("Error Opening FTP Connection:", exp);
                returnList.Add(ErrorType.FTP_CONNECT.ToString());
                return returnList;
            }
            catch (SshAuthenticationException exp)
            {
                Console.WriteLine("Error Opening FTP Connection:", exp);
                returnList.Add(ErrorType.FTP_CONNECT.ToString());
                return returnList;
            }

            // Setup filestream
            FileStream fileStream = File.OpenRead(localFile);

            // Attempt to upload HIF
            IAsyncResult ar;
            // BeginUploadFile starts the transfer in the background and returns at once; this
            // block catches only errors raised while starting it.
            try
            {
                ar = sftp.BeginUploadFile(fileStream, targetUri);
            }
            catch (SshConnectionException exp)
            {
                // On each early exit the client is disposed and the local stream closed before
                // FTP_TRANSFER is returned.
                Console.WriteLine("Error Uploading HIF File:", exp);
                sftp.Dispose();
                fileStream.Close();
                returnList.Add(ErrorType.FTP_TRANSFER.ToString());
                return returnList;
            }
            catch (SftpPermissionDeniedException exp)
            {
                Console.WriteLine("Error Uploading HIF File:", exp);
                sftp.Dispose();
                fileStream.Close();
                returnList.Add(ErrorType.FTP_TRANSFER.ToString());
                return returnList;
            }
            catch (SshException exp)
            {
                Console.WriteLine("Error Uploading HIF File:", exp);
                sftp.Dispose();
                fileStream.Close();
                returnList.Add(ErrorType.FTP_TRANSFER.ToString());
                return returnList;
            }
            
            // Typecast IAsyncResult to SftpUploadAsyncResult, gives us access to bytes uploaded
            SftpUploadAsyncResult result = ar as SftpUploadAsyncResult;

            // Create var for file length
            UInt32 fileLength = (UInt32)fileStream.Length;

            // Percent calculation, update progress bar
            while (!result.IsCompleted)
            {
                // Integer percent of the image sent so far, e.g. 52428800 of 104857600 bytes gives
                // 50. The product is computed in 64 bits so it cannot overflow for any 32-bit
                // length. An empty local file has nothing left to send, so it counts as 100.
                UInt64 calcPercent = fileLength == 0 ? 100 : (result.UploadedBytes * 100) / fileLength;
                
                // ReportProgress throws InvalidOperationException unless the worker has
                // WorkerReportsProgress set, so the caller must enable it for this step.
                worker.ReportProgress((int)calcPercent);
                // Polls every ftpPauseMs, so progress is reported about ten times a second with
                // the 100 ms default.
                Thread.Sleep(ftpPauseMs);
            }
            // EndUploadFile is where an error raised during the background transfer surfaces, such
            // as the terminal refusing the file. It is mapped to FTP_TRANSFER like those above.
            try
            {
                sftp.EndUploadFile(ar);
            }
            catch (SshException exp)
            {
                // Only SshException and its subclasses are caught here; other errors from the
                // background transfer leave the method.
                Console.WriteLine("Error Uploading HIF File:", exp);
                sftp.Dispose();
                fileStream.Close();
                returnList.Add(ErrorType.FTP_TRANSFER.ToString());
                return returnList;
            }
            // The file stream is closed only after EndUploadFile, because the background transfer
            // reads from it until completion.
            sftp.Disconnect();
            sftp.Dispose();
            fileStream.Close();

            Thread.Sleep(ftpPauseMs);

            // The final 100 percent report is not guaranteed, since the loop stops as soon as
            // IsCompleted turns true.
            returnList.Add(ErrorType.NO_ERROR.ToString());

            return returnList;
        }
    }
}
