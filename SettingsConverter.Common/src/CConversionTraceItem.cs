/*
 * Describes one entry of a conversion trace: an action, a comment, its outcome and the phase it
 * belongs to. Entries default to the conversion phase, and CreateSubmitItem makes submit-phase
 * entries.
 */
using System.Runtime.Serialization;

namespace SettingsConverter.Common
{
	public enum EnumConversionResultState
	{
		Fail,
		Success,
		Skipped,
	}

	public enum EnumConversionPhase
	{
		Conversion,
		Submit,
	}

	/// <summary>
	/// The explicit contract namespace and name fix the serialized element, so renaming the class
	/// leaves serialized traces unchanged.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com", Name = "Item")]
	public class CConversionTraceItem
	{
		[DataMember]
		public string						Action { get; set; }
		[DataMember]
		public string						Comment { get; set; }
		[DataMember]
		public EnumConversionResultState	Result { get; set; }
		[DataMember]
		public EnumConversionPhase			Phase { get; set; }

		public CConversionTraceItem(string strAction, string strComment, EnumConversionResultState result)
			: this(strAction, strComment, result, EnumConversionPhase.Conversion)
		{
		}

		public CConversionTraceItem(string strAction, string strComment, EnumConversionResultState result, 
			EnumConversionPhase phase)
		{
			Action = strAction;
			Comment = strComment;
			Result = result;
			Phase = phase;
		}

		public static CConversionTraceItem CreateSubmitItem(string strAction, string strComment, EnumConversionResultState result)
		{
			return new CConversionTraceItem(strAction, strComment, result, EnumConversionPhase.Submit);
		}
	}
}
