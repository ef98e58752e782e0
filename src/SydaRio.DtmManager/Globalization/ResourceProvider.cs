using System;
using System.Collections.Generic;
using System.Globalization;

namespace SydaRio.DtmManager.Globalization
{
  /// <summary>
  /// Represents an infrastructure abstraction to manage resource translation and culture settings.
  /// </summary>
  /// <remarks>Concrete type is meant to be passed into components requiring resource translations.</remarks>
  public class ResourceProvider : IResourceProvider
  {
    #region Private Fields

    private readonly Dictionary<string, IResourceTranslator> _translators;

    #endregion

    #region Constructor

    public ResourceProvider()
    {
      _translators = new Dictionary<string, IResourceTranslator>();
    }

    #endregion

    #region IResourceProvider Members

    public IResourceTranslator GetDefaultTranslator()
    {
      // The empty-string key is ResourceToken.DefaultModule; a translator registered with that
      // module name becomes the default.
      return GetTranslator(String.Empty);
    }

    public IResourceTranslator GetTranslator(string resourceModule)
    {
      // Unregistered modules get a new NullTranslator on each call, and it is not cached. A null
      // module name makes the dictionary throw ArgumentNullException.
      if (_translators.ContainsKey(resourceModule))
        return _translators[resourceModule];
      return new NullTranslator(resourceModule);
    }

    public string TranslateToken(ResourceToken token)
    {
      if (token == null)
        return null;
      if (token.IsConstant)
        return token.ConstantValue;
      IResourceTranslator translator = GetTranslator(token.Module);
      // Uses the module translator's own CurrentCulture, so each module can be on a different
      // culture.
      return TranslateToken(translator, token, translator.CurrentCulture);
    }

    public string TranslateToken(ResourceToken token, CultureInfo culture)
    {
      if (token == null)
        return null;
      if (token.IsConstant)
        return token.ConstantValue;
      IResourceTranslator translator = GetTranslator(token.Module);
      return TranslateToken(translator, token, culture);
    }

    #endregion

    #region Public Methods

    public void RegisterTranslator(IResourceTranslator translator)
    {
      // Dictionary.Add throws on a duplicate module name, so only one translator per module can be
      // registered.
      _translators.Add(translator.ResourceModule, translator);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// String.Format throws FormatException if the text has a placeholder index beyond Args.Length,
    /// e.g. "{1}" with one argument.
    /// </summary>
    private static string TranslateToken(IResourceTranslator translator, ResourceToken token, CultureInfo culture)
    {
      // Get the raw translated value from the translator
      String value = translator.TranslateString(token.Token, culture);

      // Do not process any token arguments if the translation was not actually successful and
      // the NullTranslator was returned
      if (translator is NullTranslator)
        return value;

      // Do not perform any string formatting if token does not have any arguments associated with it
      if (token.Args == null)
        return value;

      // Otherwise, perform a string format.
      return String.Format(value, token.Args);
    }

    #endregion
  }
}
