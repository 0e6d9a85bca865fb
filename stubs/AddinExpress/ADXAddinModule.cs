// Stand-in for the Add-in Express framework (part of the Office host): not a rebuild of it.
// It holds what DorneVo's AddinModule uses, plus what a host needs to drive a module.
using System;
using System.ComponentModel;
using System.Linq;

namespace AddinExpress.MSO
{
    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaNone = 0,
        ohaExcel = 1,
        ohaWord = 2,
        ohaPowerPoint = 8,
        ohaVisio = 32,
        ohaProject = 64
    }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

    /// <summary>The base of an add-in module: the host connects it, raises its events and disconnects it.</summary>
    public class ADXAddinModule : Component
    {
        public event ADXEvents_EventHandler AddinInitialize;

        public event ADXEvents_EventHandler AddinStartupComplete;

        public event ADXEvents_EventHandler AddinBeginShutdown;

        /// <summary>The module connected last.</summary>
        public static ADXAddinModule CurrentInstance { get; private set; }

        public object HostApplication { get; private set; }

        public string HostName { get; private set; }

        public int HostMajorVersion { get; private set; }

        public string AddinName { get; set; }

        public string Description { get; set; }

        public bool RegisterForAllUsers { get; set; }

        public ADXOfficeHostApp SupportedApps { get; set; }

        /// <summary>The container that holds the module's ribbon and event components.</summary>
        public virtual IContainer GetContainer()
        {
            return null;
        }

        public virtual void UninstallControls()
        {
        }

        /// <summary>Registration with Office is the installer's task; the stand-in has nothing to register.</summary>
        public static void ADXRegister(Type t)
        {
        }

        public static void ADXUnregister(Type t)
        {
        }

        /// <summary>
        /// Connects the module to a host application: raises AddinInitialize, attaches the module's
        /// application-event components to the application, then raises AddinStartupComplete.
        /// </summary>
        public void ConnectToHost(object hostApplication, string hostName, int hostMajorVersion)
        {
            HostApplication = hostApplication;
            HostName = hostName;
            HostMajorVersion = hostMajorVersion;
            CurrentInstance = this;
            AddinInitialize?.Invoke(this, EventArgs.Empty);
            foreach (ADXAppEvents events in GetContainer().Components.OfType<ADXAppEvents>())
            {
                events.Attach(hostApplication);
            }
            AddinStartupComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raises AddinBeginShutdown, as the host does before it unloads the module.</summary>
        public void DisconnectFromHost()
        {
            AddinBeginShutdown?.Invoke(this, EventArgs.Empty);
        }
    }
}
