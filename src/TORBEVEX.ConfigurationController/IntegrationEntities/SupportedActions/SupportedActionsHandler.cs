/*
 * Answers whether a single CET control action is supported and returns a serialized message giving
 * the reason. The input XML is deserialized, checked to hold exactly one action, and its id is
 * matched against a short list of unsupported actions. A response message is built and serialized
 * whatever the result. Bad XML or a count other than one throws an FxmException instead of
 * returning.
 */
using TORBEVEX.Exceptions;
using TORBEVEX.GeneratedDataModel;
using TORBEVEX.UtilityLib;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace TORBEVEX.ConfigurationController.IntegrationEntities.SupportedActions
{
    public class SupportedActionsHandler
    {
        /// <summary>
        /// Returns true for supported actions. The out message is filled on every non-throwing
        /// path, including the supported case.
        /// </summary>
        public static bool IsActionSupported(string xmlCetControlAction, out string message)
        {
            CetControlAction cetControlAction;

            try
            {
                cetControlAction =
                    (CetControlAction)FxmXmlSerializer.Deserialize(typeof(CetControlAction), xmlCetControlAction);
            }
            catch (Exception ex)
            {
                throw new FxmException("Could not Deserialize provided xml document", xmlCetControlAction, ex);
            }

            // Exactly one action is checked per call.
            if (cetControlAction.CetControlFrame.ActionList.Count != 1)
            {
                throw new FxmException("It is only possible to check one action at a time.", xmlCetControlAction);
            }

            // Stays "N/A" when the action is supported, and that text is then sent in the
            // response.
            string reason = "N/A";
            // The helper returns true when the action is supported and false for the listed
            // unsupported ids.
            bool isActionSupported = CheckIfActionIsSupported(cetControlAction, ref reason);

            CetControlMessage cetControlMessage = CreateResponseMessage(reason);
            SerializeResponseMessage(out message, cetControlMessage);

            return isActionSupported;
        }

        /// <summary>
        /// Serializes with an xsi namespace prefix and a schema location entry.
        /// </summary>
        private static void SerializeResponseMessage(out string message, CetControlMessage cetControlMessage)
        {
            var ns = new XmlSerializerNamespaces();
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            ns.Add("noNamespaceSchemaLocation", "CetControlMessage.xsd");

            message = FxmXmlSerializer.Serialize(cetControlMessage, ns);
        }

        /// <summary>
        /// The response always carries one message with the given reason and fixed type and source
        /// fields, whether the action is supported or not.
        /// </summary>
        private static CetControlMessage CreateResponseMessage(string reason)
        {
            var notSupportedMessage = new GeneratedDataModel.Message()
            {
                message = reason,
                type = 3,
                source = "CXM DTM"
            };

            var cetControlMessage = new CetControlMessage()
            {
                version = "1.0",
                MessageList = { Message = notSupportedMessage }
            };

            return cetControlMessage;
        }

        /// <summary>
        /// Returns true for every id except the four listed cases. FirstOrDefault cannot yield null
        /// here, because the caller has already checked that the list holds exactly one action.
        /// </summary>
        private static bool CheckIfActionIsSupported(CetControlAction actionInQuestion, ref string reason)
        {
            bool isSupported = true;
            long id = actionInQuestion.CetControlFrame.ActionList.FirstOrDefault().id;

            switch (id)
            {
                case (long)PotentiallySupportedActions.CstAddDevice:
                    reason = "This DTM does not support child DTMs.";
                    isSupported = false;
                    break;

                case (long)PotentiallySupportedActions.CstLoadParameters:
                    reason = "This DTM does not support to load parameters.";
                    isSupported = false;
                    break;

                case (long)PotentiallySupportedActions.CstStoreParameters:
                    reason = "This DTM does not support to store parameters.";
                    isSupported = false;
                    break;

                case (long)PotentiallySupportedActions.CstScan:
                    reason = "This DTM does not support to scan the network.";
                    isSupported = false;
                    break;
            }

            return isSupported;
        }
    }
}
