/*
 * Holds one search hit: a position in the text, a numeric ID and the matched string, each freely
 * settable through its property.
 */
namespace RulesProcessor.Support
{
    public class CTextSearcherCategoryImplResult
    {
        private int positionInText;
        private int id;
        private string value;

        public int PositionInText
        {
            get
            {
                return positionInText;
            }
            set
            {
                positionInText = value;
            }
        }

        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        public CTextSearcherCategoryImplResult(int iPositionInText, int iID, string strValue)
        {
            positionInText = iPositionInText;
            id = iID;
            value = strValue;
        }

        /// <summary>
        /// Defaults to position 0, ID -1 and a null Value, so Lenght reads 0 until Value is set.
        /// </summary>
        public CTextSearcherCategoryImplResult()
        {
            positionInText = 0;
            id = -1;
        }

        /// <summary>
        /// Returns the character count of Value and treats null the same as empty; for example,
        /// "abc" gives 3 and null gives 0.
        /// </summary>
        public int Lenght
        {
            get
            {
                if (string.IsNullOrEmpty(value))
                {
                    return 0;
                }
                return value.Length;
            }
        }
    }
}
