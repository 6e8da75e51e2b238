using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Text;


namespace BrivaLor
{
    #region class Control
    public partial class Control
    {
        #region [ BackgroundWorker ]  
        // ----------------------------------------------------
        #region SendApplication
        #region SendAPP_Event
        public delegate void SendAPP_EventHandler(
            int error, int maximum, int progress, bool completed, string message);
        #endregion
        public string SendApplication(string fn)
        {
            string ret = "";
            if (!File.Exists(fn))
            {
                return "File not found!";
            }
            
            if (LoadSELSAVO(fn))
            {                
                MakePackage();
                
                exitDownload = false;
                if (bgwSendApp != null)
                {
                    bgwSendApp = null;
                }
                bgwSendApp = new BackgroundWorker(); 
                bgwSendApp_AddEventHandler();                     
                // 開始 BackgroundWorker 執行
                bgwSendApp.RunWorkerAsync();
            }
            else
            {
                ret = "File format read errors, please confirm!!";
            }
            return ret;
        }

        private void bgwSendApp_AddEventHandler()
        {
            // 設定 BackgroundWorder 工作時被呼叫的 Eventhandler
            bgwSendApp.DoWork += new DoWorkEventHandler(bgwSendApp_DoWork);
            // 設定 BackgroundWorder 工作完成時被呼叫的 Eventhandler
            bgwSendApp.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwSendApp_RunWorkerCompleted);
        }

