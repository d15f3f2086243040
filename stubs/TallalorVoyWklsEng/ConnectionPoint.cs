// Stand-in for the engine's connection point for ITallalorVoyWklsEngEvents. It is built by hand as a
// COM object (a block whose first word points at a table of IUnknown's and IConnectionPoint's methods),
// since the event provider releases it with Marshal.ReleaseComObject, which takes only a COM object.
namespace MineVia.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    public sealed class ConnectionPoint
    {
        private delegate int QueryInterfaceMethod(IntPtr pThis, ref Guid riid, out IntPtr ppvObject);
        private delegate int RefCountMethod(IntPtr pThis);
        private delegate int AdviseMethod(IntPtr pThis, IntPtr pUnkSink, out int pdwCookie);
        private delegate int UnadviseMethod(IntPtr pThis, int dwCookie);
        private delegate int NotImplementedMethod(IntPtr pThis, IntPtr pOut);
        
        public const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        
        public readonly Dictionary<int, ITallalorVoyWklsEngEvents> m_Sinks = new Dictionary<int, ITallalorVoyWklsEngEvents>();
        private readonly Delegate[] m_Methods;
        private readonly IntPtr m_pObject;
        public int m_RefCount;
        private int m_LastCookie;
        private IConnectionPoint m_HandedOut;
        // Still reachable after its release: Mono finalizes an unreachable RCW and the provider that holds it in
        // any order, and a released RCW aborts the provider's finalizer when it unadvises through it.
        private IConnectionPoint m_Released;
        
        public ConnectionPoint()
        {
            NotImplementedMethod notImplemented = (pThis, pOut) => E_NOTIMPL;
            // IUnknown: QueryInterface, AddRef, Release; IConnectionPoint: GetConnectionInterface,
            // GetConnectionPointContainer, Advise, Unadvise, EnumConnections.
            m_Methods = new Delegate[]
            {
                (QueryInterfaceMethod)QueryInterface,
                (RefCountMethod)(pThis => ++m_RefCount),
                (RefCountMethod)(pThis => --m_RefCount),
                notImplemented,
                notImplemented,
                (AdviseMethod)Advise,
                (UnadviseMethod)Unadvise,
                notImplemented,
            };
            IntPtr pVTable = Marshal.AllocHGlobal(IntPtr.Size * m_Methods.Length);
            for (int index = 0; index < m_Methods.Length; index++)
            {
                Marshal.WriteIntPtr(pVTable, index * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(m_Methods[index]));
            }
            m_pObject = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(m_pObject, pVTable);
        }
        
        public IConnectionPoint GetComObject()
        {
            m_HandedOut = (IConnectionPoint)Marshal.GetObjectForIUnknown(m_pObject);
            return m_HandedOut;
        }
        
        public void Raise(Action<ITallalorVoyWklsEngEvents> raise)
        {
            foreach (ITallalorVoyWklsEngEvents sink in new List<ITallalorVoyWklsEngEvents>(m_Sinks.Values))
            {
                raise(sink);
            }
        }
        
        private int QueryInterface(IntPtr pThis, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            if (riid != IID_IUnknown && riid != typeof(IConnectionPoint).GUID)
            {
                return E_NOINTERFACE;
            }
            ppvObject = pThis;
            m_RefCount++;
            return 0;
        }
        
        private int Advise(IntPtr pThis, IntPtr pUnkSink, out int pdwCookie)
        {
            // The provider has its own reference now: let go of the one that FindConnectionPoint made,
            // so that the provider's release is the last one, as with the COM server.
            if (m_HandedOut != null)
            {
                Marshal.ReleaseComObject(m_HandedOut);
                m_Released = m_HandedOut;
                m_HandedOut = null;
            }
            pdwCookie = ++m_LastCookie;
            m_Sinks.Add(pdwCookie, (ITallalorVoyWklsEngEvents)Marshal.GetObjectForIUnknown(pUnkSink));
            return 0;
        }
        
        private int Unadvise(IntPtr pThis, int dwCookie)
        {
            return m_Sinks.Remove(dwCookie) ? 0 : CONNECT_E_NOCONNECTION;
        }
    }
}
