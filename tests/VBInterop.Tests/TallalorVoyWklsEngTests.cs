/*
 * Drives the stub worklist engine the way a client would on Windows. The server is wrapped as the
 * engine's interop class, and the event provider named on the events interface is built around
 * that wrapper, so each call and event crosses the COM interop layer instead of reaching the stub
 * directly. Each test subscribes through the provider, calls the engine, and then checks either
 * the lines its handlers append to m_Raised or the stub's public fields. The last test follows the
 * provider's advising and unadvising through the connection point's sink table and reference
 * count.
 */
namespace MineVia.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Threading;
    using MineVia.Stubs;
    using Xunit;
    
    public class TallalorVoyWklsEngTests : IDisposable
    {
        /// <summary>
        /// The server is also kept as a plain object, so tests can read fields such as
        /// m_Initialized and the connection point's sinks, which the interop wrapper does not
        /// expose.
        /// </summary>
        private readonly TallalorVoyWklsEngServer m_Server = new TallalorVoyWklsEngServer();
        private readonly TallalorVoyWklsEngClass m_Engine;
        private readonly ITallalorVoyWklsEngEvents_Event m_Events;
        /// <summary>
        /// Each handler appends one line naming its event and arguments, and assertions compare
        /// these lines in order.
        /// </summary>
        private readonly List<string> m_Raised = new List<string>();
        
        public TallalorVoyWklsEngTests()
        {
            // What COM does on Windows: activate the server and hand the events' provider the engine object.
            m_Engine = (TallalorVoyWklsEngClass)Marshal.GetTypedObjectForIUnknown(Marshal.GetIUnknownForObject(m_Server), typeof(TallalorVoyWklsEngClass));
            // The attribute's EventProvider is the type that implements += and -= for the events
            // interface. It is built with the engine, from which it gets the connection point
            // through FindConnectionPoint.
            ComEventInterfaceAttribute eventInterface = (ComEventInterfaceAttribute)typeof(ITallalorVoyWklsEngEvents_Event).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0];
            m_Events = (ITallalorVoyWklsEngEvents_Event)Activator.CreateInstance(eventInterface.EventProvider, m_Engine);
        }
        
        public void Dispose()
        {
            ((IDisposable)m_Events).Dispose();
        }
        
        /// <summary>
        /// Records the run events only, not NotifyChange, so a run adds 2 + 4 × samples lines: 10
        /// for a worklist of two samples.
        /// </summary>
        private void SubscribeToRun()
        {
            m_Events.OnRunStart += batchID => m_Raised.Add("RunStart " + batchID);
            m_Events.OnJobRunStart += (batchID, jobIndex, jobType) => m_Raised.Add("JobRunStart " + batchID + " " + jobIndex + " " + jobType);
            m_Events.OnJobRunStartWithData += (batchID, jobData) => m_Raised.Add("JobRunStartWithData " + batchID + " " + jobData);
            m_Events.OnAcquisitionSampleRunStart += (batchID, sampleIndex) => m_Raised.Add("SampleRunStart " + batchID + " " + sampleIndex);
            m_Events.OnAcquisitionSampleRunEnd += (batchID, sampleIndex) => m_Raised.Add("SampleRunEnd " + batchID + " " + sampleIndex);
            m_Events.OnExecutionComplete += (resultState, batchID, failedSampleInfo) => m_Raised.Add("ExecutionComplete " + resultState + " " + batchID + " '" + failedSampleInfo + "'");
        }
        
        [Fact]
        public void InitializeSetAcqEngAndShutdownReachTheEngine()
        {
            object acquisitionEngine = new object();
            m_Engine.Initialize();
            m_Engine.SetAcqEng(acquisitionEngine);
            Assert.True(m_Server.m_Initialized);
            Assert.Same(acquisitionEngine, m_Server.m_AcqEng);
            m_Engine.Shutdown();
            Assert.False(m_Server.m_Initialized);
        }
        
        [Fact]
        public void RunWorklistRaisesTheRunsEventsInOrderAndTheQueriesAnswerAfterIt()
        {
            SubscribeToRun();
            TallalorVoyWorklistDataManager worklist = new TallalorVoyWorklistDataManager("WL", "<S1/>", "<S2/>");
            bool runningDuringRun = false;
            // This is overwritten at each sample start of all three runs. The value checked
            // afterwards is therefore the one seen when the third run's second sample started.
            m_Events.OnAcquisitionSampleRunStart += (runningBatchID, sampleIndex) => runningDuringRun = m_Engine.IsRunning() && m_Engine.IsThisWorklistRunning(worklist) && m_Engine.GetRunningWDM() == worklist;
            m_Engine.RunWorklistEx(worklist, false);
            m_Engine.RunWorklistEx2(worklist, false, null, null);
            m_Engine.RunWorklist(worklist);
            // Each of the three runs adds 10 lines, and batch IDs count up from 1 across runs.
            // Entries 20 to 29 therefore belong to the third run, with batch 3.
            Assert.Equal(new[]
            {
                "RunStart 3",
                "JobRunStart 3 0 JobType_Acquisition", "JobRunStartWithData 3 <S1/>", "SampleRunStart 3 0", "SampleRunEnd 3 0",
                "JobRunStart 3 1 JobType_Acquisition", "JobRunStartWithData 3 <S2/>", "SampleRunStart 3 1", "SampleRunEnd 3 1",
                "ExecutionComplete WklRunResultState_Completed 3 ''",
            }, m_Raised.GetRange(20, 10));
            Assert.True(runningDuringRun);
            Assert.False(m_Engine.IsRunning());
            Assert.False(m_Engine.IsThisWorklistRunning(worklist));
            Assert.Null(m_Engine.GetRunningWDM());
            Assert.Same(worklist, m_Engine.GetWorklistDataManager());
            Assert.Equal("WL", m_Engine.GetWorklistNameLoaded());
            // The run leaves behind its last sample's index (1), that sample's XML and batch ID 3.
            // The current-job queries still answer with these values after the run has ended.
            object batchID;
            EnumJobType jobType;
            Assert.Equal(1, m_Engine.GetCurrentJobID(out batchID, out jobType));
            Assert.Equal(3, batchID);
            Assert.Equal(EnumJobType.JobType_Acquisition, jobType);
            Assert.Equal(1, m_Engine.GetCurrentJobIndex(out batchID));
            SWkl_SampleAttributeInfo sampleInfo;
            Assert.Equal(1, m_Engine.GetCurrentAcquisitionSampleInfo(out batchID, out sampleInfo));
            Assert.Equal(1, sampleInfo.lSampleIndex);
            string sampleInfoXML;
            Assert.Equal(1, m_Engine.GetCurrentAcquisitionSampleInfo2(out batchID, out sampleInfoXML));
            Assert.Equal("<S2/>", sampleInfoXML);
        }
        
        [Fact]
        public void RunSampleRunsOneSampleInEachForm()
        {
            SubscribeToRun();
            m_Engine.RunSample("<A/>", "<Exec/>");
            m_Engine.RunSampleEx("<B/>", "<Exec/>", true);
            m_Engine.RunSampleEx2("<C/>", "<Exec/>", true, null, null);
            // Each one-sample run adds 6 lines, so run n's data line is at 6(n − 1) + 2 and its
            // completion at 6n − 1. Batch IDs 1 to 3 show that each form started a run of its own.
            Assert.Equal(18, m_Raised.Count);
            Assert.Equal("JobRunStartWithData 1 <A/>", m_Raised[2]);
            Assert.Equal("JobRunStartWithData 2 <B/>", m_Raised[8]);
            Assert.Equal("JobRunStartWithData 3 <C/>", m_Raised[14]);
            Assert.Equal("ExecutionComplete WklRunResultState_Completed 3 ''", m_Raised[17]);
        }
        
        [Fact]
        public void AbortFromAHandlerStopsTheRunBeforeItsNextSample()
        {
            SubscribeToRun();
            // The abort happens when the first sample ends, while the engine still counts as
            // running. The loop therefore stops before the second sample, and the completion
            // reports batch 1 as aborted with the first sample's XML.
            ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler abort = (batchID, sampleIndex) => m_Engine.AbortExecution();
            m_Events.OnAcquisitionSampleRunEnd += abort;
            m_Engine.RunWorklist(new TallalorVoyWorklistDataManager("WL", "<S1/>", "<S2/>"));
            // The six lines are RunStart, the four events of one sample, and ExecutionComplete.
            Assert.Equal(6, m_Raised.Count);
            Assert.Equal("ExecutionComplete WklRunResultState_Aborted 1 '<S1/>'", m_Raised[5]);
            // Only the abort handler is swapped; the recording handler stays. The second run again
            // adds 6 lines, ending at index 11 with batch 2.
            m_Events.OnAcquisitionSampleRunEnd -= abort;
            m_Events.OnAcquisitionSampleRunEnd += (batchID, sampleIndex) => m_Engine.AbortExecutionEx2(null, null);
            m_Engine.RunWorklist(new TallalorVoyWorklistDataManager("WL", "<S3/>", "<S4/>"));
            Assert.Equal("ExecutionComplete WklRunResultState_Aborted 2 '<S3/>'", m_Raised[11]);
        }
        
        [Fact]
        public void PauseAndResumeSetThePauseStatus()
        {
            m_Engine.PauseExecution();
            Assert.Equal(EnumPauseStatus.PauseStatus_Paused, m_Engine.GetPauseStatus());
            m_Engine.ResumeExecution();
            Assert.Equal(EnumPauseStatus.PauseStatus_NotPaused, m_Engine.GetPauseStatus());
            m_Engine.PauseExecutionEx2(null, null);
            Assert.Equal(EnumPauseStatus.PauseStatus_Paused, m_Engine.GetPauseStatus());
            m_Engine.ResumeExecutionEx2(null, null);
            Assert.Equal(EnumPauseStatus.PauseStatus_NotPaused, m_Engine.GetPauseStatus());
        }
        
        [Fact]
        public void PrerunValidateRefusesAWorklistWithNoSamples()
        {
            bool dataFileOverrideCheck = false;
            string errorMessage;
            // A worklist built with no sample strings has an empty array, and PrerunValidate
            // refuses it.
            Assert.False(m_Engine.PrerunValidate(new TallalorVoyWorklistDataManager("Empty"), true, ref dataFileOverrideCheck, out errorMessage));
            Assert.Equal("Worklist 'Empty' has no samples.", errorMessage);
            Assert.True(m_Engine.PrerunValidate(new TallalorVoyWorklistDataManager("WL", "<S1/>"), true, ref dataFileOverrideCheck, out errorMessage));
            Assert.Equal("", errorMessage);
        }
        
        [Fact]
        public void NotificationsReachNotifyChange()
        {
            m_Events.NotifyChange += (source, message) => m_Raised.Add(source + ": " + message);
            m_Engine.NotifyChanges(2, 5);
            m_Engine.NotifyMsgChanges("Pump", "<Msg/>");
            m_Engine.NotifyWDMChanges("cookie", "<WDM/>");
            // NotifyChanges has no source of its own, so it is reported under "Acquisition" with
            // both numbers in the text.
            Assert.Equal(new[] { "Acquisition: Type 2, status 5", "Pump: <Msg/>", "cookie: <WDM/>" }, m_Raised);
        }
        
        [Fact]
        public void RemovingAHandlerUnadvisesOnlyItsSinkAndDisposeOrFinalizingUnadvisesTheRest()
        {
            ITallalorVoyWklsEngEvents_NotifyChangeEventHandler first = (source, message) => m_Raised.Add("first");
            ITallalorVoyWklsEngEvents_NotifyChangeEventHandler second = (source, message) => m_Raised.Add("second");
            m_Events.NotifyChange += first;
            m_Events.NotifyChange += second;
            m_Events.NotifyChange -= first;
            m_Engine.NotifyChanges(0, 0);
            Assert.Equal(new[] { "second" }, m_Raised);
            m_Events.NotifyChange -= second;
            // Removing the last handler leaves no sink on the connection point and brings its
            // AddRef/Release count back to 0.
            Assert.Empty(m_Server.m_ConnectionPoint.m_Sinks);
            Assert.Equal(0, m_Server.m_ConnectionPoint.m_RefCount);
            // Subscribing after that advises again. The OnRunStart handler is not called by a
            // notification, so only "first" is added.
            m_Events.NotifyChange += first;
            m_Events.OnRunStart += batchID => m_Raised.Add("run");
            m_Engine.NotifyChanges(0, 0);
            Assert.Equal(new[] { "second", "first" }, m_Raised);
            ((IDisposable)m_Events).Dispose();
            Assert.Empty(m_Server.m_ConnectionPoint.m_Sinks);
            Assert.Equal(0, m_Server.m_ConnectionPoint.m_RefCount);
            // A provider let go without removing its handler or Dispose does the same when it is finalized; it is
            // made on a thread of its own, so that no stale reference to it stays on this stack.
            Thread subscriber = new Thread(() => ((ITallalorVoyWklsEngEvents_Event)Activator.CreateInstance(m_Events.GetType(), m_Engine)).NotifyChange += first);
            subscriber.Start();
            subscriber.Join();
            // Collecting and then waiting lets the thread's provider be finalized, which unadvises
            // its sink before the checks run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Empty(m_Server.m_ConnectionPoint.m_Sinks);
            Assert.Equal(0, m_Server.m_ConnectionPoint.m_RefCount);
        }
    }
}
