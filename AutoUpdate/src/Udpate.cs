/*
 * Manages self-update of the running application. It unpacks an embedded updater executable into a
 * fixed folder and launches it, decides whether an update exists by comparing a version recorded
 * in a local INI file with one read from an FTP information file, downloads files over FTP into
 * memory with progress shown on WinForms controls, and writes settings into an Access database
 * table. isUpdate reads the local file through Config and the remote file through
 * FtpClient.Information, parsing key=value lines into ftpInfomation before comparing. downloadFile
 * fills the shared downloadedData field, which Save_download_data then writes to disk. The static
 * ExitUpdate flag lets UI code, run during Application.DoEvents, request that a download stop.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections.Generic;

using AutoUpdate.Properties;

using System.Data;

namespace AutoUpdate
{
      public class Udpate
    {
        #region 结构体
        /// <summary>
        /// File names are concatenated directly onto this folder, so it keeps its trailing
        /// backslash.
        /// </summary>
        const string update_Dir = "C:\\Calverio_Update\\"; 
        const string update_file = "Udpdate Software.exe";     //更新文件名.
        const string odbName = "AppSettings";
        string path = Application.StartupPath + "\\Upate.set";
        string pcProject = "";
        string infoPath = "Infomation.txt";
        string hostIP = "ftp://ftp.vendor.example/fw/software/";
        string userName = "<ftp-user>";
        string Password = "<ftp-password>";
        List<String> ftpListDate = new List<String>();
        /// <summary>
        /// Refilled from scratch on every isUpdate call, which resets it with Initialize before
        /// parsing.
        /// </summary>
        ftpInfo ftpInfomation = new ftpInfo();              //用于存储ftp文件里面的信息
        /// <summary>
        /// Static, so the path read by the latest isUpdate call is shared by every instance.
        /// </summary>
        static string pcPath = "";

        //退出更新
        public static bool ExitUpdate = false;
        /// <summary>
        /// Carries the last download's bytes from downloadFile to Save_download_data; downloadFile
        /// resets it to empty at the start of each call.
        /// </summary>
        private byte[] downloadedData;
        /// <summary>
        /// Opened by dbinit and closed and cleared by dbRelease; UpdateCommSettings is the only
        /// code that uses it between the two.
        /// </summary>
        OleDbConnection cnn;                                 //数据库连接
        OleDbDataReader dbReader;                            //采集数据

        /// <summary>
        /// Filled by isUpdate from the remote information file: the Version key sets FinalVersion,
        /// Remove Project sets ProjectName, Install Project sets MSI, Execute App patch sets
        /// exePath and Placed Date sets PlacedDate.
        /// </summary>
        public struct ftpInfo    //结构体 用于存储ftp文件
        {
            public string FinalVersion;       //最终版本
            public string ProjectName;        //项目名称
            public string MSI;                //MSI文件名
            public string exePath;            //执行文件路径
            public string PlacedDate;         //发布时间
            //初始化值
            public void Initialize()
            {
                this.FinalVersion = "";
                this.ProjectName = "";
                this.MSI = "";
                this.exePath = "";
                this.PlacedDate = "";
            }
        }

        /// <summary>
        /// Passed by value to WirteAppInformation, which overwrites every field of its own copy, so
        /// the caller's instance is not changed.
        /// </summary>
        public struct pcinfo    //结构体 用于存储程序信息
        {
            public string Install;       //安装项目
            public string Project;        //项目名称
            public string Version;           //版本
            public string Path;             //执行文件路径
            public string fileName;

            public string title;         //标题
            //初始化值
            public void Initialize()
            {
                this.Install = "";
                this.Project = "";
                this.Version = "";
                this.Path = "";
                this.fileName = "";
                this.title = "";
            }
        }
        #endregion

        #region 检测修订版
        /// <summary>
        /// 弹出更新文件.
        /// </summary>
        /// <returns>返回启动情况</returns>
        public string showUpdate()
        {
            string status = "";
            // The updater counts as running if any process has the executable's file name without
            // its extension; in that case nothing is written and "Double Open" is returned.
            Process[] processUpdate = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(update_file));
            if (processUpdate.Length < 1)
            {
                //检测更新文件是否存在电脑中,如果存在，先删文件,产生并直接打开
                if (File.Exists(update_Dir + update_file))
                {
                    // The file on disk is deleted and recreated so the embedded
                    // Update_Software_v1_0 bytes replace whatever copy was there before.
                    File.Delete(update_Dir + update_file);
                    FileStream updateFileStream = new FileStream(update_Dir + update_file, FileMode.Create);
                    updateFileStream.Write(Resources.Update_Software_v1_0, 0, Resources.Update_Software_v1_0.Length);
                    updateFileStream.Close();
                    updateFileStream = null;
                    status = "Success";
                }
                else
                {
                    //检测更新文件是否存在，如果目录不存在则创建目录.
                    if (!Directory.Exists(update_Dir))
                    {
                        // Only this branch creates the folder, because the existing file in the
                        // branch above proves the folder exists.
                        Directory.CreateDirectory(update_Dir);
                    }
                    FileStream updateFileStream = new FileStream(update_Dir + update_file, FileMode.Create);
                    updateFileStream.Write(Resources.Update_Software_v1_0, 0, Resources.Update_Software_v1_0.Length);
                    updateFileStream.Close();
                    updateFileStream = null;
                    status = "Success";
                }
               // Close only releases this process handle; the updater keeps running on its own,
               // and the method returns without waiting for it.
               Process p = Process.Start(update_Dir + update_file);
                p.Close();
            }
            else
            {
               status =  "Double Open";
            }
            return status;
        }
        #endregion

        #region 生产ACC更新文件
        /// <summary>
        /// 创建存储在特定路径中的数据列表
        /// </summary>
        /// <param name="dataList">更新数据列表.还没转化.</param>
        /// <param name="path">数据存储路径.</param>
        public void UpdateCommSettings(List<string> dataList, string path,string odbName)
        {
            //参数声明
            OleDbCommand odbCom;
            byte[] byContent = new byte[0];
            bool isExists = false;

            //处理Upade数据
            string resourceStr = "";
            // Joins entries with the \x03 control character and adds no separator after the last,
            // so ["a","b","c"] becomes "a\x03b\x03c". With an empty list, dataList[-1] throws
            // ArgumentOutOfRangeException.
            for (int i = 0; i < dataList.Count - 1; i++)
            {
                resourceStr += dataList[i] + '\x03';   //连接符号.拼接成一字符串.
            }
            resourceStr += dataList[dataList.Count - 1];
            //转化为二进制数组.
            PromptingToArray(resourceStr, ref byContent);

            //打开数据库
            dbinit(path);

            #region 查找命令.
            odbCom = new OleDbCommand();
            odbCom.Connection = this.cnn;
            odbCom.CommandType = CommandType.Text;
            // Probes for a row with this Name first, so the second command can choose between
            // INSERT and UPDATE; only whether at least one row exists is used.
            odbCom.CommandText = "SELECT * FROM SETTINGS WHERE Name = @odbName;";
            // A null odbName is searched for, and later stored, as the empty string.
            odbCom.Parameters.Add("@odbName", OleDbType.VarWChar).Value = odbName ?? "";
            this.dbReader = odbCom.ExecuteReader();
            isExists = dbReader.Read();
            dbReader.Close();
            odbCom = null;
            #endregion

            #region 数据更新及添加.
            // A fresh command is built so the probe's parameter does not carry over into the
            // write.
            odbCom = new OleDbCommand();
            odbCom.Connection = this.cnn;
            odbCom.CommandType = CommandType.Text;
            if (!isExists)         //记录不存在就直接添加.
            {
                odbCom.CommandText = "INSERT INTO SETTINGS (Name, Content) VALUES (@odbName,@btyContent);";
                odbCom.Parameters.Add("@odbName", OleDbType.VarWChar).Value = odbName ?? "";
                odbCom.Parameters.Add("@btyContent", OleDbType.Binary).Value = byContent;
            }
            else                  //记录存在就修改,,
            {
                // OLE DB binds parameters by position, not by name, so the content parameter is
                // added before the name to match the order of the placeholders in this UPDATE.
                odbCom.CommandText = "UPDATE SETTINGS SET Content = @btyContent WHERE Name = @odbName;";
                odbCom.Parameters.Add("@btyContent", OleDbType.Binary).Value = byContent;
                odbCom.Parameters.Add("@odbName", OleDbType.VarWChar).Value = odbName ?? "";
            }

            odbCom.ExecuteNonQuery();
            odbCom = null;
            #endregion


            //关闭数据库
            dbRelease();
            // The confirmation is shown only after the write and the close both succeed; any
            // database exception escapes before reaching it.
            MessageBox.Show("The settings Write to Update.dat.", "System message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        #region 将字符转为二进制数据
        /// <summary>
        /// Converts the string from UTF-16 to the system default code page and copies the bytes
        /// into data. Characters the code page cannot represent are replaced by that encoding's
        /// fallback.
        /// </summary>
        private void PromptingToArray(string str, ref byte[] data)
        {
            //Unicode字节
            byte[] bigBuff = Encoding.Unicode.GetBytes(str);
            //转为系统默认编码
            byte[] litBuff = Encoding.Convert(Encoding.Unicode, Encoding.Default, bigBuff);
            // data grows only when it is too short. With the empty array UpdateCommSettings
            // passes, a 10-byte result allocates a new 10-byte array. A longer existing array
            // keeps its length, and the bytes after the text stay zero because of the memset
            // below.
            if (data.Length < litBuff.Length)
            {
                data = new byte[litBuff.Length];
            }
            //对缓冲区数据清空.
            memset(ref data, 0, 0, data.Length);
            //转存.
            Array.Copy(litBuff, 0, data, 0, litBuff.Length);
        }
        #endregion

        #region 数据库操作
        //数据库采集命令
        private void dbinit(string fn)
        {
            try
            {
                // The connection opens the Access file at fn through the Jet 4.0 provider and
                // stays open in cnn until dbRelease. An open failure is rethrown to the caller
                // unchanged.
                this.cnn = new OleDbConnection("provider=microsoft.jet.oledb.4.0;data source=" + fn);
                this.cnn.Open();
            }
            catch
            {
                throw;
            }
        }

        //数据库释放
        private void dbRelease()
        {
            // Must follow a successful dbinit, since cnn is null before that call and after this
            // one.
            this.cnn.Close();
            this.cnn = null;
        }
        #endregion


        /// <summary>
        /// Sets indices offset through length-1 to value, so length acts as an end index. It equals
        /// a count here because the only caller passes offset 0.
        /// </summary>
        private void memset(ref byte[] data, byte value, int offset, int length)
        {
            for (int i = offset; i < length; i++)
            {
                data[i] = value;
            }
        }

        #endregion

        //Ftp操作---------------------------------------------------------
        #region ftp
        #region INformation
        private string ByteArrayToStr(Decoder decoder, byte[] bt, int count)
        {
            char[] by = new char[decoder.GetCharCount(bt, 0, count)];
            decoder.GetChars(bt, 0, count, by, 0);
            return new string(by);
        }

        /// <summary>
        /// Mirrors FtpClient.Information: reads the FTP file in 2048-byte blocks into info and
        /// returns an empty string on success or a message on any failure.
        /// </summary>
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
                // One decoder is reused across blocks so multibyte characters split between reads
                // decode correctly.
                Decoder decoder = Encoding.Default.GetDecoder();
                int readCount = ftpStream.Read(buffer, 0, bufferSize);
                while (readCount > 0)
                {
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
                connectStatus = "Are you connected to the internet? plase try again later.";
            }
            return connectStatus;
        }
        #endregion

        //验证情报有效性
        public bool isUpdate()
        {
          
            // Each call starts from a clean state, so values from an earlier check cannot leak
            // into this one.
            ftpListDate.Clear();
            ftpInfomation.Initialize();
            string pcVersion = "0.0.0.0";
            pcProject = "";
            pcPath = "";
            bool isUpdate = false;
            string ftpProject = "CALVERIO";
            // This local named Path hides System.IO.Path for the rest of the method.
            string Path = "C:\\Calverio_Update\\Update.set";   //本地程序信息文件
            List<String> ReturnValue = new List<String>();  //存储返回值


            FtpClient ftp = new FtpClient();

            if (File.Exists(Path))
            {
                // Reads from the section named by ftpProject; missing keys give the defaults
                // passed here.
                pcProject = Config.ContentReader(ftpProject, "ProjectName", "", Path);
                pcVersion = Config.ContentReader(ftpProject, "Version", "0.0.0.0", Path);
                pcPath = Config.ContentReader(ftpProject, "Path", "", Path);
            }


            // Any non-empty status means the FTP read failed, and the method reports no update.
            if (ftp.Information(hostIP, userName, Password, infoPath, ref ReturnValue) != "")
                return isUpdate;

            for (int i = 0; i < ReturnValue.Count; i++)
            {
                string str = ReturnValue[i];

                // Each chunk is split on CRLF and each line on '='; lines whose trimmed key
                // matches no case, blank lines included, are ignored.
                foreach (var a in str.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                {
                    string[] data;
                    data = a.Split('=');
                    switch (data[0].Trim())
                    {
                        case "Version":
                            data[1] = data[1].Trim().Replace('[', ' ');
                            this.ftpInfomation.FinalVersion = data[1].Trim().Replace(']', ' ');
                            break;
                        case "Remove Project":
                            this.ftpInfomation.ProjectName = data[1].Trim();
                            break;
                        case "Install Project":
                            this.ftpInfomation.MSI = data[1].Trim();
                            break;
                        case "Execute App patch":
                            this.ftpInfomation.exePath = data[1].Trim();
                            break;
                        case "Placed Date":
                            this.ftpInfomation.PlacedDate = data[1].Trim();
                            break;
                    }
                }
            }

           

            String ftpVersion = this.ftpInfomation.FinalVersion;
            String[] ftpTemp = ftpVersion.Split('.');
            String[] pcTemp = pcVersion.Split('.');
            // The last part is divided by 10 to the power of its length minus one: "15" gives 1.5
            // and "5" gives 5.
            double ftpD = Double.Parse(ftpTemp[ftpTemp.Length - 1]) / Math.Pow(10, ftpTemp[ftpTemp.Length - 1].Length-1);
            double pcD = Double.Parse(pcTemp[pcTemp.Length - 1]) / Math.Pow(10, pcTemp[pcTemp.Length - 1].Length - 1);
            for (int i = 0; i < 4; i++)     //最后一个值跟随大版本, ex: 18_02_1_5.
            {
                if (Int32.Parse(ftpTemp[i]) != Int32.Parse(pcTemp[i]))
                {
                    if (Int32.Parse(ftpTemp[i]) < Int32.Parse(pcTemp[i]))
                    {
                        isUpdate = false;
                        break;
                    }

                    isUpdate = true;
                    break;
                }
                else if (i == 4 && ftpD != pcD)
                {
                    if (ftpD < pcD)
                    {
                        isUpdate = false;
                    }
                    else
                        isUpdate = true;
                }
            }
            return isUpdate;
        }

        /// <summary>
        /// Records the running application's product name, assembly version and executable path in
        /// an INI file under the updater folder, and returns false if any step throws.
        /// </summary>
        public bool WirteAppInformation(pcinfo info)
        {
            bool status = false;
            // info is a copy, and every field is reset and then set below, so the values the
            // caller passes in have no effect.
            info.Initialize();
            info.fileName = update_Dir + "\\Update.set";
            info.title = "CALVERIO";
            info.Install = "ZAC";
            info.Project = Application.ProductName;
            info.Version = Component_Version();
            info.Path = Application.ExecutablePath;
            try
            {
                if (!Directory.Exists(info.fileName))//如果不存在
                {
                    Directory.CreateDirectory(update_Dir);//创建

                }
                // Each call writes one key, and WritePrivateProfileString creates the file and
                // section when they are absent.
                Config.ContentWrite(info.title, "Install", info.Install, info.fileName);
                Config.ContentWrite(info.title, "ProjectName", info.Project, info.fileName);

                Config.ContentWrite(info.title, "Version", info.Version, info.fileName);
                Config.ContentWrite(info.title, "path", info.Path, info.fileName);
                status = true;
            }
            catch
            {
                status = false;
            }

            return status;
        }

        public string Component_Version()
        {
            AssemblyName name = new AssemblyName(Assembly.LoadFile(Application.ExecutablePath).FullName);
            return name.Version.ToString();
        }

        #region Download action

        /// <summary>
        /// Downloads one FTP file into downloadedData in 1 KB reads, updating message and progress
        /// as it goes. It returns true only when the stream ends normally; a confirmed exit or any
        /// exception leaves it false.
        /// </summary>
        public bool downloadFile(string FTPAddress, string filename, string username, string password, ref Label message, ProgressBar progress, int cvalue)
        {
            bool isOk = false;

            downloadedData = new byte[0];
            try
            {

                /* Create an FTP Request */
                FtpWebRequest ftpRequest = WebRequest.Create(FTPAddress + "/" + filename) as FtpWebRequest;
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Method = WebRequestMethods.Ftp.GetFileSize;
                ftpRequest.Credentials = new NetworkCredential(username, password);
                ftpRequest.UsePassive = true;
                ftpRequest.UseBinary = true;
                ftpRequest.KeepAlive = true;


                  // A separate size request runs first, and its length is used only in the final
                  // status text.
                  FtpWebResponse sizeResponse = ftpRequest.GetResponse() as FtpWebResponse;
                  int len =(int) sizeResponse.ContentLength;
                  sizeResponse.Close();

                #region old
                // A new request object is needed here because each FtpWebRequest can be sent only
                // once.
                ftpRequest = WebRequest.Create(FTPAddress + "/" + filename) as FtpWebRequest;
                /* When in doubt, use these options */
                ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                ftpRequest.Credentials = new NetworkCredential(username, password);
                ftpRequest.UsePassive = true;
                ftpRequest.UseBinary = true;
                ftpRequest.KeepAlive = false;
                /* Establish Return Communication with the FTP Server */
                FtpWebResponse ftpResponse = ftpRequest.GetResponse() as FtpWebResponse;
                /* Get the FTP Server's Response Stream */
                Stream ftpStream = ftpResponse.GetResponseStream();
                /* Open a Memory Stream to Hold the Downloaded File */
                MemoryStream localFileStream = new MemoryStream();

                /* Buffer for the Downloaded Data */
                byte[] byteBuffer = new byte[1024];
                while (true)
                {
                    // ExitUpdate is checked before each read and again after each write. If the
                    // user confirms, the loop breaks with isOk still false, and the partial bytes
                    // still go into downloadedData. If the user cancels, the flag is cleared and
                    // the download continues.
                    if (ExitUpdate)
                    {
                        if (MessageBox.Show("Are you sure to exit ?", "System Message", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            break;
                        }
                        else
                            ExitUpdate = false;

                    }

                    /* Read from the FTP Server's Response Stream */
                    int bytesRead = ftpStream.Read(byteBuffer, 0, byteBuffer.Length);
                    /* Check if the Download has Finished */
                    if (bytesRead == 0)
                    {
                        // The final text adds cvalue to the size from the size request, not to the
                        // bar's value.
                        message.Text = "Please wait transfer... \r\n" + (len + cvalue) + " Kb / " + progress.Maximum + " Kb";
                        Application.DoEvents();

                        isOk = true;
                        break;
                    }

                    /* Stream the Downloaded Data into the Memory Stream */
                    localFileStream.Write(byteBuffer, 0, bytesRead);
                    if (ExitUpdate)
                    {
                        if (MessageBox.Show("Are you sure to exit ?", "System Message", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            break;
                        }
                        else
                            ExitUpdate = false;

                    }
                    /* Update the Progress Bar */
                    if (progress.Value + bytesRead <= progress.Maximum)
                    {
                        progress.Value += bytesRead;
                        message.Text = "Please wait transfer... \r\n" + (progress.Value + cvalue) + " Kb / " + progress.Maximum + " Kb";
                        // DoEvents repaints the label and bar and runs pending UI events; this is
                        // how a click elsewhere can set ExitUpdate in the middle of the loop.
                        Application.DoEvents();
                    }
                }
                /* Convert the Memory Stream to Byte[] Data */
                downloadedData = localFileStream.ToArray();
                /* Resource Cleanup */
                ftpStream.Close();
                localFileStream.Close();
                ftpResponse.Close();
                #endregion
            }
            catch (Exception)
            {
                // Any exception, from the size request through the read loop, is reported only in
                // the label, and the method returns false.
                message.Text = "There was an error connecting to the FTP Server.";

            }
            /* Resource Cleanup */
            username = string.Empty;
            password = string.Empty;

            return isOk;
        }

        /// <summary>
        /// Writes downloadedData to update_Dir plus filename, creating the folder if needed and
        /// replacing any existing file. This includes partial data left by a confirmed exit. With
        /// nothing downloaded, it only sets the message.
        /// </summary>
        public void Save_download_data(ref Label message, string filename)
        {
            /* Ensure there is data to save */
            if (downloadedData != null && downloadedData.Length != 0)
            {

                Application.DoEvents();

                if (!Directory.Exists(update_Dir))//如果不存在     
                {      
                     Directory.CreateDirectory(update_Dir);//创建      
                }      

                /* Create a File Stream to Save the Download Data */
                FileStream saveStream = new FileStream(update_Dir + filename, FileMode.Create);
                /* Write the Downloaded Data to the File Stream */
                saveStream.Write(downloadedData, 0, downloadedData.Length);
                /* Resource Cleanup */
                saveStream.Close();
                saveStream = null;
            }
            else
            {
                message.Text = "No File was Downloaded Yet!";
            }
        }

        /// <summary>
        /// get the Total size of all file in the list
        /// </summary>
        /// <param name="filename"> all file name in the string list</param>
        /// <param name="ftpServerIP"></param>
        /// <param name="ftpUserID"></param>
        /// <param name="ftpPassword"></param>
        /// <returns></returns>
        public  long GetFileSize(string[] filename, string ftpServerIP, string ftpUserID, string ftpPassword)
        {
            // Sums the server-reported sizes with one request per file. A failure shows a message
            // box and returns the total gathered so far, so sizes 100 and 200 followed by an error
            // on the third file give 300.
            long fileSize = 0;
            try
            {
                for (int i = 0; i < filename.Length; i++)
                {
                    FtpWebRequest reqFTP;
                    reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(ftpServerIP + "/" + filename[i]));
                    reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                    reqFTP.UseBinary = true;
                    reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                    FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                    Stream ftpStream = response.GetResponseStream();
                    fileSize += response.ContentLength;
                    ftpStream.Close();
                    response.Close();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return fileSize;

        }
        /// <summary>
        /// Single-file form: returns the server-reported size, or 0 after showing the error in a
        /// message box.
        /// </summary>
        public  long GetFileSize(string filename, string ftpServerIP, string ftpUserID, string ftpPassword)
        {
            long fileSize = 0;
            try
            {
                
                    FtpWebRequest reqFTP;
                    reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(ftpServerIP + "/" + filename));
                    reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                    reqFTP.UseBinary = true;
                    reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                    FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                    Stream ftpStream = response.GetResponseStream();
                    fileSize = response.ContentLength;
                    ftpStream.Close();
                    response.Close();
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return fileSize;

        }
        /// <summary>
        /// Lists the directory first, then sums each entry's size. If the listing fails,
        /// GetFileList returns null, and fileName.Length then throws inside the try, so a second
        /// message box appears and 0 is returned.
        /// </summary>
        public  long GetFileSize(string ftpServerIP, string ftpUserID, string ftpPassword)
        {
            long fileSize = 0;
            string[] fileName = GetFileList(ftpServerIP, ftpUserID, ftpPassword);
            try
            {
                for (int i = 0; i < fileName.Length; i++)
                {
                    FtpWebRequest reqFTP;
                    reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(ftpServerIP + "/" + fileName[i]));
                    reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                    reqFTP.UseBinary = true;
                    reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                    FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                    Stream ftpStream = response.GetResponseStream();
                    fileSize += response.ContentLength;
                    ftpStream.Close();
                    response.Close();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return fileSize;
        }

        /// <summary>
        /// 从FTP服务器上获得文件列表
        /// </summary>
        /// <param name="ftpServerIP">服务器地址</param>
        /// <param name="ftpUserID">用户名</param>
        /// <param name="ftpPassword">密码</param>
        /// <returns>返回文件列表</returns>
        public string[] GetFileList(string ftpServerIP, string ftpUserID, string ftpPassword)
        {
            try
            {
                // Uses ListDirectory, joins the lines with \n, removes the last \n and splits on
                // \n, so names a and b give ["a","b"]. An empty listing makes LastIndexOf return
                // -1, Remove throws, and the catch returns null.
                StringBuilder result = new StringBuilder();
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(ftpServerIP + "/"));
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                WebResponse response = reqFTP.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream());
                string line = reader.ReadLine();
                while (line != null)
                {
                    result.Append(line);
                    result.Append("\n");
                    line = reader.ReadLine();
                }
                // to remove the trailing '\n'
                result.Remove(result.ToString().LastIndexOf('\n'), 1);
                reader.Close();
                response.Close();
                return result.ToString().Split('\n');

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }
        #endregion
        #endregion

        #region 更新程序
        /// <summary>
        /// Runs the same unpack-and-launch sequence as showUpdate, but writes the Update_Software
        /// resource and creates the folder before anything else.
        /// </summary>
        public string RunUpdate()
        {
            //如果不存在
            if (!Directory.Exists(update_Dir))
            {
                //创建
                Directory.CreateDirectory(update_Dir);
            }
            string status = "";
            //如果更新文件没打开,用于界面预览环境判断。
            Process[] processUpdate = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(update_file));
            // As in showUpdate, an updater already running under the same process name stops the
            // method with "Double Open".
            if (processUpdate.Length < 1)
            {
                //检测更新文件是否存在电脑中,如果存在，先删文件,产生并直接打开
                if (File.Exists(update_Dir + update_file))
                {

                    File.Delete(update_Dir + update_file);
                    FileStream updateFileStream = new FileStream(update_Dir + update_file, FileMode.Create);
                    // Deleting and rewriting ensures the embedded Update_Software bytes replace
                    // any earlier copy before launch.
                    updateFileStream.Write(Resources.Update_Software, 0, Resources.Update_Software.Length);
                    updateFileStream.Close();
                    updateFileStream = null;
                    status = "Success";
                }
                else
                {
                    //检测更新文件是否存在，如果不存在，则直接打开.
                    if (!Directory.Exists(update_Dir))
                    {
                        Directory.CreateDirectory(update_Dir);
                    }

                    FileStream updateFileStream = new FileStream(update_Dir + update_file, FileMode.Create);
                    updateFileStream.Write(Resources.Update_Software, 0, Resources.Update_Software.Length);
                    updateFileStream.Close();
                    updateFileStream = null;
                    status = "Success";
                }

                // The handle is released immediately, and the updater runs on its own without this
                // method waiting.
                Process p = Process.Start(update_Dir + update_file);
                p.Close();
            }
            else
            {
                status = "Double Open";
            }
            return status;
        }
        #endregion
    }
}
