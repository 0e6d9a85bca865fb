// Stand-in for the Add-in Express framework (part of the Office host): not a rebuild of it.
using System.ComponentModel;
using OfficeStandIn;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Visio = Microsoft.Office.Interop.Visio;
using MSProject = Microsoft.Office.Interop.MSProject;

namespace AddinExpress.MSO
{
    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);

    public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);

    public delegate void ADXHostBeforeSave_EventHandler(object sender, ADXHostBeforeSaveEventArgs e);

    public class ADXHostBeforeActionEventArgs : System.EventArgs
    {
        public ADXHostBeforeActionEventArgs(object hostObject, bool cancel)
        {
            HostObject = hostObject;
            Cancel = cancel;
        }

        public object HostObject { get; private set; }

        public bool Cancel { get; set; }
    }

    public class ADXHostBeforeSaveEventArgs : ADXHostBeforeActionEventArgs
    {
        public ADXHostBeforeSaveEventArgs(object hostObject, bool cancel) : base(hostObject, cancel)
        {
        }
    }

    /// <summary>A component that forwards one Office application's events to the module.</summary>
    public abstract class ADXAppEvents : Component
    {
        protected ADXAppEvents(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>Subscribes to the application's events when it is the application this component serves.</summary>
        internal abstract void Attach(object application);

        protected void Raise(ADXHostActiveObject_EventHandler handler, HostDocument document)
        {
            handler?.Invoke(this, document);
        }

        protected bool Raise(ADXHostBeforeAction_EventHandler handler, HostDocument document, bool cancel)
        {
            var args = new ADXHostBeforeActionEventArgs(document, cancel);
            handler?.Invoke(this, args);
            return args.Cancel;
        }

        protected bool Raise(ADXHostBeforeSave_EventHandler handler, HostDocument document, bool cancel)
        {
            var args = new ADXHostBeforeSaveEventArgs(document, cancel);
            handler?.Invoke(this, args);
            return args.Cancel;
        }
    }

    public class ADXWordAppEvents : ADXAppEvents
    {
        public ADXWordAppEvents(IContainer container) : base(container)
        {
        }

        public event ADXHostActiveObject_EventHandler DocumentOpen;

        public event ADXHostBeforeSave_EventHandler DocumentBeforeSave;

        public event ADXHostBeforeAction_EventHandler DocumentBeforeClose;

        internal override void Attach(object application)
        {
            var app = application as Word._Application;
            if (app == null) return;
            app.DocumentOpen += d => Raise(DocumentOpen, d);
            app.DocumentBeforeSave += (HostDocument d, ref bool cancel) => cancel = Raise(DocumentBeforeSave, d, cancel);
            app.DocumentBeforeClose += (HostDocument d, ref bool cancel) => cancel = Raise(DocumentBeforeClose, d, cancel);
        }
    }

    public class ADXExcelAppEvents : ADXAppEvents
    {
        public ADXExcelAppEvents(IContainer container) : base(container)
        {
        }

        public event ADXHostActiveObject_EventHandler WorkbookOpen;

        public event ADXHostBeforeSave_EventHandler WorkbookBeforeSave;

        public event ADXHostBeforeAction_EventHandler WorkbookBeforeClose;

        internal override void Attach(object application)
        {
            var app = application as Excel._Application;
            if (app == null) return;
            app.WorkbookOpen += d => Raise(WorkbookOpen, d);
            app.WorkbookBeforeSave += (HostDocument d, ref bool cancel) => cancel = Raise(WorkbookBeforeSave, d, cancel);
            app.WorkbookBeforeClose += (HostDocument d, ref bool cancel) => cancel = Raise(WorkbookBeforeClose, d, cancel);
        }
    }

    public class ADXPowerPointAppEvents : ADXAppEvents
    {
        public ADXPowerPointAppEvents(IContainer container) : base(container)
        {
        }

        public event ADXHostActiveObject_EventHandler PresentationOpen;

        public event ADXHostBeforeAction_EventHandler PresentationBeforeSave;

        /// <summary>PowerPoint's close can't be cancelled.</summary>
        public event ADXHostActiveObject_EventHandler PresentationClose;

        internal override void Attach(object application)
        {
            var app = application as PowerPoint._Application;
            if (app == null) return;
            app.PresentationOpen += d => Raise(PresentationOpen, d);
            app.PresentationBeforeSave += (HostDocument d, ref bool cancel) => cancel = Raise(PresentationBeforeSave, d, cancel);
            app.PresentationClose += (HostDocument d, ref bool cancel) => Raise(PresentationClose, d);
        }
    }

    public class ADXVisioAppEvents : ADXAppEvents
    {
        public ADXVisioAppEvents(IContainer container) : base(container)
        {
        }

        public event ADXHostActiveObject_EventHandler DocumentOpened;

        public event ADXHostActiveObject_EventHandler BeforeDocumentSave;

        public event ADXHostActiveObject_EventHandler BeforeDocumentClose;

        internal override void Attach(object application)
        {
            var app = application as Visio.IVApplication;
            if (app == null) return;
            app.DocumentOpened += d => Raise(DocumentOpened, d);
            app.BeforeDocumentSave += (HostDocument d, ref bool cancel) => Raise(BeforeDocumentSave, d);
            app.BeforeDocumentClose += (HostDocument d, ref bool cancel) => Raise(BeforeDocumentClose, d);
        }
    }

    public class ADXProjectAppEvents : ADXAppEvents
    {
        public ADXProjectAppEvents(IContainer container) : base(container)
        {
        }

        public event ADXHostActiveObject_EventHandler NewProject;

        public event ADXHostBeforeSave_EventHandler ProjectBeforeSave;

        public event ADXHostBeforeAction_EventHandler ProjectBeforeClose;

        internal override void Attach(object application)
        {
            var app = application as MSProject._MSProject;
            if (app == null) return;
            app.NewProject += d => Raise(NewProject, d);
            app.ProjectBeforeSave += (HostDocument d, ref bool cancel) => cancel = Raise(ProjectBeforeSave, d, cancel);
            app.ProjectBeforeClose += (HostDocument d, ref bool cancel) => cancel = Raise(ProjectBeforeClose, d, cancel);
        }
    }
}
