/*
 * Translates tokens through a ResourceManager built from the given type, falling back to the token
 * name in parentheses when a lookup returns null. Setting CurrentCulture to a different value
 * raises CurrentCultureChanged, which GuiResourceToken instances use to translate again.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;

namespace SydaRio.DtmManager.Globalization
{
  public class ResXResourceTranslator : IResourceTranslator
  {
    private readonly ResourceManager _resourceManager;
    private CultureInfo _currentCulture;

    public ResXResourceTranslator(string resourceModule, Type resourceSource, CultureInfo culture)
    {
      _resourceManager = new ResourceManager(resourceSource);
      // Goes through the setter, so this first assignment raises CurrentCultureChanged, though no
      // handler can be subscribed yet.
      CurrentCulture = culture;
      ResourceModule = resourceModule;
    }

    public ResXResourceTranslator(string resourceModule, Type resourceSource)
      : this(resourceModule, resourceSource, Thread.CurrentThread.CurrentUICulture)
    {
    }

    public event EventHandler CurrentCultureChanged;

    public string ResourceModule { get; private set; }

    public CultureInfo CurrentCulture
    {
      get
      {
        return _currentCulture;
      }
      set
      {
        // Only an actual change raises the event; assigning an equal culture again is ignored.
        if (_currentCulture == null || !_currentCulture.Equals(value))
        {
          _currentCulture = value;
          RaiseCurrentCultureChanged();
        }
      }
    }

    #region IResourceTranslator Members

    public string TranslateString(string token)
    {
      string value = _resourceManager.GetString(token, CurrentCulture);
      return value ?? "(" + (token ?? String.Empty) + ")";
    }

    public string TranslateString(string token, CultureInfo culture)
    {
      // Uses the given culture without touching CurrentCulture, so no event is raised.
      string value = _resourceManager.GetString(token, culture);
      return value ?? "(" + (token ?? String.Empty) + ")";
    }

    #endregion

    private void RaiseCurrentCultureChanged()
    {
      EventHandler handler = CurrentCultureChanged;
      if (handler != null) handler(this, EventArgs.Empty);
    }
  }
}
