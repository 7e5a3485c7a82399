// Stand-in for OpenNETCF.Net.NetworkInformation: the members frmWifi calls. The interfaces are
// the machine's own network interfaces and the recorder's wireless adapter (RWLPSDIO1), which
// stands in for the device: it keeps the preferred networks it is given for the process, and has
// no radio, so no access point is ever found or joined.
using System.Collections;
using System.Collections.Generic;

namespace OpenNETCF.Net.NetworkInformation
{
    /// <summary>
    /// Imitates the OpenNETCF network-information classes with no radio behind them.
    /// NearbyAccessPoints is always an empty collection, AssociatedAccessPoint is always null,
    /// ConnectToPreferredNetwork always returns false, and Refresh and Bind do nothing.
    /// AddPreferredNetwork and RemovePreferredNetwork only update a list held in this process, and
    /// GetAllNetworkInterfaces adds one shared wireless adapter, RWLPSDIO1, to the machine's own
    /// adapters. The real library works with the device's wireless hardware.
    /// </summary>
    public enum AuthenticationMode { Open, Shared, WPA, WPAPSK, WPA2, WPA2PSK }
    public enum WEPStatus { WEPEnabled, WEPDisabled, TKIPEnabled, AESEnabled }

    public interface INetworkInterface
    {
        string Description { get; }
        System.Net.NetworkInformation.OperationalStatus InterfaceOperationalStatus { get; }
        void Bind();
    }

    public class SignalStrength
    {
        public int Decibels;
    }

    public interface IAccessPoint
    {
        string Name { get; }
        SignalStrength SignalStrength { get; }
    }

    public class NetworkInterface : INetworkInterface
    {
        readonly string Name;
        readonly System.Net.NetworkInformation.NetworkInterface Adapter;

        protected NetworkInterface(string Description, System.Net.NetworkInformation.NetworkInterface A)
        {
            Name = Description;
            Adapter = A;
        }

        public string Description { get { return Name; } }

        public System.Net.NetworkInformation.OperationalStatus InterfaceOperationalStatus
        {
            get { return Adapter != null ? Adapter.OperationalStatus : System.Net.NetworkInformation.OperationalStatus.Up; }
        }

        /// <summary>Rebinds the adapter's protocols; the machine's adapters are already bound.</summary>
        public void Bind()
        {
        }

        public static INetworkInterface[] GetAllNetworkInterfaces()
        {
            List<INetworkInterface> All = new List<INetworkInterface>();
            foreach (System.Net.NetworkInformation.NetworkInterface A in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                All.Add(new NetworkInterface(A.Description, A));
            All.Add(WirelessZeroConfigNetworkInterface.Recorder);
            return All.ToArray();
        }
    }

    public class AccessPointCollection : IEnumerable<IAccessPoint>
    {
        readonly List<IAccessPoint> Items = new List<IAccessPoint>();
        public WirelessZeroConfigNetworkInterface AssociatedAdapter;

        public IEnumerator<IAccessPoint> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class WirelessZeroConfigNetworkInterface : NetworkInterface
    {
        internal static readonly WirelessZeroConfigNetworkInterface Recorder = new WirelessZeroConfigNetworkInterface("RWLPSDIO1");
        readonly List<string> Preferred = new List<string>();

        protected WirelessZeroConfigNetworkInterface(string Description)
            : base(Description, null)
        {
        }

        public AccessPointCollection NearbyAccessPoints
        {
            get { return new AccessPointCollection { AssociatedAdapter = this }; }
        }

        public string AssociatedAccessPoint { get { return null; } }

        public void Refresh() { }

        public bool ConnectToPreferredNetwork(string SSID) { return false; }

        public bool RemovePreferredNetwork(string SSID)
        {
            return Preferred.Remove(SSID);
        }

        public bool AddPreferredNetwork(string SSID, bool InfrastructureMode, string NetworkKey, ushort KeyIndex,
            AuthenticationMode Authentication, WEPStatus Encryption, object EapParameters)
        {
            Preferred.Remove(SSID);
            Preferred.Add(SSID);
            System.Console.WriteLine("Wi-Fi stand-in: preferred network " + SSID + " saved (" + Authentication + ", " + Encryption + ")");
            return true;
        }
    }
}
