using System;
using System.Globalization;

namespace SydaRio.DtmManager.Globalization
{
  /// <summary>
  /// Represents a service that translates resource tokens into plain-language strings.
  /// </summary>
  public interface IResourceTranslator
  {
    /// <summary>
    /// Occurs when the culture has changed.
    /// </summary>
    event EventHandler CurrentCultureChanged;

    ///<summary>
    /// Gets the name of the module from which the resource is read.
    /// </summary>
    string ResourceModule { get; }

    /// <summary>
    /// Gets or sets the current culture used for the resource translation.
    /// </summary>
    CultureInfo CurrentCulture { get; set; }

    /// <summary>
    /// Translates the specified resource using the current culture.
    /// </summary>
    /// <param name="token">The resource token to translate.</param>
    /// <returns>Plain-language string that encapsulates the resource.</returns>
    /// <remarks>When a resource is not found, the string returned is the token name encapsulated in parentheses.</remarks>
    string TranslateString(string token);

    /// <summary>
    /// Translates the specified resource using the specified culture.
    /// </summary>
    /// <param name="token">The resource token to translate.</param>
    /// <param name="culture">The culture used for translation.</param>
    /// <returns>Plain-language string that encapsulates the resource.</returns>
    /// <remarks>When a resource is not found, the string returned is the token name encapsulated in parentheses.</remarks>
    string TranslateString(string token, CultureInfo culture);
  }
}
