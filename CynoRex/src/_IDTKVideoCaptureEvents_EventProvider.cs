/*
 * Connects the five events of _IDTKVideoCaptureEvents_Event to a COM connection-point source by
 * registering one _IDTKVideoCaptureEvents_SinkHelper with the COM object for each attached
 * handler. Each add_ method looks up the connection point through Init if it is not yet connected,
 * creates a helper, advises it, and keeps the helper with its cookie in a shared list. Each
 * remove_ method finds the first helper holding an equal delegate, drops it from the list and
 * unadvises it. When the last helper goes, the connection point is released and both fields are
 * nulled, so the next add starts over with Init. The add_ and remove_ methods guard this state by
 * locking on the provider instance.
 */
namespace CynoRex {
    
    
    /// <summary>
    ///IDTKVideoCaptureEvents EventProvider
    ///</summary>
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    internal sealed partial class _IDTKVideoCaptureEvents_EventProvider : _IDTKVideoCaptureEvents_Event, global::System.IDisposable {
        
        /// <summary>
        /// The container passed to the constructor. Init asks it for the connection point, so it
        /// must be set before any add_ call.
        /// </summary>
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per attached handler, each carrying the cookie from its Advise
        /// call. It is null until the first add and null again after the last removal.
        /// </summary>
        private global::System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// The connection point found by Init. Null means not connected, which is the test each
        /// add_ method uses to decide whether Init must run.
        /// </summary>
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only with the provider lock held, from an add_ method that found
        /// m_ConnectionPoint null.
        /// </summary>
        private void Init() {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            global::System.Guid tempGuid;
            // The identifier of the outgoing interface to look up, built from a fixed 16-byte
            // table in the layout that System.Guid's byte-array constructor expects.
            tempGuid = new global::System.Guid(new byte[] {
                        224,
                        107,
                        130,
                        220,
                        53,
                        232,
                        218,
                        65,
                        187,
                        130,
                        243,
                        171,
                        186,
                        173,
                        197,
                        230});
            // With the ComTypes declaration, a failing HRESULT, such as no connection point for
            // this identifier, arrives as an exception. m_ConnectionPoint then stays null, and the
            // caller's finally block still releases the lock.
            m_ConnectionPointContainer.FindConnectionPoint(ref tempGuid, out tempConnectionPoint);
            // Assigned only after the lookup succeeds, so a failed lookup leaves the provider
            // unconnected and a later add_ call retries Init.
            m_ConnectionPoint = tempConnectionPoint;
            // A fresh, empty list each time the provider connects or reconnects.
            m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }
        
        // The event accessors of _IDTKVideoCaptureEvents_Event, each handing on to its add_ and
        // remove_ method below.
        event _IDTKVideoCaptureEvents_FrameReceivedEventHandler _IDTKVideoCaptureEvents_Event.FrameReceived { add { add_FrameReceived(value); } remove { remove_FrameReceived(value); } }
        
        event _IDTKVideoCaptureEvents_VideoStartedEventHandler _IDTKVideoCaptureEvents_Event.VideoStarted { add { add_VideoStarted(value); } remove { remove_VideoStarted(value); } }
        
        event _IDTKVideoCaptureEvents_VideoStoppedEventHandler _IDTKVideoCaptureEvents_Event.VideoStopped { add { add_VideoStopped(value); } remove { remove_VideoStopped(value); } }
        
        event _IDTKVideoCaptureEvents_VideoErrorEventHandler _IDTKVideoCaptureEvents_Event.VideoError { add { add_VideoError(value); } remove { remove_VideoError(value); } }
        
        event _IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler _IDTKVideoCaptureEvents_Event.FrameReceivedBuffer { add { add_FrameReceivedBuffer(value); } remove { remove_FrameReceivedBuffer(value); } }
        
        /// <summary>
        /// Attaches h by giving it its own sink and its own Advise call, so n handlers across the
        /// five events mean n registrations with the COM source. Adding the same delegate twice
        /// yields two helpers and two cookies, and each later remove call takes away one of them.
        /// </summary>
        public void add_FrameReceived(_IDTKVideoCaptureEvents_FrameReceivedEventHandler h) {
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            bool acquireLock = false;
            try {
                // Monitor.Enter with the ref flag sets acquireLock only once the lock is really
                // held. The finally block therefore exits only a lock that was entered, even if an
                // exception hits in between.
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                // Lazy connection: the first add, or the first add after the last handler was
                // removed, looks up the connection point.
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                tempSinkHelper = new _IDTKVideoCaptureEvents_SinkHelper();
                tempCookie = 0;
                // Advise hands the sink to the COM object and returns the cookie that identifies
                // this registration. If it throws, the helper is never added to the list.
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                // The cookie is kept on the helper because Unadvise in remove_FrameReceived needs
                // exactly this value.
                tempSinkHelper.m_dwCookie = tempCookie;
                // Only the FrameReceived slot is set here. The remove methods test their own slot
                // for null before calling Equals, so a helper whose slot is unset never matches.
                tempSinkHelper.m_FrameReceivedDelegate = h;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Detaches the first helper whose FrameReceived delegate equals h. Delegate equality
        /// compares target and method, so a fresh delegate over the same method and instance still
        /// matches. If no helper matches, or no handler was ever added, nothing changes.
        /// </summary>
        public void remove_FrameReceived(_IDTKVideoCaptureEvents_FrameReceivedEventHandler h) {
            int tempCount;
            int index;
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            bool acquireLock = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                // Null here means nothing is attached, either because the provider never connected
                // or because the last handler was already removed, so the call does nothing.
                if ((m_aEventSinkHelpers != null)) {
                    // Count is read before any removal. The loop stops right after its single
                    // RemoveAt, so the old bound is never used to index past the end.
                    tempCount = m_aEventSinkHelpers.Count;
                    for (index = 0; (index < tempCount); index = (index + 1)) {
                        tempSinkHelper = ((_IDTKVideoCaptureEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((tempSinkHelper.m_FrameReceivedDelegate != null) 
                                    && tempSinkHelper.m_FrameReceivedDelegate.Equals(h))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            // tempCount is the size before RemoveAt. With 2 helpers, removing one
                            // gives tempCount 2, so the connection stays for the remaining helper.
                            // With 1 helper, tempCount is 1 and the code below tears the
                            // connection down.
                            if ((tempCount > 1)) {
                                break;
                            }
                            // Decrements the runtime callable wrapper's reference count on the
                            // connection point. Nulling both fields afterwards returns the
                            // provider to the unconnected state that makes the next add_ call run
                            // Init.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Follows the same steps as add_FrameReceived, storing h in the VideoStarted slot of a
        /// new, separately advised helper.
        /// </summary>
        public void add_VideoStarted(_IDTKVideoCaptureEvents_VideoStartedEventHandler h) {
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            bool acquireLock = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                tempSinkHelper = new _IDTKVideoCaptureEvents_SinkHelper();
                tempCookie = 0;
                // Each handler gets its own cookie, so removing one VideoStarted handler never
                // unadvises another handler's sink.
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_VideoStartedDelegate = h;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes at most one helper per call: the first in list order whose VideoStarted delegate
        /// equals h.
        /// </summary>
        public void remove_VideoStarted(_IDTKVideoCaptureEvents_VideoStartedEventHandler h) {
            int tempCount;
            int index;
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            bool acquireLock = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                if ((m_aEventSinkHelpers != null)) {
                    tempCount = m_aEventSinkHelpers.Count;
                    for (index = 0; (index < tempCount); index = (index + 1)) {
                        tempSinkHelper = ((_IDTKVideoCaptureEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((tempSinkHelper.m_VideoStartedDelegate != null) 
                                    && tempSinkHelper.m_VideoStartedDelegate.Equals(h))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            // Helpers for other events count too. If a FrameReceived handler is
                            // still attached, tempCount exceeds 1 and the connection point is
                            // kept.
                            if ((tempCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a VideoStopped handler through its own Advise registration, connecting first if the
        /// provider is unconnected.
        /// </summary>
        public void add_VideoStopped(_IDTKVideoCaptureEvents_VideoStoppedEventHandler h) {
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            bool acquireLock = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                tempSinkHelper = new _IDTKVideoCaptureEvents_SinkHelper();
                tempCookie = 0;
                // Advise runs while the provider lock is held, so concurrent adds and removes on
                // this provider are serialised around the COM calls.
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_VideoStoppedDelegate = h;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Mirrors remove_VideoStarted for the VideoStopped slot.
        /// </summary>
        public void remove_VideoStopped(_IDTKVideoCaptureEvents_VideoStoppedEventHandler h) {
            int tempCount;
            int index;
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            bool acquireLock = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                if ((m_aEventSinkHelpers != null)) {
                    tempCount = m_aEventSinkHelpers.Count;
                    for (index = 0; (index < tempCount); index = (index + 1)) {
                        tempSinkHelper = ((_IDTKVideoCaptureEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((tempSinkHelper.m_VideoStoppedDelegate != null) 
                                    && tempSinkHelper.m_VideoStoppedDelegate.Equals(h))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            // The helper is dropped from the list before Unadvise runs. If
                            // Unadvise throws, the helper is already gone from the list, and the
                            // lock is still released by the finally block.
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            if ((tempCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a VideoError handler. Any exception from Init or Advise propagates to the caller
        /// after the lock is released.
        /// </summary>
        public void add_VideoError(_IDTKVideoCaptureEvents_VideoErrorEventHandler h) {
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            bool acquireLock = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                tempSinkHelper = new _IDTKVideoCaptureEvents_SinkHelper();
                tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_VideoErrorDelegate = h;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Mirrors the other remove_ methods for the VideoError slot. When only one helper is left,
        /// removing it releases the connection point.
        /// </summary>
        public void remove_VideoError(_IDTKVideoCaptureEvents_VideoErrorEventHandler h) {
            int tempCount;
            int index;
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            bool acquireLock = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                if ((m_aEventSinkHelpers != null)) {
                    tempCount = m_aEventSinkHelpers.Count;
                    for (index = 0; (index < tempCount); index = (index + 1)) {
                        tempSinkHelper = ((_IDTKVideoCaptureEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((tempSinkHelper.m_VideoErrorDelegate != null) 
                                    && tempSinkHelper.m_VideoErrorDelegate.Equals(h))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            if ((tempCount > 1)) {
                                break;
                            }
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a FrameReceivedBuffer handler, which is kept in its own slot, separate from
        /// FrameReceived handlers.
        /// </summary>
        public void add_FrameReceivedBuffer(_IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler h) {
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            bool acquireLock = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                tempSinkHelper = new _IDTKVideoCaptureEvents_SinkHelper();
                tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                // Stored after Advise succeeds, alongside the cookie, so the helper is complete
                // when it enters the list.
                tempSinkHelper.m_FrameReceivedBufferDelegate = h;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Mirrors the other remove_ methods for the FrameReceivedBuffer slot.
        /// </summary>
        public void remove_FrameReceivedBuffer(_IDTKVideoCaptureEvents_FrameReceivedBufferEventHandler h) {
            int tempCount;
            int index;
            _IDTKVideoCaptureEvents_SinkHelper tempSinkHelper;
            bool acquireLock = false;
            try {
                global::System.Threading.Monitor.Enter(this, ref acquireLock);
                if ((m_aEventSinkHelpers != null)) {
                    tempCount = m_aEventSinkHelpers.Count;
                    for (index = 0; (index < tempCount); index = (index + 1)) {
                        tempSinkHelper = ((_IDTKVideoCaptureEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((tempSinkHelper.m_FrameReceivedBufferDelegate != null) 
                                    && tempSinkHelper.m_FrameReceivedBufferDelegate.Equals(h))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            if ((tempCount > 1)) {
                                break;
                            }
                            // Reached only when the removed helper was the last one for any event.
                            // Afterwards both m_ConnectionPoint and m_aEventSinkHelpers are null.
                            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (acquireLock) {
                    global::System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Only casts and stores the container; no COM call is made until the first add_ call. An
        /// object that does not implement IConnectionPointContainer fails the cast here with an
        /// InvalidCastException.
        /// </summary>
        public _IDTKVideoCaptureEvents_EventProvider(object container) {
            m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Invokes the non-public instance Finalize method found by reflection on the runtime type,
        /// running the finalizer's work now. SuppressFinalize then keeps the garbage collector from
        /// running it a second time.
        /// </summary>
        public void Dispose() {
            this.GetType().GetMethod("Finalize", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            global::System.GC.SuppressFinalize(this);
        }
    }
}
