/*
 * Supplies the class-wide NLog logger that the add-in's ribbon, document and startup handlers
 * write to.
 */
using AddinExpress.MSO;
using System.Windows.Forms;
using LDOfficeCore;
using LDOfficeCore.bean;
using LDOfficeCore.form;

namespace DorneVo
{
	public partial class AddinModule
	{

        /// <summary>
        /// Static so the static certificate and TLS setup methods can log too.
        /// </summary>
        private static NLog.Logger _log = NLog.LogManager.GetCurrentClassLogger();
    
	}
}
