// Stand-in for the members of 32feet.NET v3 (assembly InTheHand.Net.Personal) that RenraTro calls. NuGet serves
// no 32feet.NET v3, and this machine has no Bluetooth radio: BluetoothRadio.IsSupported is false and PrimaryRadio
// null, a device is never paired, and the pairing and service calls fail (return false). Addresses parse and print
// as the real ones do (12 hex digits).
using System;
using System.Globalization;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        private long address;

        private BluetoothAddress(long address)
        {
            this.address = address;
        }

        /// <summary>
        /// Takes 12 hex digits, bare or with ':' or '-' between the bytes; anything else throws FormatException.
        /// </summary>
        public static BluetoothAddress Parse(string bluetoothString)
        {
            string hex = bluetoothString.Replace(":", "").Replace("-", "").Trim();
            long value;
            if (hex.Length != 12 || !long.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                throw new FormatException("bluetoothString is not a valid Bluetooth address.");
            return new BluetoothAddress(value);
        }

        public override string ToString()
        {
            return address.ToString("X12");
        }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        private BluetoothAddress address;

        public BluetoothDeviceInfo(BluetoothAddress address)
        {
            this.address = address;
        }

        public BluetoothAddress DeviceAddress
        {
            get { return address; }
        }

        /// <summary>No radio: the name is unknown and the address stands for it, as 32feet does.</summary>
        public string DeviceName
        {
            get { return address.ToString(); }
        }

        public bool Authenticated
        {
            get { return false; }
        }

        public DateTime LastSeen
        {
            get { return DateTime.MinValue; }
        }

        public DateTime LastUsed
        {
            get { return DateTime.MinValue; }
        }

        public void Refresh()
        {
        }

        /// <summary>No radio: no service can be turned on or off.</summary>
        public bool SetServiceState(Guid service, bool state)
        {
            return false;
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    using InTheHand.Net.Sockets;

    public enum RadioMode
    {
        PowerOff,
        Connectable,
        Discoverable
    }

    public class BluetoothRadio
    {
        private BluetoothRadio()
        {
        }

        /// <summary>No Bluetooth stack on this machine.</summary>
        public static bool IsSupported
        {
            get { return false; }
        }

        public static BluetoothRadio PrimaryRadio
        {
            get { return null; }
        }

        public RadioMode Mode
        {
            get { return RadioMode.PowerOff; }
            set { }
        }

        public BluetoothAddress LocalAddress
        {
            get { return null; }
        }
    }

    public static class BluetoothService
    {
        /// <summary>The Serial Port Profile service class.</summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    /// <summary>Without a radio nothing pairs, and there is no pairing to remove.</summary>
    public static class BluetoothSecurity
    {
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            return false;
        }

        public static bool RemoveDevice(BluetoothAddress device)
        {
            return false;
        }

        public static bool SetPin(BluetoothAddress device, string pin)
        {
            return false;
        }

        public static bool RevokePin(BluetoothAddress device)
        {
            return false;
        }
    }

    public class BluetoothWin32AuthenticationEventArgs : EventArgs
    {
        private BluetoothDeviceInfo device;

        public BluetoothWin32AuthenticationEventArgs(BluetoothDeviceInfo device)
        {
            this.device = device;
        }

        public BluetoothDeviceInfo Device
        {
            get { return device; }
        }
    }

    public class BluetoothWin32RadioInRangeEventArgs : EventArgs
    {
        private BluetoothDeviceInfo device;

        public BluetoothWin32RadioInRangeEventArgs(BluetoothDeviceInfo device)
        {
            this.device = device;
        }

        public BluetoothDeviceInfo Device
        {
            get { return device; }
        }
    }

    /// <summary>Holds the handler for PIN requests; with no radio none arrive.</summary>
    public class BluetoothWin32Authentication : IDisposable
    {
        private EventHandler<BluetoothWin32AuthenticationEventArgs> handler;

        public BluetoothWin32Authentication(EventHandler<BluetoothWin32AuthenticationEventArgs> handler)
        {
            this.handler = handler;
        }

        public void Dispose()
        {
            handler = null;
        }
    }

    /// <summary>One instance per process; with no radio no device comes in range.</summary>
    public class BluetoothWin32Events
    {
        private static BluetoothWin32Events instance;

        public event EventHandler<BluetoothWin32RadioInRangeEventArgs> InRange;

        public static BluetoothWin32Events GetInstance()
        {
            if (instance == null)
                instance = new BluetoothWin32Events();
            return instance;
        }
    }
}

namespace InTheHand.Net.Bluetooth.AttributeIds
{
    /// <summary>frmMain imports this namespace and uses nothing from it; the class only makes it exist.</summary>
    public static class UniversalAttributeId
    {
    }
}
