// Stand-in for OpenNETCF.Net.NetworkInformation: the members frmWifi calls. The interfaces are
// the machine's own network interfaces; there is no Wireless Zero Config service here, so no
// interface is wireless and no access point is ever found.
using System.Collections;
using System.Collections.Generic;

namespace OpenNETCF.Net.NetworkInformation
{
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
        readonly System.Net.NetworkInformation.NetworkInterface Adapter;

        protected NetworkInterface(System.Net.NetworkInformation.NetworkInterface A)
        {
            Adapter = A;
        }

        public string Description { get { return Adapter.Description; } }

        public System.Net.NetworkInformation.OperationalStatus InterfaceOperationalStatus
        {
            get { return Adapter.OperationalStatus; }
        }

        /// <summary>Rebinds the adapter's protocols; the machine's adapters are already bound.</summary>
        public void Bind()
        {
        }

        public static INetworkInterface[] GetAllNetworkInterfaces()
        {
            List<INetworkInterface> All = new List<INetworkInterface>();
            foreach (System.Net.NetworkInformation.NetworkInterface A in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                All.Add(new NetworkInterface(A));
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
        protected WirelessZeroConfigNetworkInterface(System.Net.NetworkInformation.NetworkInterface A)
            : base(A)
        {
        }

        public AccessPointCollection NearbyAccessPoints
        {
            get { return new AccessPointCollection { AssociatedAdapter = this }; }
        }

        public string AssociatedAccessPoint { get { return null; } }

        public void Refresh() { }

        public bool ConnectToPreferredNetwork(string SSID) { return false; }

        public bool RemovePreferredNetwork(string SSID) { return false; }

        public bool AddPreferredNetwork(string SSID, bool InfrastructureMode, string NetworkKey, ushort KeyIndex,
            AuthenticationMode Authentication, WEPStatus Encryption, object EapParameters)
        {
            return false;
        }
    }
}
