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

        private void WriteToFile()
        {
        }
    }
}
