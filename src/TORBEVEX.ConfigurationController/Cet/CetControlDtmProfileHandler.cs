/*
 * Manages the DTM profile settings of the Ethernet I/O model, which is fetched from the parameter
 * model at construction. InitializeSupportedProfiles builds a "GroupProfile" group with one
 * integer parameter per supported profile. It then builds an enumeration parameter
 * "ParameterProfile" whose entries mirror those integers, so it has to run before the other public
 * methods, which look up these two by id. SetActiveProfile writes a profile id into the
 * enumeration and commits it. GetActiveProfile follows the selected entry's Tag back to its
 * integer parameter, and GetProfileDescription lists every integer parameter in the group.
 */
using System.Collections.Generic;
using System.Linq;

using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types;

using TORBEVEX.ConfigurationModel.Common;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings;
using TORBEVEX.Exceptions;
using TORBEVEX.GeneratedDataModel.CetDtmProfile;
using TORBEVEX.ConfigurationModel.ParameterModel;

using static TORBEVEX.ConfigurationController.SettingFileAccess;

namespace TORBEVEX.ConfigurationController.Cet
{
   public class CetControlDtmProfileHandler
   {
      /// <summary>
      /// Shared by every method; the profile group and the active-profile enumeration live inside
      /// this model, not in fields of this class.
      /// </summary>
      private readonly EthernetIoModel _ethernetIoModel;
      public CetControlDtmProfileHandler(ConfigurationParameterModel parameterModel)
      {
         _ethernetIoModel = parameterModel.EipNetworkSettings.GetEthernetIoModel();
      }

      /// <summary>
      /// Order matters: both profile parameters must exist in the group before
      /// CreateActiveProfileParameter reads the group to build its enumeration entries, or the
      /// enumeration would get no entries. Initialize is called only after all parameters are
      /// added.
      /// </summary>
      public void InitializeSupportedProfiles()
      {
         var parameterGroup = _ethernetIoModel.CreateGroup("GroupProfile", new ResourceToken("GroupProfile"));
         CreateProfileParameter(parameterGroup, (sbyte)DtmProfileType.Mast, "DIMR profile", "Data Integrated Ready Module profile");
         CreateProfileParameter(parameterGroup, (sbyte)DtmProfileType.IO, "CIMR profile", "Control Integrated Ready Module profile");
         CreateActiveProfileParameter();

         _ethernetIoModel.Initialize();
      }

      /// <summary>
      /// Throws FxmException when the list is empty or the id is not supported; otherwise the new
      /// value is committed to the model.
      /// </summary>
      public void SetActiveProfile(CetControlActiveProfile cetControlActiveProfile)
      {
         if (cetControlActiveProfile.ActiveProfile.Count == 0)
         {
            throw new FxmException("Set Active Profile Call can't be accepted.", "There is no active profile specified.");
         }

         sbyte inputActiveProfile = 0;

         // Only the first profile in the list is taken; the loop breaks after one pass, so any
         // further entries are ignored.
         foreach (Profile eachProfile in cetControlActiveProfile.ActiveProfile)
         {
            // The id is narrowed to sbyte, the same type the profile ids were given when the
            // profile parameters were created.
            inputActiveProfile = (sbyte)eachProfile.id;
            break;
         }

         if (IsProfileSupported(inputActiveProfile) == false)
         {
            throw new FxmException("Set Active Profile call can't be accepted.", "This DTM does not support the provided profile(" + inputActiveProfile + ").");
         }

         // If the enumeration is missing or of another type, no value is set but CommitChanges
         // still runs.
         var profileParameter = _ethernetIoModel.GetParameter("ParameterProfile") as EnumerationOfflineParameter;

         if (profileParameter != null)
         {
            // The value is the profile id, which matches the Value given to that profile's entry
            // in CreateActiveProfileParameter.
            profileParameter.Value = inputActiveProfile;
         }

         _ethernetIoModel.CommitChanges();
      }

      /// <summary>
      /// Returns an object whose list holds at most one profile; the list stays empty when the
      /// group or the matching integer parameter is not found.
      /// </summary>
      public CetControlActiveProfile GetActiveProfile()
      {
         var activeProfile = new CetControlActiveProfile();
         activeProfile.ActiveProfile = new List<Profile>();
         var activeProfileObj = new Profile();

         string activeProfileParaId = "";

         var profileParameter = _ethernetIoModel.GetParameter("ParameterProfile") as EnumerationOfflineParameter;

         if (profileParameter != null && profileParameter.SelectedEntry != null)
         {
            activeProfileParaId = profileParameter.SelectedEntry.Tag.ToString();
         }

         var profilesGroup = _ethernetIoModel.GetGroup("GroupProfile");

         if (profilesGroup == null)
         {
            return activeProfile;
         }

         // The selected entry's Tag holds the Id of the integer parameter it was built from, so
         // this finds that profile's own parameter with its label and description.
         var selectedProfileParameter = profilesGroup.ParameterAccess.GetParameter(activeProfileParaId) as IntOfflineParameter;

         if (selectedProfileParameter == null)
         {
            return activeProfile;
         }

         // The integer value is the profile id stored by CreateProfileParameter, cast to
         // ProfileID.
         activeProfileObj.id = (ProfileID)selectedProfileParameter.Value;

         if (selectedProfileParameter.Label != null)
         {
            activeProfileObj.name = selectedProfileParameter.Label.ConstantValue;
         }

         if (selectedProfileParameter.Description != null)
         {
            activeProfileObj.comment = selectedProfileParameter.Description.ConstantValue;
         }

         activeProfile.ActiveProfile.Add(activeProfileObj);

         return activeProfile;
      }

