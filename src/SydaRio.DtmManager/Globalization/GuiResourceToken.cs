/*
 * Keeps a token's translated text current for bound views: it translates once at construction,
 * subscribes to the translator's culture-change event to look up Token again, and announces each
 * new text through PropertyChanged. Dispose unsubscribes so the translator stops holding a
 * reference to this object.
 */
using System;
using System.ComponentModel;

namespace SydaRio.DtmManager.Globalization
{
  public class GuiResourceToken : ResourceToken, INotifyPropertyChanged, IDisposable
  {
    #region Private Fields

    private string _translatedValue;
    private IResourceTranslator _translator;

    #endregion

    #region Constructor

    public GuiResourceToken(IResourceTranslator translator, string token)
      : base(translator.ResourceModule, token)
    {
      _translator = translator;
      // PropertyChanged fires here too, but nothing can have subscribed yet.
      TranslatedValue = _translator.TranslateString(token);
      _translator.CurrentCultureChanged += HandleCultureChanged;
    }

    /// <summary>
    /// No translator is kept, so the text never changes and Dispose detaches nothing.
    /// </summary>
    public GuiResourceToken(string constantValue)
      : base(constantValue)
    {
      TranslatedValue = constantValue;
    }

    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;
    protected void InvokePropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region Public Properties

    public string TranslatedValue
    {
      get
      {
        return _translatedValue;
      }
      private set
      {
        _translatedValue = value;
        // Raised on every assignment, even when the text is unchanged.
        InvokePropertyChanged("TranslatedValue");
      }
    }

    #endregion

    #region Private Methods

    private void HandleCultureChanged(object sender, EventArgs args)
    {
      TranslatedValue = _translator.TranslateString(Token);
    }

    #endregion

    #region Implementation of IDisposable

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
      // Null for constant tokens and after the first call, so repeated Dispose calls do nothing.
      if (_translator != null)
      {
        _translator.CurrentCultureChanged -= HandleCultureChanged;
        _translator = null;
      }
    }

    #endregion
  }
}
