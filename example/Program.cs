// Runs a worklist on the stand-in engine: example <worklist name> [<sample-info XML> ...]
namespace MineVia.Example
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using MineVia.Stubs;
    
    /// <summary>
    /// Builds the engine object and its event provider, subscribes console handlers, then validates
    /// and runs the worklist named on the command line.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // What COM does on Windows: activate the server and hand the events' provider the engine object.
            TallalorVoyWklsEngClass engine = (TallalorVoyWklsEngClass)Marshal.GetTypedObjectForIUnknown(Marshal.GetIUnknownForObject(new TallalorVoyWklsEngServer()), typeof(TallalorVoyWklsEngClass));
            // Index 0 works because ITallalorVoyWklsEngEvents_Event carries exactly one
            // ComEventInterfaceAttribute; the attribute's EventProvider gives the type to create.
            ComEventInterfaceAttribute eventInterface = (ComEventInterfaceAttribute)typeof(ITallalorVoyWklsEngEvents_Event).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0];
            // The engine goes to the provider's constructor, so the provider subscribes handlers
            // to this engine's events.
            ITallalorVoyWklsEngEvents_Event events = (ITallalorVoyWklsEngEvents_Event)Activator.CreateInstance(eventInterface.EventProvider, engine);
            
            // Each handler is kept in a local so that the same delegate instance can be passed to
            // -= later; removing a newly written lambda would not match.
            ITallalorVoyWklsEngEvents_OnRunStartEventHandler onRunStart = batchID => Console.WriteLine("OnRunStart batch " + batchID);
            ITallalorVoyWklsEngEvents_OnJobRunStartEventHandler onJobRunStart = (batchID, jobIndex, jobType) => Console.WriteLine("OnJobRunStart batch " + batchID + ", job " + jobIndex + ", " + jobType);
            ITallalorVoyWklsEngEvents_OnJobRunStartWithDataEventHandler onJobRunStartWithData = (batchID, jobData) => Console.WriteLine("OnJobRunStartWithData batch " + batchID + ": " + jobData);
            ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunStartEventHandler onSampleRunStart = (batchID, sampleIndex) => Console.WriteLine("OnAcquisitionSampleRunStart batch " + batchID + ", sample " + sampleIndex);
            ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler onSampleRunEnd = (batchID, sampleIndex) => Console.WriteLine("OnAcquisitionSampleRunEnd batch " + batchID + ", sample " + sampleIndex);
            ITallalorVoyWklsEngEvents_OnExecutionCompleteEventHandler onExecutionComplete = (resultState, batchID, failedSampleInfo) => Console.WriteLine("OnExecutionComplete " + resultState + ", batch " + batchID + ", failed sample: '" + failedSampleInfo + "'");
            ITallalorVoyWklsEngEvents_NotifyChangeEventHandler notifyChange = (source, message) => Console.WriteLine("NotifyChange " + source + ": " + message);
            events.OnRunStart += onRunStart;
            events.OnJobRunStart += onJobRunStart;
            events.OnJobRunStartWithData += onJobRunStartWithData;
            events.OnAcquisitionSampleRunStart += onSampleRunStart;
            events.OnAcquisitionSampleRunEnd += onSampleRunEnd;
            events.OnExecutionComplete += onExecutionComplete;
            events.NotifyChange += notifyChange;
            
            // The engine is initialized before any worklist is validated or run.
            engine.Initialize();
            // args[0] is the worklist name and each further argument is a sample-info XML string;
            // running with no arguments throws IndexOutOfRangeException here.
            TallalorVoyWorklistDataManager worklist = new TallalorVoyWorklistDataManager(args[0], args.Skip(1).ToArray());
            bool dataFileOverrideCheck = false;
            string errorMessage;
            // Online validation is off and the override flag starts false; on failure the run is
            // skipped and only the engine's message is printed.
            if (!engine.PrerunValidate(worklist, false, ref dataFileOverrideCheck, out errorMessage))
            {
                Console.WriteLine("PrerunValidate: " + errorMessage);
            }
            else
            {
                engine.RunWorklist(worklist);
                object batchID;
                string sampleInfo;
                // The sample index is the return value, while the batch ID and sample info come
                // back through out parameters.
                int sampleIndex = engine.GetCurrentAcquisitionSampleInfo2(out batchID, out sampleInfo);
                Console.WriteLine("GetWorklistNameLoaded: " + engine.GetWorklistNameLoaded());
                Console.WriteLine("GetCurrentAcquisitionSampleInfo2: batch " + batchID + ", sample " + sampleIndex + ": " + sampleInfo);
                Console.WriteLine("IsRunning: " + engine.IsRunning() + ", GetPauseStatus: " + engine.GetPauseStatus());
            }
            // Shutdown runs whether validation passed or failed.
            engine.Shutdown();
            
            // Handlers are removed by the same delegate instances that were added, before the
            // provider is disposed.
            events.OnRunStart -= onRunStart;
            events.OnJobRunStart -= onJobRunStart;
            events.OnJobRunStartWithData -= onJobRunStartWithData;
            ((IDisposable)events).Dispose();
        }
    }
}
