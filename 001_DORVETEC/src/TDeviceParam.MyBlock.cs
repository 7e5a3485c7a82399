namespace DORVETEC
{
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    /// <summary>
    /// Holds a device's tag and type alongside the MyBlock data.
    /// </summary>
    public class TParam : MyBlock, MyBlockInterface
    {
        public string DeviceTag;
        public ZalroVik.TDeviceType DeviceType;
        public TSecurity Security = new TSecurity();

        /// <summary>
        /// The tag, type and users of a recorder read from its Param.xml; a missing or unreadable
        /// file gives an empty tag and no passwords.
        /// </summary>
        public static TParam Read(string FName)
        {
            TParam P = new ZalroVik.TFileIO<TParam>(FName).Read(new XmlSerializer(typeof(TParam)));
            if (P.DeviceTag == null) P.DeviceTag = "";
            return P;
        }

        private void WriteToFile()
        {
        }
    }
}
