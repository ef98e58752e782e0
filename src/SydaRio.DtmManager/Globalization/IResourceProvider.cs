using System.Globalization;

namespace SydaRio.DtmManager.Globalization
{
  /// <summary>
  /// Represents a service that manages the culture settings and resource translations.
  /// </summary>
  public interface IResourceProvider
  {
    /// <summary>
    /// Gets the default resource translator associated with the resource provider.
    /// </summary>
    /// <returns>Resource translator instance.</returns>
    IResourceTranslator GetDefaultTranslator();

    /// <summary>
    /// Gets the resource translator associated with the resource provider.
    /// </summary>
    /// <param name="resourceModule">The name of the resource module.</param>
    /// <returns>Resource translator instance.</returns>
    IResourceTranslator GetTranslator(string resourceModule);

    /// <summary>
    /// Translates the resource token into a plain-language string using the translator provided.
    /// </summary>
    /// <param name="token">The identifiable token that contains the resource and context to translate.</param>
    /// <returns>Plain-language equivalent of the resource token</returns>
    string TranslateToken(ResourceToken token);

    /// <summary>
    /// Translates the resource token into a plain-language string using the translator provided.
    /// </summary>
    /// <param name="token">The identifiable token that contains the resource and context to translate.</param>
    /// <param name="culture">The culture definition used to translate the resource.</param>
    /// <returns>Plain-language equivalent of the resource token</returns>
    string TranslateToken(ResourceToken token, CultureInfo culture);
  }
}
