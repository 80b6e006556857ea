namespace ER.Configuration
{
	using C2Common;
	using System;

	public class ServiceEchoChecker
	{
		/// <summary>
		/// Интерпретирует информацию из ответа от ER Server как версию сервера
		/// </summary>
		/// <param name="strData">содержимое ответа</param>
		/// <returns>true - данный клиент совместим с данным сервером</returns>
		public static bool IsCorrect(string strData)
		{
			try
			{
				CVersionNumber version = new CVersionNumber(strData);
				CVersionNumber compatableVersion = new CVersionNumber("2.6.0.0");
				return compatableVersion <= version;
			}
			catch
			{
			}
			return false;
		}

		public static string MessageClientNotComaptibleWithServer
		{
			get
			{
				// This reports the entry assembly's version, not this library's.
				string strMyVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
				return string.Format(Properties.Resources.IDS_FMT_CLIENT_IS_NOT_COMPATIBLE_WITH_SERVER, strMyVersion);
			}
		}
	}
}
