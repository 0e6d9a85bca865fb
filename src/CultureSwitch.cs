/*
 * Switches the current thread's culture to a named culture, and restores the culture captured at
 * construction on dispose, so a using block scopes the switch.
 */
using System;
using System.Threading;
using System.Globalization;

namespace DorneVo
{
    public class CultureSwitch : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the prior culture is captured
        /// before the switch; an unrecognised name then throws, leaving it unchanged.
        /// </summary>
        readonly CultureInfo initialCulture = Thread.CurrentThread.CurrentCulture;
        public CultureSwitch(string cultureString)
        {
            CultureInfo newCulture = new CultureInfo(cultureString);
            Thread.CurrentThread.CurrentCulture = newCulture;
        }
        public void Dispose() { Thread.CurrentThread.CurrentCulture = initialCulture; }
    }
}
