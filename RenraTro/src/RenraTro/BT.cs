/*
 * Connects to a Bluetooth device over the serial port profile and finds the virtual COM port
 * Windows gave it, by querying WMI Win32_SerialPort entries whose PNPDeviceID contains the device
 * MAC. Connect first tries the port saved for that MAC in a record file and falls back to a WMI
 * search; in mode 2 it removes the pairing, pairs again with the PIN, enables the serial service
 * and then searches. Progress text goes out through the Message event, and the static Error_exit
 * flag is polled between steps so a long wait can be abandoned. On success the port name is kept
 * in the static deviceCom and written back to the record file through Config, and PortOpen opens
 * ports on the shared spCom.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.IO;
using System.IO.Ports;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

using RenraTro;
using static RenraTro.ZAC;
using AutoUpdate;

namespace RenraTro
{
    class BT
    {       
        /// <summary>
        /// Last result of Connect, 0 on success and -1 on failure; each return path also stores it
        /// here.
        /// </summary>
        int reslut = -1;
        /// <summary>
        /// Static, so every instance and the bt_ComPort property share one value; Connect
        /// overwrites it with the port read from the record file.
        /// </summary>
        static public string Comport;
        /// <summary>
        /// The one serial port that PortOpen reconfigures and opens; BTport can swap in another
        /// instance.
        /// </summary>
        SerialPort spCom = new SerialPort();

        /// <summary>
        /// Result of the latest PortOpen attempt, returned by it.
        /// </summary>
        bool IsOpen = false;
        /// <summary>
        /// Static abort flag; Connect and both searchComport overloads check it between steps and
        /// return early with what they have when it is set, for example through jump_Exit.
        /// </summary>
        public static bool Error_exit = false;
        /// <summary>
        /// Set true only when Connect ends with at least one COM port, and false on its failure
        /// paths.
        /// </summary>
        public bool BT_Dongle = false;
        /// <summary>
        /// Connect sets this false when pairing fails or no port is found.
        /// </summary>
        public bool deviceComplete = false;
        /// <summary>
        /// Port name chosen by the last successful Connect: the first entry of the found list.
        /// </summary>
        public static string deviceCom = null;

        public delegate void btMessage(string message);

        public SerialPort BTport {
            set { spCom = value; }
            get { return spCom; }
        }

        public string bt_ComPort
        {
            set { Comport = value; }
            get { return Comport; }
        }

        public bool jump_Exit
        {
            set { Error_exit = value; }
            get { return Error_exit; }
        }

        public event btMessage Message;

        /// <summary>
        /// Invokes Message with no null check, so a handler must be subscribed before Connect or
        /// searchComport runs.
        /// </summary>
        public void onMesssage(string message)
        {
            Message(message);
        }


        /// <summary> 
        /// Connect the device via SPP
        /// </summary>  
        /// <param name="deviceMAC">BT MAC</param>
        /// <returns>0 on success, -1 on failure</returns> 
        public int Connect(int mode,string deviceMAC ,string devicePIN)
        {
            // BT recoder record.log
            string recordPath= @"C:\RecordMacCOM.log";
            
            // 60 s in milliseconds, used for the authentication wait and for each port search, so
            // a mode 2 run can wait about two minutes in total.
            int recTimeOut = 60 * 1000;
            // Service class GUID for the serial port profile, enabled after pairing so the device
            // gets a COM port.
            Guid serialPortService = BluetoothService.SerialPort;
            List<string> comportL = new List<string>();
            // Set when the quick path (paired device plus usable saved port) did not produce a
            // port, so the mode-dependent pairing path must run.
            bool STEP = false;
            // Collects MAC, COM and PIN for the record file once a port is found.
            Rec_MAC_COM recorderTemp = new Rec_MAC_COM();

            BluetoothDeviceInfo devinfo = new BluetoothDeviceInfo(BluetoothAddress.Parse(deviceMAC));       
           
            // Without a usable radio nothing else can work, so it reports and returns -1 at once.
            if (!BluetoothRadio.IsSupported)
            {
                onMesssage(frmMain.Message[62]);
                return reslut = -1;
            }
       
            // Only a device that is already paired takes the quick path; any other device goes
            // straight to the pairing path.
            if (devinfo.Authenticated)
            {
                onMesssage(frmMain.Message[68]);
                // Placeholder equal to the default given to ContentReader, so both "COM" and an
                // empty value below mean no saved port.
                Comport = "COM";

                if(File.Exists(recordPath)==true)
                {
                    // Reads the COM key from the section named by the MAC in the record file,
                    // falling back to "COM".
                    Comport=Config.ContentReader(deviceMAC,"COM", "COM",recordPath).Trim();
                   try
                   {
                       switch(Comport)
                       {
                           // No saved port: search WMI for one, and fall through to pairing only
                           // if the search comes back empty.
                           case "COM":
                           case "":
                               comportL = searchComport(deviceMAC, recTimeOut);
                               // A non-empty list leaves the switch with STEP still false, so the
                               // found ports are used as they are.
                               if( comportL.Count>0)
                               {
                                   break;
                               }
                               else
                               {
                                   STEP=true;
                               }
                               break;
                           default:
                               // A saved port such as COM5 is tried first at 115200 baud, 8 data
                               // bits, no parity, one stop bit, with RTS and DTR off.
                               onMesssage(" Open last BT com : [" + Comport + "]");
                               if (PortOpen(Comport, 115200, Parity.None, 8, StopBits.One, false, false) == false)
                               {
                                       // The saved port no longer opens, so a fresh WMI search is
                                       // done; only an empty result leads to pairing.
                                       onMesssage("  Open last BT com  : [" + Comport + "] fail");
                                       comportL = searchComport(deviceMAC, recTimeOut);
                                        if (comportL.Count <= 0)
                                        {
                                            STEP = true;
                                        }
                               }
                               else
                               {
                                   // The saved port opened, so it is used without any WMI search
                                   // and stays open in spCom.
                                   comportL.Add(Comport);
                                   STEP=false;
                               }
                               break;
                       }
                   }
                   catch
                   {
                       // Any exception while reading the record file, opening the port or
                       // searching sends control to the pairing path.
                       STEP = true;
                   }
                  
                }
                else
                {
                   // No record file yet, so there is no saved port to try.
                   STEP=true;
                }
      

            }
            else
            {
                STEP=true;
            }

            if (STEP)
            {
                // Mode 1 skips pairing, so an empty list stays empty and Connect fails below; mode
                // 2 pairs again; other modes do nothing.
                switch (mode) 
                { 
                    case 1:
                      break;
                    
                    case 2:
                      onMesssage(frmMain.Message[65]);

                      // Drops any existing pairing first, so PairRequest starts from an unpaired
                      // state.
                      BluetoothSecurity.RemoveDevice(BluetoothAddress.Parse(deviceMAC));
                      // Each blocking Bluetooth step is followed by an abort check, so Error_exit
                      // takes effect between steps.
                      if (Error_exit)
                      {
                          return reslut = -1;
                      }

                      onMesssage(frmMain.Message[66]);

                      // Pairs using the caller's PIN; a false return ends Connect with -1 and both
                      // flags cleared.
                      if (BluetoothSecurity.PairRequest(BluetoothAddress.Parse(deviceMAC), devicePIN))
                      {
                          if (Error_exit)
                          {
                              return reslut = -1;
                          }
                          onMesssage(frmMain.Message[67]);
                          // Turning on the serial port service is what gives the device a virtual
                          // COM port to find afterwards.
                          devinfo.SetServiceState(serialPortService, true);

                          if (Error_exit)
                          {
                              return reslut = -1;
                          }
                          onMesssage(frmMain.Message[75]);

                          // Polls a separate device info object for the authenticated state, up to
                          // recTimeOut.
                          BluetoothDeviceInfo devBTcheck = new BluetoothDeviceInfo(BluetoothAddress.Parse(deviceMAC));
                          Stopwatch Stopwatchbt = new Stopwatch();
                          Stopwatchbt.Start();
                          // Spins with no delay, reporting whole elapsed seconds (12345 ms shows
                          // as 12) until the device is authenticated, 60 s pass or Error_exit is
                          // set.
                          while (!devBTcheck.Authenticated && Stopwatchbt.ElapsedMilliseconds < recTimeOut)
                          {
                              onMesssage(frmMain.Message[68]+ (Stopwatchbt.ElapsedMilliseconds / 1000).ToString());
                              if (Error_exit)
                              {
                                  return reslut = -1;
                              }
                          }
                          // The port search runs even if authentication did not finish in time; an
                          // empty result then fails below.
                          comportL = searchComport(deviceMAC, recTimeOut);
                          Stopwatchbt.Stop();
                      }
                      else
                      {
                          onMesssage(frmMain.Message[77]);
                          deviceComplete = false;
                          BT_Dongle = false;
                          return reslut = -1;
                      }
                      break;
                    default:
                       break; 

                }
            }
            
            
            // Success needs at least one port from the saved-port, search or pairing path.
            if (comportL.Count() >= 1)
            {
                // BT dongle has more one Direct COM--default.first selected--the 1st COM  in searchComport list
                deviceCom = comportL[0];
               BT_Dongle = true;
               onMesssage(frmMain.Message[69] + "[ " + deviceCom + " ]" );
               reslut = 0;
               // The chosen port is saved under the MAC so the next Connect can open it directly
               // without searching.
               recorderTemp.MAC = deviceMAC;
               recorderTemp.COM = deviceCom;
               recorderTemp.PIN = devicePIN;
               Recordmac(recorderTemp, recordPath);
               comportL.Add(Comport);                
            }
            else
            {
                // No port from any path: clear the flags and report failure.
                deviceComplete = false;
                onMesssage(frmMain.Message[70] );
                BT_Dongle = false;
                reslut = -1;
            }

            return reslut;
        }

        /// <summary> 
        /// Information about a BT device
        /// </summary>  
        public struct Bt_info
        {
            /// <summary>
            /// Plain fields: new Bt_info() leaves the strings null until Initize or
            /// GetDevicInformtion sets them.
            /// </summary>
            public string Name;
            public string Addess;
            public string LastUsed;
            public string LastSeen;
            public bool isPair;

            /// <summary>
            /// Resets every string to empty and isPair to false.
            /// </summary>
            public void Initize()
            {
                Name = "";
                Addess = "";
                LastUsed = "";
                LastSeen = "";
                isPair = false;
            }
        }
       

        /// <summary> 
        /// Use bluetoothAPI
        /// </summary>  
        /// <param name="deviceMAC">bt mac</param>
        /// <returns>device info</returns> 
        public static Bt_info GetDevicInformtion(string deviceMAC)
        {            
            // Copies name, address, paired state and the last seen and last used times, formatted
            // with ToString, from the library's device record.
            Bt_info bt_info = new Bt_info();
            BluetoothDeviceInfo devinfo = new BluetoothDeviceInfo(BluetoothAddress.Parse(deviceMAC));

            bt_info.Name = devinfo.DeviceName;
            bt_info.Addess = devinfo.DeviceAddress.ToString();     
            bt_info.isPair =devinfo.Authenticated;
            bt_info.LastSeen = devinfo.LastSeen.ToString();
            bt_info.LastUsed = devinfo.LastUsed.ToString();

            return bt_info;
        }
        /// <summary> 
        /// Use bluetoothAPI
        /// </summary>  
        /// <returns>mac</returns> 
        public static string GetDevicInformtion()
        {
            // Returns the local adapter address, or an empty string when there is no Bluetooth
            // radio.
            string mac = "";
            if (BluetoothRadio.IsSupported)
            {
                mac = BluetoothRadio.PrimaryRadio.LocalAddress.ToString();
            }
            return mac;
        }


        /// <summary> 
        /// search the COM and return the COMs
        /// </summary>  
        /// <param name="Mac">BT mac</param>
        /// <param name="recTimeOut">search time</param>
        /// <returns>the COMs found</returns> 
       
        public List<string> searchComport(string Mac, Stopwatch stopwatch, int recTimeOut)
        {
            // Runs the WMI query again and again until a pass finds a matching port or recTimeOut
            // passes, and returns an empty list on timeout.
            List<string> comport = new List<string>();
            comport.Clear();

            // The caller's stopwatch is reset and restarted here and stopped on return, so any
            // time it held before is lost.
            Stopwatch Stopwatchbt = stopwatch;
            SelectQuery foundCOMport = new SelectQuery("Win32_SerialPort");
            ManagementObjectSearcher macCOM = new ManagementObjectSearcher(foundCOMport);

            Stopwatchbt.Reset();
            Stopwatchbt.Start();
            while (Stopwatchbt.ElapsedMilliseconds < recTimeOut)
            {
                onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString());
                // Each call to Get runs the Win32_SerialPort query anew, so ports created during
                // the wait are picked up on a later pass.
                foreach (ManagementObject MACCOM in macCOM.Get())
                {
                    onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString());
                    // Add the Device ID to the list  
                    string foundCOM = MACCOM.GetPropertyValue("DeviceID").ToString();
                    string foundMAC = MACCOM.GetPropertyValue("PNPDeviceID").ToString();
                    // Plain substring test on the upper-cased MAC, so Mac must be written as it
                    // appears inside PNPDeviceID; every matching port in a pass is added.
                    if (foundMAC.IndexOf(Mac.ToUpper()) > -1)
                    {
                        comport.Add(foundCOM);
                    }
                    onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString());
                }
                onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString());
                // This overload checks the abort flag only after a whole enumeration.
                if (Error_exit)
                {
                    return comport;
                }

                // Stops after the first pass that finds any port; otherwise the next pass starts
                // at once.
                if (comport.Count > 0)
                {
                    break;
                }
                onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString());
            }
            Stopwatchbt.Stop();
            return comport;
        }
        // do not thing for stopwath
        public List<string> searchComport(string Mac,  int recTimeOut)
        {
            // Same search as the overload above, but with its own stopwatch and an abort check
            // before, during and after each enumeration.
            List<string> comport = new List<string>();
            comport.Clear();

            Stopwatch Stopwatchbt = new Stopwatch(); 
            SelectQuery foundCOMport = new SelectQuery("Win32_SerialPort");
            ManagementObjectSearcher macCOM = new ManagementObjectSearcher(foundCOMport);

            Stopwatchbt.Reset();
            Stopwatchbt.Start();
            while (Stopwatchbt.ElapsedMilliseconds < recTimeOut)
            {
                onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString()+" s");
                // When aborted, returns whatever has been found so far, which may be empty.
                if (Error_exit)
                {
                    return comport;
                }
                foreach (ManagementObject MACCOM in macCOM.Get())
                {
                    if (Error_exit)
                    {
                        return comport;
                    }
                    onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString()+" s");
                    // Add the Device ID to the list  
                    string foundCOM = MACCOM.GetPropertyValue("DeviceID").ToString();
                    string foundMAC = MACCOM.GetPropertyValue("PNPDeviceID").ToString();
                    if (foundMAC.IndexOf(Mac.ToUpper()) > -1)
                    {
                        comport.Add(foundCOM);
                    }
                    onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString()+" s");
                    if (Error_exit)
                    {
                        return comport;
                    }
                }
                onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString()+" s");
                if (Error_exit)
                {
                    return comport;
                }

                // A pass with at least one match ends the loop; a timeout returns the empty list.
                if (comport.Count > 0)
                {
                    break;
                }
                onMesssage(frmMain.Message[68] + (Stopwatchbt.ElapsedMilliseconds / 1000).ToString()+" s");
            }
            Stopwatchbt.Stop();
            return comport;
     
        }


        /// <summary> 
        /// Open the serial port
        /// </summary>  
        /// <param name="Port"></param> 
        /// <param name="BaudRate"></param> 
        /// <param name="Parity"></param> 
        /// <param name="DataBits"></param> 
        /// <param name="StopBits"></param> 
        /// <param name="RtsEnable"></param>        
        /// <param name="DtrEnable"></param>         
        /// <returns>bool</returns> 
        public bool PortOpen(string Port, int BaudRate, Parity Parity, int DataBits, StopBits StopBits, bool RtsEnable, bool DtrEnable)
        {  
            
            // Closes the port first, because SerialPort refuses a new PortName while it is open.
            if (spCom.IsOpen)
            {
                spCom.Close();
            }
            
            try
            {
                // A failure while applying settings only sets IsOpen false; Open is still tried
                // below with whatever settings were taken.
                spCom.PortName = Port;
                spCom.BaudRate = BaudRate;
                spCom.Parity = Parity;
                spCom.DataBits = DataBits;
                spCom.StopBits = StopBits;
                spCom.RtsEnable = RtsEnable;
                spCom.DtrEnable = DtrEnable;

                // No flow control, and a threshold of 1 so the DataReceived event can fire on
                // every byte.
                spCom.Handshake = Handshake.None;
                spCom.ReceivedBytesThreshold = 1;

            }
            catch
            {
                IsOpen = false;

            }

            try
            {
                // Any failure in Open, such as a port in use or missing, is caught and gives false
                // instead of throwing.
                if (spCom != null)
                {
                    spCom.Open();                
                    IsOpen = true;
                    Thread.Sleep(1);
                }
            }
            catch
            {
                IsOpen = false;
            }
            return IsOpen;
        }

        private void LastBTCOMCheck(string COMPortName,bool checkOK)
        {
            // Writes only when the log does not exist yet, so the first result stays and later
            // calls change nothing.
            string recordPath = @"C:\LastBTCOMCheck.log";

            if (!File.Exists(recordPath))
            {
                File.Create(recordPath).Close();
                StreamWriter streamWriter = new StreamWriter(recordPath);                
                // The file gets two lines: the port name, then True or False.
                streamWriter.WriteLine(COMPortName);
                streamWriter.WriteLine(checkOK.ToString());                
                streamWriter.Close();
                streamWriter = null;
            }


        }


        /// <summary>Record MAC, COM and PIN to the file
        /// </summary>  
        /// <param name="RMC">MAC, COM and PIN of the device</param> 
        /// <param name="filepath"></param>        
        private void Recordmac(Rec_MAC_COM RMC, string filepath)
        {
            // Writes three keys under a section named by the MAC, so one file holds a record per
            // device and the MAC is also stored as a value.
            Config.ContentWrite(RMC.MAC, "MAC", RMC.MAC, filepath);
            Config.ContentWrite(RMC.MAC, "COM", RMC.COM, filepath);
            Config.ContentWrite(RMC.MAC, "PIN", RMC.PIN, filepath);
        }

    }
}