      /// <summary>
      /// Adds each integer parameter of the profile group as a supported profile, in the group's
      /// order; only the version is set when the group is absent.
      /// </summary>
      public CetControlProfileDescription GetProfileDescription()
      {
         var profilesDescription = new CetControlProfileDescription {version = "1.0"};
         var profilesGroup = _ethernetIoModel.GetGroup("GroupProfile");

         if (profilesGroup == null)
         {
            return profilesDescription;
         }

         foreach (var parameter in profilesGroup.ParameterAccess.AllParameters)
         {
            var profilePara = parameter as IntOfflineParameter;

            if (profilePara != null)
            {
               var profileSupported = new Profile();
               profileSupported.id = (ProfileID)profilePara.Value;

               if (profilePara.Label != null)
               {
                  profileSupported.name = profilePara.Label.ConstantValue;
               }

               if (profilePara.Description != null)
               {
                  profileSupported.comment = profilePara.Description.ConstantValue;
               }

               profilesDescription.DtmDeviceTypes.ProfileSupported.Add(profileSupported);
            }
         }

         return profilesDescription;
      }

      /// <summary>
      /// Adds one integer parameter named after the profile, holding its label, description and the
      /// profile id as value; nothing is set if AddParameter does not return an
      /// IntOfflineParameter.
      /// </summary>
      private void CreateProfileParameter(SydaRio.DtmManager.Parameter.Groups.IParameterGroup parameterGroup, sbyte profileId, string profileName, string comment)
      {
         var profilePara = parameterGroup.ParameterAccess.AddParameter(profileName, typeof(IntOfflineParameter).Name) as IntOfflineParameter;

         if (profilePara != null)
         {
            profilePara.Label = string.IsNullOrEmpty(profileName) ? new ResourceToken("") : new ResourceToken(profileName);
            profilePara.Description = string.IsNullOrEmpty(comment) ? new ResourceToken("") : new ResourceToken(comment);
            profilePara.Value = profileId;
            // The full int range is allowed, so no profile id stored here falls outside the
            // parameter's bounds.
            profilePara.MinimumValue = int.MinValue;
            profilePara.MaximumValue = int.MaxValue;
         }
      }

      /// <summary>
      /// Each integer parameter becomes one entry: Value is the profile id, the text is its label
      /// and Tag is its parameter Id, which GetActiveProfile uses to find it again. A new
      /// enumeration gets the first entry as default; an existing one has its entries replaced and
      /// its value reset to the first id, or 0 when there are none.
      /// </summary>
      private void CreateActiveProfileParameter()
      {
         var allProfiles = new List<EnumerationEntry>();

         var profilesGroup = _ethernetIoModel.GetGroup("GroupProfile");

         if (profilesGroup != null)
         {
            allProfiles.AddRange(profilesGroup.ParameterAccess.AllParameters.OfType<IntOfflineParameter>().Select(
               profilePara => new EnumerationEntry(profilePara.Value, profilePara.Label) {Tag = profilePara.Id}));
         }

         var parameterProfile = _ethernetIoModel.GetParameter("ParameterProfile") as EnumerationOfflineParameter;

         if (parameterProfile == null)
         {
            _ethernetIoModel.AddEnumParameter(
               "ParameterProfile",
               new ResourceToken("", "UNIT_EMPTY"),
               allProfiles,
               allProfiles.Count > 0 ? allProfiles[0] : null,
               new ResourceToken("", "UNIT_EMPTY"),
               false);
            return;
         }

         parameterProfile.Entries = allProfiles;
         parameterProfile.Value = allProfiles.Count > 0 ? allProfiles[0].Value : 0;
      }

      /// <summary>
      /// Accepts any id when the DebugSettings property AcceptsAnyProfile is exactly "1"; otherwise
      /// only the IO and Mast profile ids pass. For example, with any other setting value, an id
      /// other than these two returns false.
      /// </summary>
      private bool IsProfileSupported(sbyte activeProfileId)
      {
         bool isSupported = false;

         string acceptAny = SettingsReader.GetProperty("DebugSettings", "AcceptsAnyProfile");

         if (acceptAny == "1")
         {
            isSupported = true;
         }
         else if (activeProfileId == (sbyte)DtmProfileType.IO || activeProfileId == (sbyte)DtmProfileType.Mast)
         {
            isSupported = true;
         }

         return isSupported;
      }
   }
}
