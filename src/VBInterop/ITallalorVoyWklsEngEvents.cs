/*
 * Describes the events the engine raises while it runs. ITallalorVoyWklsEngEvents is the IDispatch
 * source interface the engine calls on each connected sink. ITallalorVoyWklsEngEvents_Event
 * exposes the same calls as .NET events, one delegate type for each method. Through its
 * ComEventInterface attribute it names the provider type whose add and remove accessors connect
 * handlers to the engine. Program reads that attribute to create the provider for an engine
 * object.
 */
namespace MineVia
{
    using System.Runtime.InteropServices;
    
    [Guid("D659F12B-C272-44A0-87AD-AC9D934FA366")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface ITallalorVoyWklsEngEvents
    {
        
        /// <summary>
        /// pResultState is Completed or Aborted; bstrFailedSampleInfo is the text Program prints as
        /// the failed sample.
        /// </summary>
        void OnExecutionComplete(EnumWklRunResultState pResultState, object plWklBatchID, string bstrFailedSampleInfo);
        
        void OnJobRunStart(object plWklBatchID, int lJobIndex, EnumJobType enumJobType);
        
        void OnAcquisitionSampleRunStart(object plWklBatchID, int lSampleIndex);
        
        void OnAcquisitionSampleRunEnd(object plWklBatchID, int lSampleIndex);
        
        void OnRunStart(object plWklBatchID);
        
        void NotifyChange(string bstrSource, string bstrMessage);
        
        /// <summary>
        /// jobData arrives as a plain object, so a handler gets whatever the engine put in the
        /// variant.
        /// </summary>
        void OnJobRunStartWithData(object plWklBatchID, object jobData);
    }
    
    /// <summary>
    /// The first type is the source interface the engine calls; the second is the provider that
    /// Program builds with Activator.CreateInstance, passing the engine to its constructor.
    /// </summary>
    [ComEventInterface(typeof(ITallalorVoyWklsEngEvents), typeof(ITallalorVoyWklsEngEvents_EventProvider))]
    [ComVisible(false)]
    public interface ITallalorVoyWklsEngEvents_Event
    {
        
        event ITallalorVoyWklsEngEvents_OnExecutionCompleteEventHandler OnExecutionComplete;
        
        event ITallalorVoyWklsEngEvents_OnJobRunStartEventHandler OnJobRunStart;
        
        event ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunStartEventHandler OnAcquisitionSampleRunStart;
        
        event ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler OnAcquisitionSampleRunEnd;
        
        event ITallalorVoyWklsEngEvents_OnRunStartEventHandler OnRunStart;
        
        event ITallalorVoyWklsEngEvents_NotifyChangeEventHandler NotifyChange;
        
        event ITallalorVoyWklsEngEvents_OnJobRunStartWithDataEventHandler OnJobRunStartWithData;
    }
    
    /// <summary>
    /// Each delegate's parameters are the same as those of the source-interface method of the same
    /// name, so a handler receives those arguments unchanged.
    /// </summary>
    public delegate void ITallalorVoyWklsEngEvents_OnExecutionCompleteEventHandler(EnumWklRunResultState pResultState, object plWklBatchID, string bstrFailedSampleInfo);
    
    public delegate void ITallalorVoyWklsEngEvents_OnJobRunStartEventHandler(object plWklBatchID, int lJobIndex, EnumJobType enumJobType);
    
    public delegate void ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunStartEventHandler(object plWklBatchID, int lSampleIndex);
    
    public delegate void ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler(object plWklBatchID, int lSampleIndex);
    
    public delegate void ITallalorVoyWklsEngEvents_OnRunStartEventHandler(object plWklBatchID);
    
    public delegate void ITallalorVoyWklsEngEvents_NotifyChangeEventHandler(string bstrSource, string bstrMessage);
    
    public delegate void ITallalorVoyWklsEngEvents_OnJobRunStartWithDataEventHandler(object plWklBatchID, object jobData);
}
