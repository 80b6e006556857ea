using System.ServiceModel;

namespace ER.Engine.Common
{
	/// <summary>
	/// exposes functionality for testing connection and processing mail messages w/r/t rules
	/// </summary>
	[ServiceContract]
#pragma warning disable CC0038
	public interface IMailsProcessingUnit
	{
		/// <summary>
		/// processes the non-bifurcated mail item
		/// </summary>
		/// <param name="email">information carried about the email</param>
		/// <param name="bGenerateProcessingTrace">should the processing trace be generated during the process</param>
		/// <returns>the processing "outcome" to be performed by the transport agent</returns>
		[OperationContract]
		MailProcessingResponse ProcessNormalItem(Email email, bool bGenerateProcessingTrace);

		/// <summary>
		/// processes the bifurcated mail item
		/// </summary>
		/// <param name="email">information carried about the email</param>
		/// <param name="iRulesSetID">id of the ruleset which was used to create the copy</param>
		/// <param name="bGenerateProcessingTrace">should the processing trace be generated during the process</param>
		/// <returns>the processing "outcome" to be performed by the transport agent</returns>
		[OperationContract]
		MailProcessingResponse ProcessBifurcatedItem(Email email, int iRulesSetID, bool bGenerateProcessingTrace);

		/// <summary>
		/// Takes the same arguments as ProcessBifurcatedItem, with iRulesSetID naming the rule set
		/// that produced the copy.
		/// </summary>
		[OperationContract]
		MailProcessingResponse ProcessSecureItemEnvelope(Email email, int iRulesSetID, bool bGenerateProcessingTrace);

		/// <summary>
		/// retrieves the information about current mail processing server / service
		/// </summary>
		/// <returns>information about current server / service</returns>
		[OperationContract]
		MailProcessingStats GetProcessingStats();

		/// <summary>
		/// method for testing the connection
		/// </summary>
		/// <param name="binaryData">the random data client generates</param>
		/// <returns>the data returned from the service</returns>
		[OperationContract]
		byte[] ReturnBinaryData(byte[] binaryData);

		/// <summary>
		/// processes the mail item with temporary rules
		/// </summary>
		/// <param name="email">information carried about the email</param>
		/// <param name="strTestRulesId">temporary rules' ID</param>
		/// <param name="bGenerateProcessingTrace">should the processing trace be generated during the process</param>
		/// <returns>the processing "outcome" to be performed by the transport agent</returns>
		[OperationContract]
		MailProcessingResponse ProcessTestItem(Email email, string strTestRulesId, bool bGenerateProcessingTrace);

		/// <summary>
		/// processes the bifurcated mail item with fake bifurcation using temporary rules
		/// </summary>
		/// <param name="email">information carried about the email</param>
		/// <param name="iRulesSetID">id of the ruleset which was used to create the copy</param>
		/// <param name="bGenerateProcessingTrace">should the processing trace be generated during the process</param>
		/// <returns>the processing "outcome" to be performed by the transport agent</returns>
		[OperationContract]
		MailProcessingResponse ProcessTestBifurcatedItem(Email email, int iRulesSetID, bool bGenerateProcessingTrace);
	}
}
