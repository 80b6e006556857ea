/*
 * Provides the shared base for placeholder descriptions. It stores a numeric ID and builds the
 * brace-wrapped Tag from that ID and the subclass's DisplayName. Each subclass supplies the name,
 * the mail formats it appears in, whether it is complex, and its own Clone.
 */
using System.ComponentModel;
using Common;
using System.Runtime.Serialization;

namespace ER.Shared.Placeholders
{
    [DataContract(Namespace = "http://www.calnelia.com")]    
    public abstract class PlaceholderBase : IPlaceholderDesc
    {
        protected int m_id;

        public PlaceholderBase()
        {
        }

        [Browsable(false)]
        [DataMember]
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Tag
        {
            get
            {
                // An ID of zero or below gives a tag with no number: for DisplayName "Counter", ID
                // 0 gives {Counter} and ID 3 gives {Counter 3}.
                if (m_id <= 0)
                    return "{" + DisplayName + "}";
                return "{" + DisplayName + " " + m_id.ToString() + "}";
            }
        }
        
        
        public abstract string DisplayName
        {
            get;
        }

        public abstract bool ExistInFormat(EnumMailFormat format);
        


        public abstract bool IsComplex
        {
            get;
        }

        public abstract IPlaceholderDesc Clone();
    }
}
