/*
 * Receives calls on the engine's event interface and forwards each one to the matching delegate
 * when one is set. The event provider creates one helper per subscription, stores a single handler
 * in the field for that event plus the cookie from Advise, and registers the helper with the
 * source's connection point. Each helper the provider makes has only that one field set, so it
 * ignores the other six events.
 */
namespace MineVia
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    /// <summary>
    /// Hidden in type library browsers; ClassInterfaceType.None gives COM callers only the
    /// implemented event interface and no generated class interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ITallalorVoyWklsEngEvents_SinkHelper : ITallalorVoyWklsEngEvents
    {
        public ITallalorVoyWklsEngEvents_OnExecutionCompleteEventHandler m_OnExecutionCompleteDelegate;
        public ITallalorVoyWklsEngEvents_OnJobRunStartEventHandler m_OnJobRunStartDelegate;
        public ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunStartEventHandler m_OnAcquisitionSampleRunStartDelegate;
        public ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler m_OnAcquisitionSampleRunEndDelegate;
        public ITallalorVoyWklsEngEvents_OnRunStartEventHandler m_OnRunStartDelegate;
        public ITallalorVoyWklsEngEvents_NotifyChangeEventHandler m_NotifyChangeDelegate;
        public ITallalorVoyWklsEngEvents_OnJobRunStartWithDataEventHandler m_OnJobRunStartWithDataDelegate;
        /// <summary>
        /// Cookie returned by Advise; 0 until the provider stores it, then passed back to Unadvise
        /// to detach this helper.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Each event method is a null-checked forward: with no delegate it returns without doing
        /// anything, and an exception thrown by the delegate propagates back to the caller of the
        /// event method.
        /// </summary>
        public void OnExecutionComplete(EnumWklRunResultState pResultState, object plWklBatchID, string bstrFailedSampleInfo)
        {
            if (m_OnExecutionCompleteDelegate != null)
            {
                m_OnExecutionCompleteDelegate(pResultState, plWklBatchID, bstrFailedSampleInfo);
            }
        }

        public void OnJobRunStart(object plWklBatchID, int lJobIndex, EnumJobType enumJobType)
        {
            if (m_OnJobRunStartDelegate != null)
            {
                m_OnJobRunStartDelegate(plWklBatchID, lJobIndex, enumJobType);
            }
        }

        public void OnAcquisitionSampleRunStart(object plWklBatchID, int lSampleIndex)
        {
            if (m_OnAcquisitionSampleRunStartDelegate != null)
            {
                m_OnAcquisitionSampleRunStartDelegate(plWklBatchID, lSampleIndex);
            }
        }

        public void OnAcquisitionSampleRunEnd(object plWklBatchID, int lSampleIndex)
        {
            if (m_OnAcquisitionSampleRunEndDelegate != null)
            {
                m_OnAcquisitionSampleRunEndDelegate(plWklBatchID, lSampleIndex);
            }
        }

        public void OnRunStart(object plWklBatchID)
        {
            if (m_OnRunStartDelegate != null)
            {
                m_OnRunStartDelegate(plWklBatchID);
            }
        }

        public void NotifyChange(string bstrSource, string bstrMessage)
        {
            if (m_NotifyChangeDelegate != null)
            {
                m_NotifyChangeDelegate(bstrSource, bstrMessage);
            }
        }

        public void OnJobRunStartWithData(object plWklBatchID, object jobData)
        {
            if (m_OnJobRunStartWithDataDelegate != null)
            {
                m_OnJobRunStartWithDataDelegate(plWklBatchID, jobData);
            }
        }

        /// <summary>
        /// Internal so that only this assembly creates helpers; the assignments restate the field
        /// defaults of 0 and null.
        /// </summary>
        internal ITallalorVoyWklsEngEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnExecutionCompleteDelegate = null;
            m_OnJobRunStartDelegate = null;
            m_OnAcquisitionSampleRunStartDelegate = null;
            m_OnAcquisitionSampleRunEndDelegate = null;
            m_OnRunStartDelegate = null;
            m_NotifyChangeDelegate = null;
            m_OnJobRunStartWithDataDelegate = null;
        }
    }
}
