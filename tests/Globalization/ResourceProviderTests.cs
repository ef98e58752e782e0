/*
 * Covers ResourceProvider and its tokens. A one-part token translates to itself, and an
 * unregistered module gives the key in parentheses. A registered ResX module formats its
 * arguments, a GuiResourceToken follows culture changes of its translator, and binary
 * serialization keeps the arguments of a token.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using SydaRio.DtmManager.Globalization;
using Xunit;

namespace Tests.Globalization
{
  /// <summary>Anchor type of the test resource TestTexts.resx (Tests.Globalization.TestTexts.resources).</summary>
  public class TestTexts
  {
  }

  public class ResourceProviderTests
  {
    [Fact]
    public void ConstantTokenTranslatesToItsValue()
    {
      // A token built from one string counts as a constant, so its text comes back unchanged.
      Assert.Equal("Mx80", new ResourceProvider().TranslateToken(new ResourceToken("Mx80")));
    }

    [Fact]
    public void UnknownModuleGivesTokenInParentheses()
    {
      // "NoSuchModule" has no registered translator, so the key comes back in parentheses and the
      // argument is dropped.
      Assert.Equal("(Greeting)", new ResourceProvider().TranslateToken(new ResourceToken("NoSuchModule", "Greeting", 1)));
    }

    [Fact]
    public void RegisteredResXModuleFormatsItsArguments()
    {
      var provider = new ResourceProvider();
      provider.RegisterTranslator(new ResXResourceTranslator("Texts", typeof(TestTexts), CultureInfo.InvariantCulture));

      Assert.Equal("Hello DTM, slot 3", provider.TranslateToken(new ResourceToken("Texts", "Greeting", "DTM", 3)));
      // A null argument is formatted as empty text, which leaves "Hello , slot 3".
      Assert.Equal("Hello , slot 3", provider.TranslateToken(new ResourceToken("Texts", "Greeting", null, 3)));
    }

    [Fact]
    public void GuiResourceTokenFollowsCultureChange()
    {
      var translator = new ResXResourceTranslator("Texts", typeof(TestTexts), CultureInfo.InvariantCulture);
      using (var token = new GuiResourceToken(translator, "Greeting"))
      {
        string changed = null;
        token.PropertyChanged += (s, e) => changed = e.PropertyName;

        // Changing the translator's culture must raise PropertyChanged on the token for
        // TranslatedValue.
        translator.CurrentCulture = new CultureInfo("de-DE");

        Assert.Equal("TranslatedValue", changed);
        // TranslatedValue is the German pattern with its placeholders left in, because this token
        // has no arguments.
        Assert.Equal("Hallo {0}, Steckplatz {1}", token.TranslatedValue);
      }
    }

    [Fact]
    public void SerializedTokenReadsBackWithItsArguments()
    {
      var stream = new MemoryStream();
      new ResourceToken("Texts", "Greeting", "DTM", 3).Serialize(new BinaryWriter(stream));
      stream.Position = 0;

      ResourceToken read = ResourceToken.Deserialize(new BinaryReader(stream));

      // The token read back equals one built without arguments, so equality leaves out Args. Args
      // are then checked separately.
      Assert.Equal(new ResourceToken("Texts", "Greeting"), read);
      Assert.Equal(new object[] { "DTM", 3 }, read.Args);

      // Clears the stream so that it can be reused for the second token.
      stream.SetLength(0);
      new ResourceToken("Texts", "Greeting", "DTM", new Version(1, 2)).Serialize(new BinaryWriter(stream));
      stream.Position = 0;
      // A Version argument is written without complaint, but reading it back throws a
      // SerializationException.
      Assert.Throws<SerializationException>(() => ResourceToken.Deserialize(new BinaryReader(stream)));
    }
  }
}
