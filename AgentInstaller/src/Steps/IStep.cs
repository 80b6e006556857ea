/*
 * One installer action; StepsExecutor calls Proceed on each in order.
 */
namespace AgentInstaller.Steps
{
	internal interface IStep
	{
		void Proceed();
	}
}
