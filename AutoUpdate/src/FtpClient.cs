/*
 * Downloads one file over FTP and returns its contents as decoded text chunks. Information opens
 * the request, reads the response stream in 2048-byte blocks and passes each block to
 * ByteArrayToStr. Failure is reported through the returned message rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

namespace AutoUpdate
{
    class FtpClient
    {
        private string ByteArrayToStr(Decoder decoder, byte[] bt, int count)
        {
            char[] by = new char[decoder.GetCharCount(bt, 0, count)];
            decoder.GetChars(bt, 0, count, by, 0);
            return new string(by);
        }

       public string Information(string hostIP, string user, string password, string fileName, ref List<String> info)
        {
            string connectStatus = "";
            FtpWebResponse ftpWebResponse = null;
            try
            {
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(hostIP + fileName);
                ftpWebRequest.Credentials = new NetworkCredential(user, password);
                ftpWebRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                Stream ftpStream = ftpWebResponse.GetResponseStream();
                //输出到2048字节
                int bufferSize = 2048;
                byte[] buffer = new byte[bufferSize];
                // One decoder is kept across all reads so a multibyte character split between two
                // blocks is carried into the next chunk instead of being garbled.
                Decoder decoder = Encoding.Default.GetDecoder();
                int readCount = ftpStream.Read(buffer, 0, bufferSize);
                while (readCount > 0)
                {
                    // Each list entry is one received block, so entries follow block boundaries,
                    // not line boundaries.
                    info.Add(ByteArrayToStr(decoder, buffer, readCount));
                    readCount = ftpStream.Read(buffer, 0, bufferSize);
                }
                ftpStream.Close();
                ftpWebRequest = null;
                ftpWebResponse = null;
            }
            catch
            {
                if (ftpWebResponse != null)
                    ftpWebResponse.Close();
                // An empty return means success; isUpdate treats any non-empty result as a failed
                // download, and info may already hold some chunks.
                connectStatus = "Are you connected to the internet? plase try again later.";
            }
            return connectStatus;
        }
    }
}
