/*
 * Enumerations and a struct that cross the engine's COM interface: a run's outcome, a job's type,
 * the pause state and a sample's index.
 */
namespace MineVia
{
    /// <summary>
    /// Program prints the value it gets in OnExecutionComplete, which is one of these two states.
    /// </summary>
    public enum EnumWklRunResultState
    {
        WklRunResultState_Completed = 0,
        WklRunResultState_Aborted = 1,
    }
    
    public enum EnumJobType
    {
        JobType_Acquisition = 0,
    }
    
    public enum EnumPauseStatus
    {
        PauseStatus_NotPaused = 0,
        PauseStatus_Paused = 1,
    }
    
    public struct SWkl_SampleAttributeInfo
    {
        public int lSampleIndex;
    }
}
