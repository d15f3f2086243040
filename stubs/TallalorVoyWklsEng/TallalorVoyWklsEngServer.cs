// Stand-in for the vendor's worklist engine, the COM server TallalorVoyWklsEng that drives the instrument.
// It keeps what it is given, runs a worklist or a sample at once, without an instrument, and raises the
// engine's events to the sinks advised on its connection point. Reach it only through
// MineVia.TallalorVoyWklsEngClass, as COM does.
namespace MineVia.Stubs
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    [ClassInterface(ClassInterfaceType.None)]
    public class TallalorVoyWklsEngServer : ITallalorVoyWklsEng, ITallalorVoyWklsAcquisitionSink, ITallalorVoyWDMSink, IConnectionPointContainer
    {
        public readonly ConnectionPoint m_ConnectionPoint = new ConnectionPoint();
        public bool m_Initialized;
        public object m_AcqEng;
        private TallalorVoyWorklistDataManager m_LoadedWDM;
        private TallalorVoyWorklistDataManager m_RunningWDM;
        private bool m_Running;
        private bool m_AbortRequested;
        private EnumPauseStatus m_PauseStatus;
        private int m_BatchID;
        private int m_SampleIndex;
        private string m_SampleInfoXML = "";
        
        public void Initialize()
        {
            m_Initialized = true;
        }
        
        public void SetAcqEng(object pUnknown)
        {
            m_AcqEng = pUnknown;
        }
        
        public void Shutdown()
        {
            m_Initialized = false;
        }
        
        public void RunWorklist(object pWklDataManager)
        {
            m_LoadedWDM = (TallalorVoyWorklistDataManager)pWklDataManager;
            m_RunningWDM = m_LoadedWDM;
            Run(m_LoadedWDM.m_SampleInfoXMLs);
            m_RunningWDM = null;
        }
        
        public void RunWorklistEx(object pWklDataManager, bool lockedModeFlag)
        {
            RunWorklist(pWklDataManager);
        }
        
        public void RunWorklistEx2(object pWklDataManager, bool lockedModeFlag, object pCompliance, object pSecurity)
        {
            RunWorklist(pWklDataManager);
        }
        
        public void RunSample(string SampleInfoXML, string RunExecInfoXML)
        {
            Run(new string[] { SampleInfoXML });
        }
        
        public void RunSampleEx(string SampleInfoXML, string RunExecInfoXML, bool lockedModeFlag)
        {
            RunSample(SampleInfoXML, RunExecInfoXML);
        }
        
        public void RunSampleEx2(string SampleInfoXML, string RunExecInfoXML, bool lockedModeFlag, object pCompliance, object pSecurity)
        {
            RunSample(SampleInfoXML, RunExecInfoXML);
        }
        
        private void Run(string[] sampleInfoXMLs)
        {
            object batchID = ++m_BatchID;
            m_Running = true;
            m_AbortRequested = false;
            m_ConnectionPoint.Raise(sink => sink.OnRunStart(batchID));
            string failedSampleInfo = "";
            for (int index = 0; index < sampleInfoXMLs.Length && !m_AbortRequested; index++)
            {
                m_SampleIndex = index;
                m_SampleInfoXML = sampleInfoXMLs[index];
                m_ConnectionPoint.Raise(sink => sink.OnJobRunStart(batchID, index, EnumJobType.JobType_Acquisition));
                m_ConnectionPoint.Raise(sink => sink.OnJobRunStartWithData(batchID, m_SampleInfoXML));
                m_ConnectionPoint.Raise(sink => sink.OnAcquisitionSampleRunStart(batchID, index));
                m_ConnectionPoint.Raise(sink => sink.OnAcquisitionSampleRunEnd(batchID, index));
                if (m_AbortRequested)
                {
                    failedSampleInfo = m_SampleInfoXML;
                }
            }
            m_Running = false;
            EnumWklRunResultState resultState = m_AbortRequested ? EnumWklRunResultState.WklRunResultState_Aborted : EnumWklRunResultState.WklRunResultState_Completed;
            m_ConnectionPoint.Raise(sink => sink.OnExecutionComplete(resultState, batchID, failedSampleInfo));
        }
        
        public void AbortExecution()
        {
            m_AbortRequested = m_Running;
        }
        
        public void AbortExecutionEx2(object pCompliance, object pSecurity)
        {
            AbortExecution();
        }
        
        public void PauseExecution()
        {
            m_PauseStatus = EnumPauseStatus.PauseStatus_Paused;
        }
        
        public void PauseExecutionEx2(object pCompliance, object pSecurity)
        {
            PauseExecution();
        }
        
        public void ResumeExecution()
        {
            m_PauseStatus = EnumPauseStatus.PauseStatus_NotPaused;
        }
        
        public void ResumeExecutionEx2(object pCompliance, object pSecurity)
        {
            ResumeExecution();
        }
        
        public EnumPauseStatus GetPauseStatus()
        {
            return m_PauseStatus;
        }
        
        public bool IsRunning()
        {
            return m_Running;
        }
        
        public bool IsThisWorklistRunning(object pUnkWDM)
        {
            return m_RunningWDM != null && m_RunningWDM == pUnkWDM;
        }
        
        public int GetCurrentJobID(out object plWklBatchID, out EnumJobType penumJobType)
        {
            penumJobType = EnumJobType.JobType_Acquisition;
            return GetCurrentJobIndex(out plWklBatchID);
        }
        
        public int GetCurrentJobIndex(out object plWklBatchID)
        {
            plWklBatchID = m_BatchID;
            return m_SampleIndex;
        }
        
        public int GetCurrentAcquisitionSampleInfo(out object plWklBatchID, out SWkl_SampleAttributeInfo pSampleVal)
        {
            pSampleVal.lSampleIndex = m_SampleIndex;
            return GetCurrentJobIndex(out plWklBatchID);
        }
        
        public int GetCurrentAcquisitionSampleInfo2(out object plWklBatchID, out string currSampleInfo)
        {
            currSampleInfo = m_SampleInfoXML;
            return GetCurrentJobIndex(out plWklBatchID);
        }
        
        public object GetWorklistDataManager()
        {
            return m_LoadedWDM;
        }
        
        public object GetRunningWDM()
        {
            return m_RunningWDM;
        }
        
        public string GetWorklistNameLoaded()
        {
            return m_LoadedWDM == null ? "" : m_LoadedWDM.m_Name;
        }
        
        public bool PrerunValidate(object pWklDataManager, bool bOnlineValidation, ref bool bDataFileOverrideCheck, out string pbstrErrorMessage)
        {
            TallalorVoyWorklistDataManager wdm = (TallalorVoyWorklistDataManager)pWklDataManager;
            pbstrErrorMessage = wdm.m_SampleInfoXMLs.Length == 0 ? "Worklist '" + wdm.m_Name + "' has no samples." : "";
            return pbstrErrorMessage == "";
        }
        
        public void NotifyChanges(int iType, int iStatus)
        {
            m_ConnectionPoint.Raise(sink => sink.NotifyChange("Acquisition", "Type " + iType + ", status " + iStatus));
        }
        
        public void NotifyMsgChanges(string sSourceID, string sMsgXML)
        {
            m_ConnectionPoint.Raise(sink => sink.NotifyChange(sSourceID, sMsgXML));
        }
        
        public void NotifyWDMChanges(string Cookie, string EventMsgXML)
        {
            m_ConnectionPoint.Raise(sink => sink.NotifyChange(Cookie, EventMsgXML));
        }
        
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(ITallalorVoyWklsEngEvents).GUID)
            {
                throw new COMException("No connection point for " + riid, ConnectionPoint.CONNECT_E_NOCONNECTION);
            }
            ppCP = m_ConnectionPoint.GetComObject();
        }
        
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }
    }
}
