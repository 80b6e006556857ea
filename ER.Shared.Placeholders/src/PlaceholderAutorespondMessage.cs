/*
 * Describes a placeholder that appears in every mail format and has no settings of its own, so
 * cloning it needs nothing but a fresh instance.
 */
using System.Runtime.Serialization;
using Common;
using System.ComponentModel;

namespace ER.Shared.Placeholders
{
    [DataContract(Namespace = "http://www.calnelia.com")]    
    public class PlaceholderAutorespondMessage : PlaceholderBase
    {
        public override string DisplayName
        {
            get
            {
                return "Autorespond message";
            }
        }



        /// <summary>
        /// The clone starts with ID 0, so its Tag has no number even when this instance has one.
        /// </summary>
        public override IPlaceholderDesc Clone()
        {
            return new PlaceholderAutorespondMessage();
        }



        /// <summary>
        /// Returns true for any format value, not just the three formats the other placeholders
        /// list.
        /// </summary>
        public override bool ExistInFormat(EnumMailFormat format)
        {
            return true;
        }




        [Browsable(false)]
        public override bool IsComplex
        {
            get
            {
                return false;
            }
        }

    }
}
