using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

namespace AutoUpdate
{
    class FtpClient
    {
        private string ByteArrayToStr(byte[] bt, int count)
        {
            byte[] by = Encoding.Convert(Encoding.Default, Encoding.Unicode, bt, 0, count);
            return Encoding.Unicode.GetString(by);
        }

       public string Information(string hostIP, string user, string password, string fileName, ref List<String> info)
        {
            string connectStatus = "";
            try
            {
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(hostIP + fileName);
                ftpWebRequest.Credentials = new NetworkCredential(user, password);
                ftpWebRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse();
                Stream ftpStream = ftpWebResponse.GetResponseStream();
                //输出到2048字节
                int bufferSize = 2048;
                byte[] buffer = new byte[bufferSize];
                int readCount = ftpStream.Read(buffer, 0, bufferSize);
                while (readCount > 0)
                {
                    info.Add(ByteArrayToStr(buffer, readCount));
                    readCount = ftpStream.Read(buffer, 0, bufferSize);
                }
                ftpStream.Close();
                ftpWebRequest = null;
                ftpWebResponse = null;
            }
            catch
            {
                connectStatus = "Are you connected to the internet? plase try again later.";
            }
            return connectStatus;
        }
    }
}
