/*
 * Builds an FDT documentation XML document whose root carries a title, a classification and
 * version information copied from the DTM information XML. Callers nest DocumentVariables elements
 * and add DocumentVariable name/display pairs through a cursor, _currentEntry.
 * BeginDocumentVariables sets that cursor and EndDocumentVariables moves it to the given parent.
 * EndDocument attaches the finished tree to the root and the root to the document, after which
 * ToString returns the XML.
 */
using System.Xml.Linq;
using System.Xml.XPath;

using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.Printing
{
   public class DocumentationBuilder
   {
      private const string VersionInformationTag = "VersionInformation";
      private const string DocumentVariablesTag = "DocumentVariables";
      private const string DocumentVariableTag = "DocumentVariable";
      /// <summary>
      /// Element that AddDocumentVariable writes into; it is null until BeginDocumentVariables or
      /// EndDocumentVariables sets it, so adding a variable before either call throws.
      /// </summary>
      private XElement _currentEntry;
      private XElement _rootElement;
      static readonly XNamespace NsFdt = "x-schema:FDTDataTypesSchema.xml";
      static readonly XNamespace NsDocumentation = "x-schema:DTMDocumentationSchema.xml";

      private readonly XDocument _documentationXDocument = new XDocument();

      public DocumentationBuilder(string configFilePath, string documentTitle, string dtmTag)
      {
         CreateDocumentRoot(configFilePath, documentTitle, dtmTag);
      }

      /// <summary>
      /// Unlike BeginDocumentVariables, this leaves _currentEntry unchanged; the returned element
      /// gains children only through EndDocumentVariables calls that name it as parent, or through
      /// the caller's own Add calls.
      /// </summary>
      public XElement BeginDocument(string caption)
      {
         var documentVariables = new XElement(NsDocumentation + DocumentVariablesTag);
         documentVariables.Add(new XAttribute(NsFdt + "name", caption));
         return documentVariables;
      }

      public XElement BeginDocumentVariables(string name)
      {
         var documentVariables = new XElement(NsDocumentation + DocumentVariablesTag);
         documentVariables.Add(new XAttribute(NsFdt + "name", name));
         _currentEntry = documentVariables;
         return documentVariables;
      }

      /// <summary>
      /// Closes the current group. For example, after BeginDocument("A") and
      /// BeginDocumentVariables("B"), calling this with A appends B to A and makes A current, so
      /// later variables go into A.
      /// </summary>
      public void EndDocumentVariables(XElement parent)
      {
         parent.Add(_currentEntry);
         _currentEntry = parent;
      }

      /// <summary>
      /// Call once only: a second call would add a second root element to the XDocument, which
      /// throws InvalidOperationException.
      /// </summary>
      public void EndDocument(XElement firstElement)
      {
         _rootElement.Add(firstElement);
         _documentationXDocument.Add(_rootElement);
      }

      public void AddDocumentVariable(string label, string value)
      {
         XElement documentVariable = CreateDocumentVariableElement(label, value);
         _currentEntry.Add(documentVariable);
      }

      /// <summary>
      /// Same as the two-argument overload, plus an fdt-qualified descriptor attribute.
      /// </summary>
      public void AddDocumentVariable(string label, string value, string descriptor)
      {
         XElement documentVariable = CreateDocumentVariableElement(label, value);
         documentVariable.Add(new XAttribute(NsFdt + "descriptor", descriptor));
         _currentEntry.Add(documentVariable);
      }

      public override string ToString()
      {
         return _documentationXDocument.ToString();
      }

      private void CreateDocumentRoot(string configFilePath, string documentTitle, string dtmTag)
      {
         // Declaring the fdt prefix on the root makes every fdt-qualified attribute below
         // serialise as fdt:name, not with a generated prefix.
         var rootElement = new XElement(NsDocumentation + "FDT", new XAttribute(XNamespace.Xmlns + "fdt", NsFdt));
         rootElement.Add(new XAttribute("title", documentTitle));
         rootElement.Add(new XAttribute(NsFdt + "classificationId", "dtmSpecific"));
         XElement versionInfo = SynchronizeVersionInfoWithDtmInformation(configFilePath, dtmTag);
         rootElement.Add(versionInfo);
         _rootElement = rootElement;
      }

      /// <summary>
      /// Requires the DTM info XML to contain a VersionInformation element under DtmDeviceType with
      /// vendor, version, date and descriptor attributes; a missing element or attribute throws
      /// NullReferenceException. The new element copies these four values but takes its name from
      /// dtmTag.
      /// </summary>
      private static XElement SynchronizeVersionInfoWithDtmInformation(string configFilePath, string dtmTag)
      {
         var dtmInfoBuilder = new DtmInfoBuilder();
         dtmInfoBuilder.Initialize(configFilePath);

         string dtmInfoXml = dtmInfoBuilder.DtmInfoXml;

         XDocument dtmInfoDocument = XDocument.Parse(dtmInfoXml);
         // These prefixes only bind names for the XPath query below; the URIs must match the
         // namespaces used in the DTM info XML.
         var xmlNamespaceManager = new System.Xml.XmlNamespaceManager(new System.Xml.NameTable());
         xmlNamespaceManager.AddNamespace("DtmInfoProvider", "x-schema:DTMInformationSchema.xml");
         xmlNamespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

         // Returns the first match in document order.
         XElement uiVersionInfo = dtmInfoDocument.XPathSelectElement("//fdt:DtmDeviceType//fdt:VersionInformation", xmlNamespaceManager);

         string vendor = uiVersionInfo.Attribute("vendor").Value;
         string version = uiVersionInfo.Attribute("version").Value;
         string date = uiVersionInfo.Attribute("date").Value;
         string descriptor = uiVersionInfo.Attribute("descriptor").Value;

         var versionInfo = new XElement(NsFdt + VersionInformationTag);
         versionInfo.Add(new XAttribute("name", dtmTag));
         versionInfo.Add(new XAttribute("vendor", vendor));
         versionInfo.Add(new XAttribute("version", version));
         versionInfo.Add(new XAttribute("date", date));
         versionInfo.Add(new XAttribute("descriptor", descriptor));

         return versionInfo;
      }

      private static XElement CreateDocumentVariableElement(string label, string value)
      {
         var documentVariable = new XElement(NsDocumentation + DocumentVariableTag);
         documentVariable.Add(new XAttribute(NsFdt + "name", label));
         documentVariable.Add(new XAttribute(NsFdt + "display", value));

         return documentVariable;
      }
   }
}
