/*
 * Exposes the engine's seven COM events as .NET events by connecting one sink object per
 * subscribed handler to the source's connection point. The constructor only stores the source. The
 * first add call looks up the connection point through Init, and each add then Advises a new sink
 * helper that carries just that handler and keeps it, with its cookie, in a shared list. A remove
 * finds the first helper whose matching delegate equals the handler and Unadvises it; when that
 * was the last helper it releases the connection point, so a later add runs Init again. Dispose or
 * the finalizer runs Cleanup to detach whatever is left, and every add, remove and cleanup path
 * locks on the instance.
 */
namespace MineVia
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    internal sealed partial class ITallalorVoyWklsEngEvents_EventProvider : ITallalorVoyWklsEngEvents_Event, IDisposable
    {
        /// <summary>
        /// Source object given to the constructor, read only by Init; since Init runs again after
        /// the last handler is removed, the source has to stay usable for as long as handlers may
        /// be added.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sink helpers currently advised, one per add call, in subscription order, whatever event
        /// each serves; it is set by Init and cleared together with m_ConnectionPoint by the last
        /// removal or by Cleanup.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the event interface; null is the signal every add checks to decide
        /// whether Init must run first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Runs only under the lock, from an add that finds no connection point; if
        /// FindConnectionPoint fails it throws before either field is assigned, so the object stays
        /// uninitialised and the next add simply tries again.
        /// </summary>
        private void Init()
        {
            IConnectionPoint connectionPoint = null;
            // Interface ID of the event source interface, built from a 16-byte array in the
            // Guid(byte[]) layout; the connection point found with it is the one the helpers are
            // advised on.
            System.Guid eventsIID = new System.Guid(new byte[] { 43, 241, 89, 214, 114, 194, 160, 68, 135, 173, 172, 157, 147, 79, 163, 102 });
            m_ConnectionPointContainer.FindConnectionPoint(ref eventsIID, out connectionPoint);
            m_ConnectionPoint = connectionPoint;
            // A fresh empty list; any helpers of an earlier connection were already Unadvised
            // before the fields were cleared, so nothing is lost by replacing it.
            m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Every call Advises a new helper, even for a handler already added, so the source holds
        /// one connection per subscription and a handler added twice runs twice per event. Only
        /// this event's delegate field is set, so the helper stays silent for the other six events.
        /// </summary>
        public void add_OnExecutionComplete(ITallalorVoyWklsEngEvents_OnExecutionCompleteEventHandler handler)
        {
            lock (this)
            {
                // True on the first subscription and again on the first one after the last removal
                // or Cleanup released the connection point.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = new ITallalorVoyWklsEngEvents_SinkHelper();
                int cookie = 0;
                // If Advise throws, the helper is neither given the handler nor listed. The
                // handler is stored only after Advise returns, so an event delivered before then
                // finds a null delegate and is dropped.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie identifies this one connection; remove and Cleanup hand it back to
                // Unadvise.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnExecutionCompleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }
        
        /// <summary>
        /// Detaches the first helper whose OnExecutionComplete delegate equals handler, compared
        /// with Delegate.Equals (same target and method); helpers made for other events have a null
        /// field here and never match. A handler added twice needs two removes, and a call with no
        /// list, or for a handler never added, does nothing.
        /// </summary>
        public void remove_OnExecutionComplete(ITallalorVoyWklsEngEvents_OnExecutionCompleteEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    // Count is read once, before RemoveAt. The loop can use it only because it
                    // breaks right after removing, and the same value tells whether the removed
                    // helper was the last one. Example: count 1 means the connection point is
                    // released; count 3 leaves two helpers connected.
                    int aEventSinkHelperCount = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < aEventSinkHelperCount); index++)
                    {
                        ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = ((ITallalorVoyWklsEngEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnExecutionCompleteDelegate != null) 
                                    && (sinkHelper.m_OnExecutionCompleteDelegate.Equals(handler) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (aEventSinkHelperCount <= 1)
                            {
                                // With no helpers left, both fields return to their pre-Init
                                // state, so the next add calls Init and looks up the connection
                                // point anew.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as OnExecutionComplete, but the handler goes into the job-run-start field;
        /// the helper shares the list and connection point with helpers of every other event.
        /// </summary>
        public void add_OnJobRunStart(ITallalorVoyWklsEngEvents_OnJobRunStartEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = new ITallalorVoyWklsEngEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobRunStartDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// aEventSinkHelperCount counts helpers of all events, not just this one, so the connection
        /// point is kept while any event still has a subscriber. Example: one OnJobRunStart and one
        /// NotifyChange helper give a count of 2, and removing this handler leaves the connection
        /// in place.
        /// </summary>
        public void remove_OnJobRunStart(ITallalorVoyWklsEngEvents_OnJobRunStartEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int aEventSinkHelperCount = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < aEventSinkHelperCount); index++)
                    {
                        ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = ((ITallalorVoyWklsEngEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnJobRunStartDelegate != null) 
                                    && (sinkHelper.m_OnJobRunStartDelegate.Equals(handler) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (aEventSinkHelperCount <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null handler still creates and advises a helper; its delegate stays null, so events
        /// reach it and are ignored, and no remove call can match it later.
        /// </summary>
        public void add_OnAcquisitionSampleRunStart(ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunStartEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = new ITallalorVoyWklsEngEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnAcquisitionSampleRunStartDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removes at most one helper per call; a second subscription of the same handler stays
        /// advised until it is removed by another call.
        /// </summary>
        public void remove_OnAcquisitionSampleRunStart(ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunStartEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int aEventSinkHelperCount = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < aEventSinkHelperCount); index++)
                    {
                        ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = ((ITallalorVoyWklsEngEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnAcquisitionSampleRunStartDelegate != null) 
                                    && (sinkHelper.m_OnAcquisitionSampleRunStartDelegate.Equals(handler) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (aEventSinkHelperCount <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a connection whose helper forwards only the sample-run-end event; the cookie is
        /// stored before the helper joins the list, so remove and Cleanup always find it set.
        /// </summary>
        public void add_OnAcquisitionSampleRunEnd(ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = new ITallalorVoyWklsEngEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnAcquisitionSampleRunEndDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matching uses the sample-run-end field, so passing a handler that was added for a
        /// different event removes nothing.
        /// </summary>
        public void remove_OnAcquisitionSampleRunEnd(ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int aEventSinkHelperCount = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < aEventSinkHelperCount); index++)
                    {
                        ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = ((ITallalorVoyWklsEngEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnAcquisitionSampleRunEndDelegate != null) 
                                    && (sinkHelper.m_OnAcquisitionSampleRunEndDelegate.Equals(handler) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (aEventSinkHelperCount <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helpers for this event live in the shared list in the order they were added, which is
        /// also the order remove searches them.
        /// </summary>
        public void add_OnRunStart(ITallalorVoyWklsEngEvents_OnRunStartEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = new ITallalorVoyWklsEngEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnRunStartDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// The connection point is released only when the count taken before removal is 1 or less,
        /// that is when this helper was the only one in the list.
        /// </summary>
        public void remove_OnRunStart(ITallalorVoyWklsEngEvents_OnRunStartEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int aEventSinkHelperCount = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < aEventSinkHelperCount); index++)
                    {
                        ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = ((ITallalorVoyWklsEngEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnRunStartDelegate != null) 
                                    && (sinkHelper.m_OnRunStartDelegate.Equals(handler) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (aEventSinkHelperCount <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes a NotifyChange handler; the source gets one more advised sink, whose
        /// NotifyChange method calls this delegate.
        /// </summary>
        public void add_NotifyChange(ITallalorVoyWklsEngEvents_NotifyChangeEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = new ITallalorVoyWklsEngEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_NotifyChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// After a successful match the loop breaks at once, so the index shift caused by RemoveAt
        /// never reaches a later iteration.
        /// </summary>
        public void remove_NotifyChange(ITallalorVoyWklsEngEvents_NotifyChangeEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int aEventSinkHelperCount = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < aEventSinkHelperCount); index++)
                    {
                        ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = ((ITallalorVoyWklsEngEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_NotifyChangeDelegate != null) 
                                    && (sinkHelper.m_NotifyChangeDelegate.Equals(handler) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (aEventSinkHelperCount <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Last of the seven add paths; it differs from the others only in which helper field holds
        /// the handler.
        /// </summary>
        public void add_OnJobRunStartWithData(ITallalorVoyWklsEngEvents_OnJobRunStartWithDataEventHandler handler)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = new ITallalorVoyWklsEngEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnJobRunStartWithDataDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Same first-match removal and last-helper release, keyed on the job-run-start-with-data
        /// field.
        /// </summary>
        public void remove_OnJobRunStartWithData(ITallalorVoyWklsEngEvents_OnJobRunStartWithDataEventHandler handler)
        {
            lock (this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int aEventSinkHelperCount = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < aEventSinkHelperCount); index++)
                    {
                        ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = ((ITallalorVoyWklsEngEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_OnJobRunStartWithDataDelegate != null) 
                                    && (sinkHelper.m_OnJobRunStartWithDataDelegate.Equals(handler) == true)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if (aEventSinkHelperCount <= 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Explicit interface implementations: the events are reachable only through an
        /// ITallalorVoyWklsEngEvents_Event reference, where += and -= run the public add_ and
        /// remove_ methods above.
        /// </summary>
        event ITallalorVoyWklsEngEvents_OnExecutionCompleteEventHandler ITallalorVoyWklsEngEvents_Event.OnExecutionComplete
        {
            add { add_OnExecutionComplete(value); }
            remove { remove_OnExecutionComplete(value); }
        }

        event ITallalorVoyWklsEngEvents_OnJobRunStartEventHandler ITallalorVoyWklsEngEvents_Event.OnJobRunStart
        {
            add { add_OnJobRunStart(value); }
            remove { remove_OnJobRunStart(value); }
        }

        event ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunStartEventHandler ITallalorVoyWklsEngEvents_Event.OnAcquisitionSampleRunStart
        {
            add { add_OnAcquisitionSampleRunStart(value); }
            remove { remove_OnAcquisitionSampleRunStart(value); }
        }

        event ITallalorVoyWklsEngEvents_OnAcquisitionSampleRunEndEventHandler ITallalorVoyWklsEngEvents_Event.OnAcquisitionSampleRunEnd
        {
            add { add_OnAcquisitionSampleRunEnd(value); }
            remove { remove_OnAcquisitionSampleRunEnd(value); }
        }

        event ITallalorVoyWklsEngEvents_OnRunStartEventHandler ITallalorVoyWklsEngEvents_Event.OnRunStart
        {
            add { add_OnRunStart(value); }
            remove { remove_OnRunStart(value); }
        }

        event ITallalorVoyWklsEngEvents_NotifyChangeEventHandler ITallalorVoyWklsEngEvents_Event.NotifyChange
        {
            add { add_NotifyChange(value); }
            remove { remove_NotifyChange(value); }
        }

        /// <summary>
        /// Each accessor pair only forwards, so all locking and connection handling stays in the
        /// add_ and remove_ methods.
        /// </summary>
        event ITallalorVoyWklsEngEvents_OnJobRunStartWithDataEventHandler ITallalorVoyWklsEngEvents_Event.OnJobRunStartWithData
        {
            add { add_OnJobRunStartWithData(value); }
            remove { remove_OnJobRunStartWithData(value); }
        }

        /// <summary>
        /// Runs Cleanup on the finalizer thread when Dispose was never called; it takes the same
        /// instance lock as the other paths.
        /// </summary>
        ~ITallalorVoyWklsEngEvents_EventProvider()
        {
            Cleanup();
        }

        /// <summary>
        /// Unadvises every remaining helper by its cookie, then releases the connection point and
        /// clears both fields; the null check makes a second call do nothing. The source held in
        /// m_ConnectionPointContainer is not released here.
        /// </summary>
        private void Cleanup()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    // Reads the list without its own null check, relying on Init and the release
                    // paths to set and clear it together with m_ConnectionPoint.
                    int aEventSinkHelperCount = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < aEventSinkHelperCount); index++)
                    {
                        ITallalorVoyWklsEngEvents_SinkHelper sinkHelper = ((ITallalorVoyWklsEngEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // Releases this object's reference to the connection point's runtime wrapper;
                    // the field is cleared right after so the released wrapper is not used again.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }

        /// <summary>
        /// Only casts and stores the source; no connection is made until the first add. A source
        /// that does not support IConnectionPointContainer makes the cast throw here.
        /// </summary>
        public ITallalorVoyWklsEngEvents_EventProvider(object pNotifySource)
        {
            m_ConnectionPointContainer = ((IConnectionPointContainer)(pNotifySource));
        }

        /// <summary>
        /// Detaches all sinks now and suppresses the finalizer, whose only work would be the same
        /// Cleanup.
        /// </summary>
        public void Dispose()
        {
            Cleanup();
            System.GC.SuppressFinalize(this);
        }
    }
}