        private void bgwSendApp_RemoveEventHandler()
        {
            // 移除 BackgroundWorder 工作時被呼叫的 Eventhandler
            bgwSendApp.DoWork -= new DoWorkEventHandler(bgwSendApp_DoWork);
            // 移除 BackgroundWorder 工作完成時被呼叫的 Eventhandler
            bgwSendApp.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bgwSendApp_RunWorkerCompleted);
        }

        private void InvokeSendAppEvent(int error, int maximum, int progress, bool completed, string message)
        {
            try
            {
                SendAPP_Event(error, maximum, progress, completed, message);
            }
            catch { }
        }

        /// <summary> 
        /// BackgroundWorder 工作時被執行的方法  do_file_download
        /// </summary>
        private void bgwSendApp_DoWork(object sender, DoWorkEventArgs e)
        {

            // 傳送的command
            byte[] startLoader = new byte[] { 0x56, 0x45, 0x52, 0x53, 0x49, 0x4F, 0x4E, 0x0D };
            byte[] chip_erase = new byte[] { 0x43, 0x49, 0x50, 0x48, 0x45, 0x52, 0x0D };
            byte[] zace_erase = new byte[] { 0x5A, 0x45, 0x42, 0x45, 0x58, 0x2E, 0x80 };

            // 接收的數據比對
            byte[] ackStr = new byte[] { 0x41, 0x43, 0x4B, 0x0D };  // ACK
            byte[] nakStr = new byte[] { 0x4E, 0x41, 0x4B, 0x0D };  // NAK            
            byte[] zv9kStr = new byte[] { 0x56, 0x5A, 0x39, 0x4B, 0x0D };
            byte[] v106Str = new byte[] { 0x56, 0x31, 0x30, 0x36, 0x0D };

            List<byte[]> List_packet = new List<byte[]>();

            bool zv9k_select = true;

            // 檔案長度
            int file_length = 30000;
            // 封包長度
            UInt32 packet_length = 100;
            // 封包序號
            int packet_id = 0;
            // 封包計數
            int packet_index = 0;

            // Serial Port 錯誤碼
            int err_code = 0;

            int i, j;

            exitDownload = false;
            if (PortOpen(false, false))
            {
                if (err_code == 0)
                {
                    // ------------------------------------------------
                    // Startloader
                    // ------------------------------------------------
                    // RTS of target:H, DTR of target:H
                    hComm.BaudRate = BaudRate;
                    hComm.RtsEnable = true;
                    hComm.DtrEnable = true;
                    Thread.Sleep(5);
                    InvokeSendAppEvent(0, 0, 0, false, "Ready to start send application!!");

                    WritePort(startLoader, 0, startLoader.Length);

                    ReadPort(ref g_cReceBuf, 500, 5, false);
                    if (g_cReceBuf.Length >= 5)
                    {
                        // zv9k
                        if (memcmp(zv9kStr, 0, g_cReceBuf, 0, zv9kStr.Length) == false)
                        {
                            // v106
                            if (memcmp(v106Str, 0, g_cReceBuf, 0, v106Str.Length) == true)
                                zv9k_select = false;
                            else
                                InvokeSendAppEvent(err_code = -4, 0, 0, false, "Device type error !!");
                        }
                    }
                    else
                    {
                        InvokeSendAppEvent(err_code = -3, 0, 0, false, "The device has not responsed!!");
                    }


                    if (err_code == 0)
                    {
                        // 如果是zv9k 在收到ACK後 傳送zace_erase 否則 收到ACK後 一直送chip_erase
                        if (zv9k_select == true)
                        {
                            WritePort(zace_erase, 0, zace_erase.Length);
                        }
                        else
                        {
                            WritePort(chip_erase, 0, chip_erase.Length);
                        }

                        ReadPort(ref g_cReceBuf, 500, 4, false);
                        if (g_cReceBuf.Length >= 4)
                        {
                            if (memcmp(ackStr, 0, g_cReceBuf, 0, ackStr.Length) == false)
                            {
                                InvokeSendAppEvent(err_code = -5, 0, 0, false, "Device not ack !!");
                            }
                        }
                        else
                        {
                            InvokeSendAppEvent(err_code = -3, 0, 0, false, "The device has not responsed!!");
                        }
                    }
                }

                if (err_code == 0)
                {
                    // ------------------------------------------------
                    // Transfer Data
                    // ------------------------------------------------
                    packet_id = 0;
                    packet_index = 0;
                    List_packet.Clear();

                    // 30000 or file length
                    file_length = zv9k_select ? package.Length : 30000;


                    // ------------------------------------------------------
                    // packet count = file length / packet length
                    int packet_count = file_length / (int)packet_length;
                    // remain = file length % packet length
                    int remain = file_length % (int)packet_length;
                    // if remain is zero  remain_value = 0  else remain_value = 1
                    int remain_value = remain == 0 ? 0 : 1;

                    int package_count = packet_count + remain_value;
                    // ------------------------------------------------------


                    // 設定存檔用 packet
                    for (j = 0; j < package_count; j++)
                    {
                        byte[] pac = new byte[packet_length + 3];
                        byte[] crc = new byte[2];

                        UInt16 ccc = 0;
                        Array.Copy(package, packet_index, pac, 0, (int)packet_length);
                        for (i = 0; i < packet_length; i++)
                            ccc += pac[i];

                        crc = BitConverter.GetBytes(ccc);

                        pac[packet_length] = crc[1];
                        pac[packet_length + 1] = crc[0];
                        pac[packet_length + 2] = (byte)packet_id;

                        packet_index += (int)packet_length;
                        packet_id++;

                        List_packet.Add(pac);

                        if (packet_id > 255)
                            packet_id = 0;
                    }


                    // Send Transfer Data

                    for (i = 0; i < List_packet.Count; i++)
                    {
                        if (exitDownload)
                        {
                            break;
                        }
                        WritePort(List_packet[i], 0, List_packet[i].Length);

                        ReadPort(ref g_cReceBuf, 3000, 4, false);
                        if (g_cReceBuf.Length >= 4)
                        {
                            if (memcmp(ackStr, 0, g_cReceBuf, 0, ackStr.Length))
                            {
                                InvokeSendAppEvent(0, List_packet.Count, i + 1, false, "Send package " + (i + 1).ToString() + "/" + List_packet.Count.ToString());
                                continue;
                            }

                            if (memcmp(nakStr, 0, g_cReceBuf, 0, nakStr.Length))
                            {
                                i--;
                                continue;
                            }
                            else
                            {
                                InvokeSendAppEvent(err_code = -2, 0, 0, false, "Received data with error - " + (i + 1).ToString() + " !!");
                                break;
                            }
                        }
                        else
                        {
                            InvokeSendAppEvent(err_code = -3, 0, 0, false, "The device has not responsed - " + (i + 1).ToString() + " !!");
                            break;
                        }
                    }
                }

                if (exitDownload)
                {
                    InvokeSendAppEvent(err_code = -6, 0, 0, true, "Exit send application!!");
                }
                else if (err_code == 0)
                {
                    InvokeSendAppEvent(err_code = 0, 0, 0, true, "Send application completed !!");
                }
            }
            else
            {
                InvokeSendAppEvent(err_code = -1, 0, 0, true, "Port open failed !!");
            }

            PortClose();
        }


        /// <summary> 
        /// BackgroundWorder 工作完成問被執行的方法
        /// </summary>
        private void bgwSendApp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bgwSendApp_RemoveEventHandler();
        }
        #endregion //SendApplication

        #region 與download 有關的程式
        #if !ERASE_CHIP_ONLY

        // ------------------------------------------------
        #region UploadApplication

        #region UploadAPP_Event
        /// <summary>
        /// Event definition for setting download Handler
        /// </summary>
        public delegate void UploadAPP_EventHandler(
            int error, int package_count, bool completed, string message);
        private UploadAPP_EventHandler uploadAPP_Handlers;
        /// <summary>
        /// Event definition for setting download Handler
        /// </summary>
        public event UploadAPP_EventHandler UploadAPP_Event
        {
            add { uploadAPP_Handlers += value; }
            remove { uploadAPP_Handlers -= value; }
        }
        #endregion

        /// <summary>
        /// 上傳ZAC程式
        /// </summary>
        /// <param name="fn">檔名</param>
        /// <param name="pwd">密碼</param>
        public string UploadApplication(string fn, string pwd)
        {
            #region 判斷檔案是否存在

            if (fn.Trim() == "")
            {
                return "Output file path can't be empty!!";
            }

            FileInfo finfo = new FileInfo(fn);
            if (!Directory.Exists(finfo.DirectoryName))
            {
                finfo = null;
                return "File path not found!!";
            }
            finfo = null;
            #endregion

            upload_file = fn;

            memset(ref upload_pwd, 0, 0, upload_pwd.Length);

            if (pwd.Length > 5)
            {
                PromptingToArray(pwd.Substring(0, 5), ref upload_pwd, false);
            }
            else
            {
                PromptingToArray(pwd, ref upload_pwd, false);
            }
            upload_pwd[5] = 0x0D;

            upload_result = false;

            exitDownload = false;
            if (bgwUploadApp != null)
            {
                bgwUploadApp = null;
            }
            bgwUploadApp = new BackgroundWorker();
            bgwUploadApp_AddEventHandler();
            // 開始 BackgroundWorker 執行
            bgwUploadApp.RunWorkerAsync();

            return "";
        }

        private void bgwUploadApp_AddEventHandler()
        {
            // 設定 BackgroundWorder 工作時被呼叫的 Eventhandler
            bgwUploadApp.DoWork += new DoWorkEventHandler(bgwUploadApp_DoWork);
            // 設定 BackgroundWorder 工作完成時被呼叫的 Eventhandler
            bgwUploadApp.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwUploadApp_RunWorkerCompleted);
        }

        private void bgwUploadApp_RemoveEventHandler()
        {
            // 移除 BackgroundWorder 工作時被呼叫的 Eventhandler
            bgwUploadApp.DoWork -= new DoWorkEventHandler(bgwUploadApp_DoWork);
            // 移除 BackgroundWorder 工作完成時被呼叫的 Eventhandler
            bgwUploadApp.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(bgwUploadApp_RunWorkerCompleted);
        }

        private void InvokeUploadAppEvent(int error, int package_count, bool completed, string message)
        {
            try
            {
                uploadAPP_Handlers(error, package_count, completed, message);
            }
            catch { }
        }

        private byte[] AgxTranPackage(int index)
        {
            string s = "AGXTRAN#" + index.ToString() + "\r";
            byte[] ret = new byte[0];
            PromptingToArray(s, ref ret, true);
            return ret;
        }

        /// <summary>
        /// 上傳ZAC application
        /// </summary>
        private void bgwUploadApp_DoWork(object sender, DoWorkEventArgs e)
        {
            // command to upload format data
            byte[] upl_cmd = new byte[] {
                0x41, 0x53, 0x4B, 0x50, 0x41, 0x53, 0x53, 0x57, 
                0x4F, 0x52, 0x44, 0x0D 
            };

            byte[] start_command = new byte[] { 0x56, 0x45, 0x52, 0x53, 0x49, 0x4F, 0x4E, 0x0D };
            byte[] msg_Ver_ACK = new byte[] { 0x56, 0x65, 0x72, 0x41, 0x43, 0x4B, 0x0D }; // "VerACK\r"
            byte[] msg_command = new byte[] { 0x41, 0x47, 0x58, 0x55, 0x50, 0x23, 0x0D };
            byte[] v8000 = new byte[] { 0x76, 0x38, 0x30, 0x30, 0x30, 0x0D };
            byte[] v106 = new byte[] { 0x56, 0x31, 0x30, 0x36, 0x0D };
            byte[] zv9k = new byte[] { 0x56, 0x5A, 0x39, 0x4B, 0x0D };
            byte[] msg_over = new byte[] { 0x4F, 0x56, 0x45, 0x52, 0x0D };

            int err_code = 0;
            int package_count = 0;

            exitDownload = false;
            agx.Clear();
            if (PortOpen(false, false))
            {
                if (err_code == 0)
                {
                    // --------------------------------------------
                    // Start loader
                    // --------------------------------------------
                    hComm.BaudRate = BaudRate;
                    hComm.RtsEnable = true;
                    hComm.DtrEnable = true;
                    Thread.Sleep(5);
                    InvokeUploadAppEvent(0, 0, false, "Ready to start upload application!!");

                    WritePort(start_command, 0, start_command.Length);
                    ReadPort(ref g_cReceBuf, 500, 5, false);
                    if (g_cReceBuf.Length >= 5)
                    {
                        if (memcmp(zv9k, 0, g_cReceBuf, 0, zv9k.Length) == false)
                        {
                            if (memcmp(v106, 0, g_cReceBuf, 0, v106.Length) == false)
                                InvokeUploadAppEvent(err_code = -2, 0, false, "Upload application error !!");
                        }
                    }
                    else
                    {
                        InvokeUploadAppEvent(err_code = -3, 0, false, "The device has not responsed!!");
                    }


                    if (err_code == 0)
                    {
                        WritePort(msg_command, 0, msg_command.Length);
                        ReadPort(ref g_cReceBuf, 1000, 12, false);
                        if (g_cReceBuf.Length >= 12)
                        {
                            if (memcmp(upl_cmd, 0, g_cReceBuf, 0, upl_cmd.Length) == true)
                            {
                                Thread.Sleep(100);
                                WritePort(upload_pwd, 0, upload_pwd.Length);

                                    ReadPort(ref g_cReceBuf, 3000);
                                    if (g_cReceBuf.Length >= 6)
                                    {
                                        if (memcmp(v8000, 0, g_cReceBuf, 0, v8000.Length) == false)
                                        {
                                            InvokeUploadAppEvent(err_code = -7, 0, false, "Password verification failed!!");
                                        }
                                    }
                                    else
                                    {
                                        InvokeUploadAppEvent(err_code = -7, 0, false, "Password verification failed!!");
                                    }
                            }
                            else
                            {
                                InvokeUploadAppEvent(err_code = -7, 0, false, "Password verification failed!!");
                            }
                        }
                        else
                        {
                            InvokeUploadAppEvent(err_code = -3, 0, false, "The device has not responsed!!");
                        }
                    }
                }

                if (err_code == 0)
                {
                    // --------------------------------------------
                    // upload
                    // --------------------------------------------
                    package_count = 0;
                    // 開始傳送AGXUPLOAD
                    WritePort(msg_Ver_ACK, 0, msg_Ver_ACK.Length);
                    do
                    {
                        if (exitDownload) { err_code = -1; break; }

                        ReadPort(ref g_cReceBuf, 3000);

                        // 確定收到的是否為data，如是則將收到的data存到一個list中
                        if (g_cReceBuf.Length == 103)
                        {
                            byte[] packet = new byte[g_cReceBuf.Length];
                            Array.Copy(g_cReceBuf, 0, packet, 0, packet.Length);

                            // 下一個封包 agxtran
                            agx.Add(packet);
                            InvokeUploadAppEvent(0, (package_count + 1), false, "Upload package " + (package_count + 1).ToString());
                            byte[] send_command = new byte[0];
                            send_command = AgxTranPackage(package_count);
                            WritePort(send_command, 0, send_command.Length);
                            package_count++;
                        }
                        // over
                        else if (g_cReceBuf.Length == 5 && memcmp(msg_over, 0, g_cReceBuf, 0, msg_over.Length) == true)
                        {
                            break;
                        }
                        else
                        {
                            InvokeUploadAppEvent(err_code = -3, 0, false, "upload application error !!");
                        }
                    } while (err_code == 0);
                }

                if (exitDownload)
                {
                    InvokeUploadAppEvent(err_code = -6, 0, true, "Exit upload application!!");
                }
                else if (err_code == 0)
                {
                    upload_result = true;
                }
            }
            else
            {
                InvokeUploadAppEvent(err_code = -1, 0, true, "Port open failed !!");
            }
            PortClose();
        }


        /// <summary>
        /// 執行結束將收到的封包存檔
        /// </summary>
        private void bgwUploadApp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (upload_result)
            {
                if (agx.Count >= 300)
                {
                    byte[] store_array = new byte[agx.Count * 100];

                    memset(ref store_array, 0, 0, store_array.Length);
                    for (int index = 0; index < agx.Count; index++)
                    {
                        Array.Copy(agx[index], 0, store_array, (100 * index), 100);
                    }

                    SaveUploadPackage_ToFile(upload_file, store_array);
                    InvokeUploadAppEvent(0, 0, true, "Upload application completed !!");
                    agx.Clear();
                }
                else
                {
                    InvokeUploadAppEvent(-8, 0, false, "Insufficient number of packets received!");
                }
            }
            bgwUploadApp_RemoveEventHandler();
        }
        #endregion
#endif
        // ------------------------------------------------

        #endregion


        #endregion
    }
    #endregion
}
