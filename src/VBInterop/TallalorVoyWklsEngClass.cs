/*
 * Declares the engine as a COM class that the runtime creates and calls directly. ComImport with
 * the Guid attribute makes constructing TallalorVoyWklsEngClass create the COM object with that
 * class ID, and each extern member is forwarded by the runtime to the object. MarshalAs attributes
 * fix how arguments cross the boundary: strings as BSTRs, objects as IUnknown pointers, out
 * objects as VARIANTs. The extern events have no managed storage; subscribing goes through the
 * event interface named in ComSourceInterfaces.
 */
namespace MineVia
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices.ComTypes;
    
    /// <summary>
    /// Class ID used to create the COM object; the class has no managed body, so construction fails
    /// unless a COM server is registered under this ID.
    /// </summary>
    [Guid("936CD124-524F-4F86-A078-2D9DEE1A8846")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("MineVia.ITallalorVoyWklsEngEvents\0\0")]
    [ComImport()]
    public class TallalorVoyWklsEngClass : ITallalorVoyWklsEng, TallalorVoyWklsEng, ITallalorVoyWklsEngEvents_Event, ITallalorVoyWklsAcquisitionSink, ITallalorVoyWDMSink
    {
        
        /// <summary>
        /// DispId gives the dispatch identifier a late-bound IDispatch caller uses for this member.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize();
        
        /// <summary>
        /// Both XML arguments go to the engine as BSTRs and are not examined on the managed side.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunSample([In()] [MarshalAs(UnmanagedType.BStr)] string SampleInfoXML, [In()] [MarshalAs(UnmanagedType.BStr)] string RunExecInfoXML);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AbortExecution();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsRunning();
        
        /// <summary>
        /// The argument is passed as a bare IUnknown pointer, so any COM object can be handed over
        /// and the engine decides what it accepts.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetAcqEng([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnknown);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Shutdown();
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunWorklist([In()] [MarshalAs(UnmanagedType.IUnknown)] object pWklDataManager);
        
        /// <summary>
        /// UnmanagedType.Struct marshals the out object as a VARIANT, so the batch ID comes back as
        /// whatever type the engine stores in it; the int return value is passed through unchanged.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetCurrentJobID([MarshalAs(UnmanagedType.Struct)] out object plWklBatchID, out EnumJobType penumJobType);
        
        /// <summary>
        /// The struct is filled in by the engine and marshalled back as an out value; the caller's
        /// copy carries nothing in.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetCurrentAcquisitionSampleInfo([MarshalAs(UnmanagedType.Struct)] out object plWklBatchID, [Out()] out SWkl_SampleAttributeInfo pSampleVal);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetCurrentJobIndex([MarshalAs(UnmanagedType.Struct)] out object plWklBatchID);
        
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PauseExecution();
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ResumeExecution();
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern EnumPauseStatus GetPauseStatus();
        
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsThisWorklistRunning([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnkWDM);
        
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetWorklistDataManager();
        
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetWorklistNameLoaded();
        
        /// <summary>
        /// Same VARIANT batch ID as the call above, but the sample information comes back as a
        /// single BSTR string instead of the struct.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetCurrentAcquisitionSampleInfo2([MarshalAs(UnmanagedType.Struct)] out object plWklBatchID, [MarshalAs(UnmanagedType.BStr)] out string currSampleInfo);
        
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunSampleEx([In()] [MarshalAs(UnmanagedType.BStr)] string SampleInfoXML, [In()] [MarshalAs(UnmanagedType.BStr)] string RunExecInfoXML, [In()] bool lockedModeFlag);
        
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunWorklistEx([In()] [MarshalAs(UnmanagedType.IUnknown)] object pWklDataManager, [In()] bool lockedModeFlag);
        
        /// <summary>
        /// bDataFileOverrideCheck is [In][Out] by ref, so the caller's value is sent and the
        /// engine's value written back; the error message returns as a BSTR alongside the bool
        /// result.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool PrerunValidate([In()] [MarshalAs(UnmanagedType.IUnknown)] object pWklDataManager, [In()] bool bOnlineValidation, [In()] [Out()] ref bool bDataFileOverrideCheck, [MarshalAs(UnmanagedType.BStr)] out string pbstrErrorMessage);
        
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetRunningWDM();
        
        /// <summary>
        /// The Ex2 calls add two IUnknown arguments, passed to the engine as they are, alongside
        /// the arguments of the earlier variants.
        /// </summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunWorklistEx2([In()] [MarshalAs(UnmanagedType.IUnknown)] object pWklDataManager, [In()] bool lockedModeFlag, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RunSampleEx2([In()] [MarshalAs(UnmanagedType.BStr)] string SampleInfoXML, [In()] [MarshalAs(UnmanagedType.BStr)] string RunExecInfoXML, [In()] bool lockedModeFlag, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AbortExecutionEx2([In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PauseExecutionEx2([In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);
        
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ResumeExecutionEx2([In()] [MarshalAs(UnmanagedType.IUnknown)] object pCompliance, [In()] [MarshalAs(UnmanagedType.IUnknown)] object pSecurity);

		/// <summary>
		/// The two ints cross unchanged as 32-bit values in the order given.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NotifyChanges([In()] int iType, [In()] int iStatus);

		[MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NotifyMsgChanges([In()] [MarshalAs(UnmanagedType.BStr)] string sSourceID, [In()] [MarshalAs(UnmanagedType.BStr)] string sMsgXML);

		/// <summary>
		/// Both strings are marshalled as BSTRs in each direction of the call, like the other
		/// string parameters here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NotifyWDMChanges([In()] [MarshalAs(UnmanagedType.BStr)] string Cookie, [In()] [MarshalAs(UnmanagedType.BStr)] string EventMsgXML);

        /// <summary>
        /// Extern events keep no managed delegate list: add and remove go through the runtime's COM
        /// event support for the source interface, and handlers run when the engine raises the
        /// event through its connection point.
        /// </summary>
        public virtual extern event ITallalorVoyWklsEngEvents_OnExecutionCompleteEventHandler OnExecutionComplete;

        public virtual extern event ITallalorVoyWklsEngEvents_OnJobRunStartEventHandler OnJobRunStart;

        public virtual extern event ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunStartEventHandler OnAcquisitionSampleRunStart;

        public virtual extern event ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler OnAcquisitionSampleRunEnd;

        public virtual extern event ITallalorVoyWklsEngEvents_OnRunStartEventHandler OnRunStart;

        public virtual extern event ITallalorVoyWklsEngEvents_NotifyChangeEventHandler NotifyChange;

        public virtual extern event ITallalorVoyWklsEngEvents_OnJobRunStartWithDataEventHandler OnJobRunStartWithData;
    }
}
