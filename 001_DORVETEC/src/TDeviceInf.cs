/*
 * Holds one discovered device: its reply text and the sender's IP address.
 */
namespace DORVETEC {
    public class TDeviceInf {

        public string Tag;
        public string IP;

        public TDeviceInf(string T, string I) {
            Tag = T;
            IP = I;
        }
    }
}
