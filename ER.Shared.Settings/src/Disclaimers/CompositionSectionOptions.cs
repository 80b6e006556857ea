/*
 * Two flags that control how a section is inserted when content is already there. Both are false
 * unless set.
 */
using System.Runtime.Serialization;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionSectionOptions
    {
        [DataMember]
        public bool DoNotInsertIfAlreadyExists { get; set; }

        [DataMember]
        public bool RemoveExistingDisclaimer { get; set; }

        /// <summary>
        /// Both flags start false, so a default section is inserted with no checks for existing
        /// content.
        /// </summary>
        public CompositionSectionOptions()
        {
            DoNotInsertIfAlreadyExists = false;
            RemoveExistingDisclaimer = false;
        }

        public CompositionSectionOptions(
            bool bDoNotInsertIfAlreadyExists,
            bool bRemoveExistingDisclaimer)
        {
            DoNotInsertIfAlreadyExists = bDoNotInsertIfAlreadyExists;
            RemoveExistingDisclaimer = bRemoveExistingDisclaimer;
        }
    }
}
