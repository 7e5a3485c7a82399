using System.Xml.Serialization;
using ZalroVik;

/// <summary>
/// Base of the parameter blocks that are kept as XML files (diagnostics, profile states, the
/// device parameters, the PC program's settings). A block read with LoadFromFile remembers its
/// file, and WriteToFile writes it back there.
/// </summary>
public class MyBlock
{
    [XmlIgnore]
    public string BlockFile;

    public static T LoadFromFile<T>(string FName) where T : MyBlock, new()
    {
        T Block = new TFileIO<T>(FName).Read(new XmlSerializer(typeof(T)));
        Block.BlockFile = FName;
        return Block;
    }

    public void WriteToFile<T>() where T : MyBlock, new()
    {
        new TFileIO<T>(BlockFile).WriteFileOverMemory((T)this, BlockFile, new XmlSerializer(typeof(T)));
    }
}
