using System.Collections.Generic;
using System.Xml.Serialization;
using ZalroVik;

namespace LorroBex
{
    /// <summary>
    /// The totaliser values kept across restarts in the archive's Totals.xml: the AIN and AIN8
    /// totalisers of the four slots, then the math and the Modbus totalisers, in that order.
    /// </summary>
    public class TTOTStruct
    {
        public double[] Values = new double[0];
        private static XmlSerializer CF = new XmlSerializer(typeof(TTOTStruct));

        private static string FileName()
        {
            return TUtils.ArchivePath() + "Totals.xml";
        }

        private static List<TTOTParam> Totalizers()
        {
            List<TTOTParam> L = new List<TTOTParam>();
            foreach (TSlot S in TDevMan.Param.Slot)
            {
                L.AddRange(S.AINTOT);
                L.AddRange(S.AINSTOT);
            }
            L.AddRange(TDevMan.Param.MathTOT);
            L.AddRange(TDevMan.Param.ModbusTOT);
            return L;
        }

        /// <summary>
        /// Reads the saved values into the totalisers of TDevMan.Param.
        /// </summary>
        public void LoadFromFile()
        {
            Values = new TFileIO<TTOTStruct>(FileName()).Read(CF).Values;
            List<TTOTParam> L = Totalizers();
            for (int i = 0; i < Values.Length && i < L.Count; i++)
                L[i].PV = Values[i];
        }

        /// <summary>
        /// Saves the current values of the totalisers of TDevMan.Param.
        /// </summary>
        public void WriteToFile()
        {
            List<TTOTParam> L = Totalizers();
            Values = new double[L.Count];
            for (int i = 0; i < L.Count; i++)
                Values[i] = L[i].PV;
            new TFileIO<TTOTStruct>(FileName()).WriteFileOverMemory(this, FileName(), CF);
        }
    }
}
