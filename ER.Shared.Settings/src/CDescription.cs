/*
 * Flattens a list of description parts into one text by a depth-first walk over each part and its
 * children.
 */
using System.Text;
using System.Collections.Generic;

namespace ER.Shared.Settings
{
    public class CDescription : List<IDescriptionPart> 
    {
        /// <summary>
        /// Each part's Value is followed by one space, so parts "A" with child "B", then "C", give
        /// "A B C " with a trailing space.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            foreach (var component in this)
            {
                ComposeDescription(component, result);
            }
            return result.ToString();
        }

        private void ComposeDescription(IDescriptionPart descPart, StringBuilder result)
        {
            result.Append(descPart.Value);
            result.Append(" ");
            // A null Children ends the recursion for that branch.
            if (descPart.Children != null)
            {
                foreach (var child in descPart.Children)
                {
                    ComposeDescription(child, result);
                }
            }
        }
    }
}
