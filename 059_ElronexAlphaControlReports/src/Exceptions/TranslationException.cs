/*
 * Exception tied to one report control and the culture used for it; both are kept as read-only
 * properties next to a message built from their names.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Globalization;

namespace Elronex.AlphaControl.Reports.Exceptions
{
  [Serializable]
  public class TranslationException : Exception
  {
    public CultureInfo TargetCulture { get; private set; }

    public XRControl TargetControl { get; private set; }

    /// <summary>
    /// Both names are read while the base message is built, so a null control or culture throws
    /// NullReferenceException before any property is set.
    /// </summary>
    public TranslationException(XRControl control, CultureInfo usedCulture) : base("Success to auto translate control '" + control.Name + "' for culture '" + usedCulture.Name + "'")
    {
      this.TargetControl = control;
      this.TargetCulture = usedCulture;
    }

    /// <summary>
    /// Same as the two-argument form, but it also passes the underlying exception on as
    /// InnerException.
    /// </summary>
    public TranslationException(XRControl control, CultureInfo usedCulture, Exception innerException) : base("Success to auto translate control '" + control.Name + "' for culture '" + usedCulture.Name + "'", innerException)
    {
      this.TargetControl = control;
      this.TargetCulture = usedCulture;
    }
  }

}
