// Stand-in for the vendor's worklist data manager: a worklist's name and the sample-info XML of its
// samples. Callers hand it to the engine as an IUnknown.
namespace MineVia.Stubs
{
    using System.Runtime.InteropServices;
    
    [ClassInterface(ClassInterfaceType.None)]
    public class TallalorVoyWorklistDataManager
    {
        public readonly string m_Name;
        public readonly string[] m_SampleInfoXMLs;
        
        public TallalorVoyWorklistDataManager(string name, params string[] sampleInfoXMLs)
        {
            m_Name = name;
            m_SampleInfoXMLs = sampleInfoXMLs;
        }
    }
}
