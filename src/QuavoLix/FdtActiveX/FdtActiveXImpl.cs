using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Jigfdt.Fdt100;

namespace QuavoLix.FdtActiveX
{
    /// <summary>
    /// Implements the common user control and FDT ActiveX Control interfaces to ease implementation of FDT interface in that aspect.
    /// </summary>
    public class FdtActiveXImpl : UserControl, IDtmActiveXControl
    {
        #region LifeTime
        private IContainer _components;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed on the calling thread before the base dispose is
            // marshalled.
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }

            // Send blocks until the UI thread has run the base dispose; any exception, including
            // one from a torn-down context, is swallowed so disposal never throws.
            try
            {
                // MUST do sync operation, since Dtm may be lost by end of function
                this.SynchronizationContext.Send(InvokeBaseDispose, disposing);
            }
            catch (Exception) { }
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        private void InvokeBaseDispose(object disposing)
        {
            base.Dispose((bool)disposing);
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtActiveXImpl"/> class.
        /// </summary>
        /// <param name="progId">The ProgID.</param>
        protected FdtActiveXImpl(string progId)
            : this()
        {
            ProgId = progId;
            // A new context is created per instance on the constructing thread, which is assumed
            // to be the UI thread that later handles Send.
            SynchronizationContext = new WindowsFormsSynchronizationContext();
        }

        private FdtActiveXImpl()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The <see cref="IDtm"/> instance that the control currently is running within
        /// </summary>
        protected IDtm Dtm { get; private set; }
        /// <summary>
        /// Current function call
        /// </summary>
        protected String FunctionCall { get; private set; }
        /// <summary>
        /// Current invoke Id
        /// </summary>
        protected String InvokeId { get; private set; }
        /// <summary>
        /// The Prog ID for this DtmActiveX. Used together with add-in-bar and internet explorer (MC devices) to identify this module
        /// </summary>
        protected String ProgId { get; private set; }
        /// <summary>
        /// Gets the Synchronization context for this instance.
        /// </summary>
        protected WindowsFormsSynchronizationContext SynchronizationContext { get; private set; }

        /// <summary>
        /// Initializes the FDT ActiveX. Parts of this is also used as FDT Interface for initializing the object.
        /// </summary>
        /// <param name="invokeId">Current invoke id</param>
        /// <param name="functionCall">Current function call</param>
        /// <param name="dtm">Dtm To initialize With. It Is assumed That this instance stays valid until <see cref="PrepareToRelease"/> have been invoked including in the user interface thread.</param>
        /// <returns></returns>
        bool IDtmActiveXControl.Init(string invokeId, string functionCall, Jigfdt.Fdt100.IDtm dtm)
        {
            // Rejects a null container and any function call not referring to the expected schema;
            // a null functionCall throws here instead of returning false.
            if (dtm == null || !functionCall.Contains("x-schema:DTMFunctionCallSchema.xml"))
            {
                return false;
            }

            this.Dtm = dtm;
            this.InvokeId = invokeId;
            this.FunctionCall = functionCall;

            // Runs after Dtm, InvokeId and FunctionCall are set so derived classes can use them in
            // OnInitialize.
            this.OnInitialize();

            return true;
        }

        bool IDtmActiveXControl.PrepareToRelease()
        {
            // When the UI refuses closing, nothing is released and Dtm stays set.
            if (this.IsUiClosable())
            {
                // MUST send (sync) since otherwise Dtm may disappear!
                this.SynchronizationContext.Send(SynchronizedPrepareToRelease, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether this user interface can be simply closed by calling <see cref="Control.Close"/>.
        /// </summary>
        protected virtual bool IsUiClosable()
        {
            return true;
        }

        /// <summary>
        /// Called when control is being initialized by FDT interface.
        /// </summary>
        protected virtual void OnInitialize() { }

        /// <summary>
        /// Called when control is being prepared for release.
        /// </summary>
        protected virtual void OnPrepareToRelease() { }

        /// <summary>
        /// Derived cleanup runs before Dtm is cleared, so OnPrepareToRelease can still use the
        /// container.
        /// </summary>
        private void SynchronizedPrepareToRelease(object state)
        {
            this.OnPrepareToRelease();
            this.Dtm = null;
        }
    }
}
