/*
 * Used when no translator is registered for a module: every lookup returns the token wrapped in
 * parentheses, whatever the culture. The culture-change event drops its handlers, since the stored
 * culture is never used.
 */
using System;
using System.Globalization;
using System.Threading;

namespace SydaRio.DtmManager.Globalization
{
  internal class NullTranslator : IResourceTranslator
  {
    public NullTranslator(string resourceModule)
      : this(resourceModule, Thread.CurrentThread.CurrentUICulture)
    {
    }

    public NullTranslator(string resourceModule, CultureInfo culture)
    {
      ResourceModule = resourceModule;
      CurrentCulture = culture;
    }

    #region Implementation of IResourceTranslator

    public event EventHandler CurrentCultureChanged
    {
      add
      {
      }
      remove
      {
      }
    }

    public string ResourceModule { get; private set; }

    public CultureInfo CurrentCulture { get; set; }

    public string TranslateString(string token)
    {
      // For example, "Save" gives "(Save)" and a null token gives "()".
      return "(" + (token ?? String.Empty) + ")";
    }

    public string TranslateString(string token, CultureInfo culture)
    {
      return TranslateString(token);
    }

    #endregion
  }
}
