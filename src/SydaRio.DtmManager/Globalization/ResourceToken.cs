using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SydaRio.DtmManager.Globalization
{
  /// <summary>
  /// Represents a token container that encapsulates resource values and their modules.
  /// </summary>
  [Serializable]
  [DataContract]
  public class ResourceToken
  {
    #region Public Constants

    /// <summary>
    /// Must stay equal to the key ResourceProvider.GetDefaultTranslator looks up.
    /// </summary>
    public const string DefaultModule = "";
    public const string StandardLibraryModule = "dtmMANAGER3_Standard_Library";
    #endregion

    #region Private Fields

    private bool _isConstant;
    private string _constantValue;

    private string _module;
    private string _token;
    private object[] _args;

    #endregion

    #region Constructor

    /// <summary>
    /// Creates a new instance of the <see cref="ResourceToken"/> class.
    /// </summary>
    /// <param name="module">Module containing the resource value.</param>
    /// <param name="token">Resource token designating the value</param>
    public ResourceToken(String module, String token)
      : this(module, token, null)
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="ResourceToken"/> class.
    /// </summary>
    /// <param name="module">Module containing the resource value.</param>
    /// <param name="token">Resource token designating the value</param>
    /// <param name="arg0">Single argument used to decorate the token value.</param>
    public ResourceToken(String module, String token, Object arg0)
      : this(module, token, new[] { arg0 })
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="ResourceToken"/> class.
    /// </summary>
    /// <param name="module">Module containing the resource value.</param>
    /// <param name="token">Resource token designating the value</param>
    /// <param name="arg0">First argument used to decorate the token value.</param>
    /// <param name="arg1">Second argument used to decorate the token value.</param>
    public ResourceToken(String module, String token, Object arg0, Object arg1)
      : this(module, token, new[] { arg0, arg1 })
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="ResourceToken"/> class.
    /// </summary>
    /// <param name="module">Module containing the resource value.</param>
    /// <param name="token">Resource token designating the value</param>
    /// <param name="arg0">First argument used to decorate the token value.</param>
    /// <param name="arg1">Second argument used to decorate the token value.</param>
    /// <param name="arg2">Third argument used to decorate the token value.</param>
    public ResourceToken(String module, String token, Object arg0, Object arg1, Object arg2)
      : this(module, token, new[] { arg0, arg1, arg2 })
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="ResourceToken"/> class.
    /// </summary>
    /// <param name="module">Module containing the resource value.</param>
    /// <param name="token">Resource token designating the value</param>
    /// <param name="args">Array of values used to decorate the token value.</param>
    public ResourceToken(String module, String token, Object[] args)
    {
      // Non-constant tokens always have Module and Token set; Equals and Serialize dereference
      // both without checks.
      if (module == null)
        throw new ArgumentNullException("module");
      if (token == null)
        throw new ArgumentNullException("token");

      // Any serializable argument passes here, but Deserialize rebuilds only primitives, enums,
      // decimal, DateTime, TimeSpan, Guid and strings. Other argument types can be written but
      // fail with SerializationException when read back.
      ValidateArgsArgument(args);

      IsConstant = false;
      Module = module;
      Token = token;
      Args = args;
    }

    /// <summary>
    /// Creates a new instance of the <see cref="ResourceToken"/> class.
    /// </summary>
    /// <param name="constantValue">A constant resource value.</param>
    /// <remarks>Constant tokens are not translated and are returned raw when a token translator evaluates a constant token.</remarks>
    public ResourceToken(String constantValue)
    {
      if (constantValue == null)
        throw new ArgumentNullException("constantValue");

      // Constant tokens leave Module, Token and Args null.
      IsConstant = true;
      ConstantValue = constantValue;
    }
    #endregion

    #region Serialization

    /// <summary>
    /// Deserializes a <see cref="ResourceToken"/> instance from the binary reader.
    /// </summary>
    /// <param name="binaryReader">That binary reader to read the token instance from.</param>
    /// <returns>A new <see cref="ResourceToken"/> instance that was deserialized from the binary reader.</returns>
    public static ResourceToken Deserialize(BinaryReader binaryReader)
    {
      // The read order must mirror Serialize: version, IsConstant, then either the constant, or
      // module, token, the args flag, and a length-prefixed args blob.
      binaryReader.ReadUInt16(); // Used in the future to denote the type of reader.

      bool isConstant = binaryReader.ReadBoolean();
      if (isConstant)
      {
        String constantValue = binaryReader.ReadString();
        return new ResourceToken(constantValue);
      }

      String module = binaryReader.ReadString();
      String token = binaryReader.ReadString();
      object[] args = null;
      var includeArgs = binaryReader.ReadBoolean();
      if (includeArgs)
      {
        var argCountData = binaryReader.ReadInt32();
        // The Int32 prefix written by Serialize bounds the blob, so the formatter cannot read past
        // this token's data.
        byte[] binaryData = binaryReader.ReadBytes(argCountData);
        args = DeserializeFromBinaryData(binaryData);
      }

      return new ResourceToken(module, token, args);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets a value indicating whether the resource token represents a constant value.
    /// </summary>
    [DataMember]
    public bool IsConstant
    {
      get { return _isConstant; }
      private set { _isConstant = value; }
    }

    /// <summary>
    /// Gets the constant value assigned to the resource token.
    /// </summary>
    [DataMember]
    public string ConstantValue
    {
      get { return _constantValue; }
      private set { _constantValue = value; }
    }

    /// <summary>
    /// Gets the name of the module containing the resource value.
    /// </summary>
    [DataMember]
    public string Module
    {
      get { return _module; }
      private set { _module = value; }
    }

    /// <summary>
    /// Gets the name of the resource token used for lookups.
    /// </summary>
    [DataMember]
    public String Token
    {
      get { return _token; }
      private set { _token = value; }
    }

    /// <summary>
    /// Gets an array of values that when combined compose the resource value.
    /// </summary>
    [DataMember]
    public Object[] Args
    {
      get { return _args; }
      private set { _args = value; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Serializes the resource token to a binary stream.
    /// </summary>
    /// <param name="binaryWriter">That binary writer to serialize to.</param>
    public void Serialize(BinaryWriter binaryWriter)
    {
      // Deserialize reads this value but ignores it.
      binaryWriter.Write((UInt16)0); // Version of encoding; 0 = Binary

      binaryWriter.Write(IsConstant);
      if (IsConstant)
      {
        binaryWriter.Write(ConstantValue);
        return;
      }

      // Module is never null here because the constructor rejects null.
      binaryWriter.Write(Module != null ? Module : String.Empty);
      binaryWriter.Write(Token);

      // An empty args array is written as "no args", so after a round trip Args is null rather
      // than empty. TranslateToken then returns the text without formatting.
      var includeArgs = ((Args != null) && (Args.Length > 0));
      binaryWriter.Write(includeArgs);
      if (includeArgs)
      {
        byte[] binaryData = SerializeToBinaryData(Args);
        binaryWriter.Write(binaryData.Length);
        binaryWriter.Write(binaryData);
      }
    }

    #endregion

    #region Overridden Members

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;

      // Requires an exact type match, so a GuiResourceToken never equals a ResourceToken with the
      // same values.
      if (GetType() != obj.GetType())
        return false;

      var token = obj as ResourceToken;
      if (IsConstant != token.IsConstant)
        return false;

      if (IsConstant)
      {
        return ConstantValue.Equals(token.ConstantValue);
      }

      // Args are ignored, so tokens that differ only in arguments compare equal. GetHashCode
      // ignores them too, which keeps the two consistent.
      return Token.Equals(token.Token) && Module.Equals(token.Module);
    }

    public override int GetHashCode()
    {
      // For constant tokens Token and Module are always null, and for others ConstantValue is
      // null. Hashing all four fields therefore agrees with Equals.
      return new { IsConstant, ConstantValue, Token, Module }.GetHashCode();
    }

    public override string ToString()
    {
      if (IsConstant)
        return string.Format(CultureInfo.InvariantCulture, "ResourceToken C[{0}]", ConstantValue ?? "(null)");
      return string.Format(CultureInfo.InvariantCulture, "ResourceToken T[{0}, {1}]", Token ?? "(null)", Module ?? "(null)");
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Blob layout: the argument count as a boxed Int32, then each argument as its own formatter
    /// graph, in order.
    /// </summary>
    private static byte[] SerializeToBinaryData(object[] args)
    {
      using (var memoryStream = new MemoryStream())
      {
        var binaryFormatter = new BinaryFormatter();

        var argCount = args.Length;
        binaryFormatter.Serialize(memoryStream, argCount);

        for (int i = 0; i < argCount; i++)
          binaryFormatter.Serialize(memoryStream, args[i]);

        return memoryStream.ToArray();
      }
    }

    private static object[] DeserializeFromBinaryData(byte[] binaryData)
    {
      using (var memoryStream = new MemoryStream(binaryData))
      {
        // The count is an Int32 and passes the binder as a primitive. The binder only limits the
        // types that can be created. The count itself is trusted as read, and it sizes the array.
        var binaryFormatter = new BinaryFormatter { Binder = new ArgumentBinder() };
        var argCount = (int)binaryFormatter.Deserialize(memoryStream);
        var args = new object[argCount];
        for (int i = 0; i < argCount; i++)
          args[i] = binaryFormatter.Deserialize(memoryStream);
        return args;
      }
    }

    private void ValidateArgsArgument(object[] args)
    {
      // A null or empty args array is accepted without checks.
      if (args == null)
        return;

      if (args.Length < 1)
        return;

      // Ensure all arguments are serializable; a null argument is formatted as an empty string
      for (int i = 0; i < args.Length; i++)
      {
        if (args[i] == null)
          continue;

        Type type = args[i].GetType();
        if (!type.IsSerializable)
          throw new ArgumentException("Each element in args argument should be serializable.", "args");
      }
    }

    #endregion

    #region Private Classes

    /// <summary>
    /// Lets the binary formatter create only the plain values a format argument is made of (primitives, enums,
    /// decimal, DateTime, TimeSpan and Guid; strings need no binding), so token data cannot name any other type.
    /// </summary>
    private sealed class ArgumentBinder : SerializationBinder
    {
      public override Type BindToType(string assemblyName, string typeName)
      {
        // Passing false makes an unresolvable name return null, and the next check rejects it.
        Type type = Type.GetType(typeName + ", " + assemblyName, false);
        if (type == null || !(type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)))
          throw new SerializationException("A resource token argument may not be of type " + typeName + ".");
        return type;
      }
    }

    #endregion
  }
}
