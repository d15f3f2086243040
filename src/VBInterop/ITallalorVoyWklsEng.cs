/*
 * Declares the engine's COM interfaces for .NET callers. ITallalorVoyWklsEng lists the methods a
 * client calls, each with a DispId, and its MarshalAs attributes fix how arguments cross: strings
 * as BSTR, object handles as raw IUnknown pointers, and batch IDs as VARIANTs
 * (UnmanagedType.Struct on an object). TallalorVoyWklsEng joins those methods with the events of
 * ITallalorVoyWklsEngEvents_Event and names TallalorVoyWklsEngClass as its coclass. The two sink
 * interfaces declare the callbacks that acquisition and worklist data objects receive. Because
 * these are ComImport interfaces with no InterfaceType, they bind as dual, so the order of their
 * members sets their vtable slots and must not change.
 */
namespace MineVia
{
    using System.Runtime.InteropServices;
    
    [Guid("1C3ED814-2AF2-4F2E-A9B0-52DE61AFC6FB")]
    [ComImport()]
    public interface ITallalorVoyWklsEng
    {
        
        [DispId(1)]
        void Initialize();
        
        [DispId(2)]
        void RunSample([In()] [MarshalAs(UnmanagedType.BStr)] string SampleInfoXML, [In()] [MarshalAs(UnmanagedType.BStr)] string RunExecInfoXML);
        
        [DispId(3)]
        void AbortExecution();
        
        [DispId(4)]
        bool IsRunning();
        
        [DispId(5)]
        void SetAcqEng([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnknown);
        
        [DispId(6)]
        void Shutdown();
        
        [DispId(7)]
        void RunWorklist([In()] [MarshalAs(UnmanagedType.IUnknown)] object pWklDataManager);
        
        /// <summary>
        /// The batch ID comes back boxed in an object, marshalled from a VARIANT, so callers must
        /// not assume its CLR type; the job type comes through the second out parameter.
        /// </summary>
        [DispId(8)]
        int GetCurrentJobID([MarshalAs(UnmanagedType.Struct)] out object plWklBatchID, out EnumJobType penumJobType);
        
        /// <summary>
        /// The sample's attributes come back in the struct, whose only field is the sample index.
        /// </summary>
        [DispId(9)]
        int GetCurrentAcquisitionSampleInfo([MarshalAs(UnmanagedType.Struct)] out object plWklBatchID, [Out()] out SWkl_SampleAttributeInfo pSampleVal);
        
        [DispId(10)]
        int GetCurrentJobIndex([MarshalAs(UnmanagedType.Struct)] out object plWklBatchID);
        
        [DispId(11)]
        void PauseExecution();
        
        [DispId(12)]
        void ResumeExecution();
        
        [DispId(13)]
        EnumPauseStatus GetPauseStatus();
        
        [DispId(14)]
        bool IsThisWorklistRunning([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnkWDM);
        
        [DispId(17)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetWorklistDataManager();
        
        [DispId(18)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetWorklistNameLoaded();
        
        /// <summary>
        /// Program calls this after a run: the int return is printed as the sample index, and the
        /// batch ID and the sample's info text come back through the out parameters.
        /// </summary>
        [DispId(19)]
        int GetCurrentAcquisitionSampleInfo2([MarshalAs(UnmanagedType.Struct)] out object plWklBatchID, [MarshalAs(UnmanagedType.BStr)] out string currSampleInfo);
        
        [DispId(20)]
        void RunSampleEx([In()] [MarshalAs(UnmanagedType.BStr)] string SampleInfoXML, [In()] [MarshalAs(UnmanagedType.BStr)] string RunExecInfoXML, [In()] bool lockedModeFlag);
        
        [DispId(21)]
        void RunWorklistEx([In()] [MarshalAs(UnmanagedType.IUnknown)] object pWklDataManager, [In()] bool lockedModeFlag);
        
        /// <summary>
        /// bDataFileOverrideCheck is passed both ways, so the engine can change the caller's flag;
        /// a false return means the worklist failed validation, and pbstrErrorMessage then carries
        /// the reason.
        /// </summary>
        [DispId(22)]
        bool PrerunValidate([In()] [MarshalAs(UnmanagedType.IUnknown)] object pWklDataManager, [In()] bool bOnlineValidation, [In()] [Out()] ref bool bDataFileOverrideCheck, [MarshalAs(UnmanagedType.BStr)] out string pbstrErrorMessage);
        
        [DispId(23)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetRunningWDM();
        
        /// <summary>
        /// The Ex2 methods add compliance and security objects, passed as IUnknown, to the matching
        /// plain or Ex calls.
        /// </summary>
        [DispId(24)]
        void RunWorklistEx2([In()] [MarshalAs(UnmanagedType.IUnknown)] object pWklDataManager, [In()] bool lockedModeFlag, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
        [DispId(25)]
        void RunSampleEx2([In()] [MarshalAs(UnmanagedType.BStr)] string SampleInfoXML, [In()] [MarshalAs(UnmanagedType.BStr)] string RunExecInfoXML, [In()] bool lockedModeFlag, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
        [DispId(26)]
        void AbortExecutionEx2([In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
        [DispId(27)]
        void PauseExecutionEx2([In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
        [DispId(28)]
        void ResumeExecutionEx2([In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
    }
    
    /// <summary>
    /// Shares its GUID with ITallalorVoyWklsEng; with CoClass, `new TallalorVoyWklsEng()` in C#
    /// creates a TallalorVoyWklsEngClass and casts it to this interface.
    /// </summary>
    [Guid("1C3ED814-2AF2-4F2E-A9B0-52DE61AFC6FB")]
    [CoClass(typeof(TallalorVoyWklsEngClass))]
    [ComImport()]
    public interface TallalorVoyWklsEng : ITallalorVoyWklsEng, ITallalorVoyWklsEngEvents_Event
    {
    }
    
    [Guid("82D83738-A614-4EC3-9D87-430114D4282B")]
    [ComImport()]
    public interface ITallalorVoyWklsAcquisitionSink
    {
        
        void NotifyChanges([In()] int iType, [In()] int iStatus);
        
        void NotifyMsgChanges([In()] [MarshalAs(UnmanagedType.BStr)] string sSourceID, [In()] [MarshalAs(UnmanagedType.BStr)] string sMsgXML);
    }
    
    [Guid("D47494E6-FB2A-4B14-91D3-D1EE59A8208D")]
    [ComImport()]
    public interface ITallalorVoyWDMSink
    {
        
        void NotifyWDMChanges([In()] [MarshalAs(UnmanagedType.BStr)] string Cookie, [In()] [MarshalAs(UnmanagedType.BStr)] string EventMsgXML);
    }
}
