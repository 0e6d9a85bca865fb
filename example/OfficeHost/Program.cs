// The host's part and no more: starts an Office application stand-in with DorneVo loaded.
using System;
using System.Windows.Forms;
using AddinExpress.MSO;
using OfficeStandIn;

namespace OfficeHost
{
    public static class Program
    {
        /// <summary>OfficeHost word|excel|powerpoint|visio|project [file]</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            HostApplication application;
            string hostName;
            ADXRibbons ribbon;
            switch (args.Length > 0 ? args[0].ToLowerInvariant() : "")
            {
                case "word": application = new Microsoft.Office.Interop.Word.Application(); hostName = "Microsoft Word"; ribbon = ADXRibbons.msrWordDocument; break;
                case "excel": application = new Microsoft.Office.Interop.Excel.Application(); hostName = "Microsoft Excel"; ribbon = ADXRibbons.msrExcelWorkbook; break;
                case "powerpoint": application = new Microsoft.Office.Interop.PowerPoint.Application(); hostName = "Microsoft PowerPoint"; ribbon = ADXRibbons.msrPowerPointPresentation; break;
                case "visio": application = new Microsoft.Office.Interop.Visio.Application(); hostName = "Microsoft Visio"; ribbon = ADXRibbons.msrVisioDrawing; break;
                case "project": application = new Microsoft.Office.Interop.MSProject.Application(); hostName = "Microsoft Project"; ribbon = ADXRibbons.msrProjectProject; break;
                default:
                    Console.Error.WriteLine("usage: OfficeHost word|excel|powerpoint|visio|project [file]");
                    return 2;
            }
            var window = new HostWindow(application, hostName, ribbon);
            if (args.Length > 1)
            {
                application.OpenFile(args[1], false);
                window.ShowActive();
            }
            while (!window.IsDisposed)
            {
                try
                {
                    Application.Run(window);
                }
                catch (Exception e)
                {
                    // An exception from the add-in is shown as Office shows one, and the host goes on.
                    MessageBox.Show(e.Message, hostName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return 0;
        }
    }
}
