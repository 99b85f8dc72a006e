using System;
using System.Runtime.Remoting.Lifetime;
/*
    Base Class that engages in Lifetime Management (via IDISPABLE)
    FOR classes donning the MarshalByRef() usage.  IDISPOSABLE is the
    solution, but IDISPOSABLE must be called for 
    each object that gets leftover in memory (such as Client Called
    On Object Methods (SOAP or REST)
    
    The solution here is to use IDISPOSABLE, BUT be able to alert
    the FrameWork (Context.Services that we had 
    to touch the object BEFORE THE LEASE TIMEOUT OCCURRED!!)
 */

namespace Context.Api
{
    /// <summary>
    /// Base parent object which implements a 5-minute lifetime lease,
    /// which will not be garbage collected with live pulses under 5 minutes.
    /// Extensive Renewal policy for Sponsorship as well.
    /// 
    /// WARNING!!  If someone forgets to call IDISPOSABLE's Dispose(), this object will live
    /// forever, AND EAT AWAY EVERY BIT OF MEMORY!!, from your 2.xGB (32 bit) or 8,xxx GB (64bit)
    /// 8085 AppDomain Memory
    /// </summary>
    [Serializable]
    public abstract class MarshalByRefLifeMgmt : MarshalByRefObject, IDisposable, ISponsor
    {
        #region private class UsageSection : MarshalByRefLifeMgmt, IDisposable
        /// <summary>
        /// Each section is itself lease-sponsored and disposable. While any section is open, the
        /// parent's Dispose() only marks the parent for later disposal.
        /// </summary>
        private class UsageSection : MarshalByRefLifeMgmt, IDisposable
        {
            #region private MarshalByRefLifeMgmt _parent;
            private MarshalByRefLifeMgmt _parent;
            #endregion
            #region public UsageSection(MarshalByRefLifeMgmt parent)
            public UsageSection(MarshalByRefLifeMgmt parent)
            {
                this._parent = parent;
                // Counting under the parent's lock matches the decrement in Dispose, so sections
                // opened and closed on different threads keep one consistent count.
                lock (this._parent)
                {
                    this._parent._usageCount++;
                }

            }
            #endregion
            #region protected override void Dispose(bool yInDispose)
            /// <summary>
            /// The inherited finalizer also reaches this override, so a section that is never
            /// disposed still releases its parent's count when collected.
            /// </summary>
            protected override void Dispose(bool yInDispose)
            {
                base.Dispose(yInDispose);
                if (this._parent != null) {
                    var parent = this._parent;
                    lock (parent) {
                        // Clearing _parent inside the lock makes any later Dispose a no-op, so
                        // each section decrements the count only once.
                        this._parent = null;
                        parent._usageCount--;
                        if (parent._usageCount <= 0) {
                            if (parent._shouldBeDisposed == true) {
                                // The count is now zero, so this call passes the usage check in
                                // Dispose() and performs the deferred Dispose(true). Monitor locks
                                // are reentrant, so holding parent here does not block it.
                                parent.Dispose();
                            }
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Data Members
        int _usageCount = 0;
        bool _shouldBeDisposed = false;
        private bool _isDisposed = false;
        private bool _aliveForDGC = true;
        #endregion

        #region Constructor
        protected MarshalByRefLifeMgmt():base()
        {
        }
        #endregion

        #region ~MarshalByRefLifeMgmt()
        /// <summary>
        /// Class Destructor for GarbageCollector.
		///  
		/// vDestructor</summary>
        ~MarshalByRefLifeMgmt()
        {
            Dispose(false);
        }
        #endregion
        #region public override Object InitializeLifetimeService()
        /// <summary>
        /// Invoked by the CAP/Com Services Framework to determine the lifetime of
        /// this object.  The framework invokes this on every Instantiated call, singleton 
        /// and static!!!!
        /// 
        /// Here, we register this object for "Lease Sponsorship", meaning that 
        /// the framework will 'check' with this object when the lease expires to see if this object
        /// is still alive, and the lease is renewed by 5 minutes while sponsoring is alive.
        /// 
        /// This overridden method is a method call from App Domain Framework itself, and should never
        /// be called by you (except in you base=1 constructor with RemotingServices.Marshal()
        /// Typically, you would instantiate all this Cross App Domain logic from a class of any type
        /// invoking: RemotingServices.Connect() on the Remote Class accessed.
		///  
		/// vInitializeLifetimeService</summary>
        ///
        /// <returns>The lease of this object, with this object registered as its sponsor.</returns>
        public override Object InitializeLifetimeService()
        {
            ILease lease =
                base.InitializeLifetimeService() as ILease;
            // Registration happens only while the lease is still Initial, that is on first
            // activation, so the object becomes its own sponsor once.
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.Register(this);
            }

            return lease;
        }
        #endregion
        #region public System.IDisposable GetUsageSection()
        /// <summary>
        /// Description: Registers for a usage section over the Dispose operation.<p />
        /// If anyone calls this method (typically the current service framework) will flag the
        /// object as NOT to be prematurely destroyed, until the usage section is completed.
        /// </summary>
        public IDisposable GetUsageSection()
        {
            return new UsageSection(this);
        }
        #endregion
        #region public virtual void CloseSponsoring()
        /// <summary>
        /// Description: Shuts down Framework Sponsorship of this object
        /// </summary>
        public virtual void CloseSponsoring()
        {
            this._aliveForDGC = false;
        }
        #endregion
        #region public virtual void StartSponsoring()
        /// <summary>
        /// Description: Starts/Restarts Framework Sponsorship of this object (ignored once disposed)<p />
        /// For a HTTP based Context.Service, static login objects, and other class connections where
        /// lifetime are used, and the default of ISPONOSR/5 minute timeframe is not enough,
        /// if this sponsorship is NOT started, the HTTP POST will NOT respond!
        /// </summary>
        public virtual void StartSponsoring()
        {
            // Keeps a disposed object from switching renewals back on.
            if (this._isDisposed) { return;}
            this._aliveForDGC = true;
        }
        #endregion
        #region public bool SponsoringAlive 
        /// <summary>
        /// Description: Public variable, based on sponsorhip AND Finalizer status.
        /// Use this flag in your loops to stop/start threads within the context of your classes
        /// </summary>
        public bool SponsoringAlive
        {
            get { return this._aliveForDGC; }
        }
        #endregion
        #region public virtual System.TimeSpan Renewal(System.Runtime.Remoting.Lifetime.ILease lease)

        TimeSpan ISponsor.Renewal(ILease lease)
        {
            // When the lease expires, the lease manager asks this sponsor. Five minutes extends
            // the lease, while TimeSpan.Zero grants no renewal and lets the lease lapse.
            if (this._aliveForDGC)
            {
                return TimeSpan.FromMinutes(5.0D);
            }
            return TimeSpan.Zero;

        }
        #endregion
        #region Implementation of IDisposable
        #region public void Dispose()
        public void Dispose()
        {
            // With sections open, disposal is deferred: only the flag is set, and the last section
            // to close calls Dispose() again. The check runs under the lock the sections count
            // under, so a section closing on another thread cannot miss the flag.
            lock (this)
            {
                if (this._usageCount > 0)
                {
                    this._shouldBeDisposed = true;
                }
                else
                {
                    this.Dispose(true);
                }
            }
        }
        #endregion
        protected virtual void Dispose(bool yInDispose)
        {
            // Stopping sponsorship makes the next Renewal return zero, so the lease ends instead
            // of being extended.
            this._isDisposed = true;
            this.CloseSponsoring();
        }

        #endregion

        #region public virtual bool IsDisposed
        public virtual bool IsDisposed
        {
            get {
                return this._isDisposed;
            }
        }
        #endregion
    }
}
